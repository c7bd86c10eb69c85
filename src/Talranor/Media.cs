using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Drawing;
using SqliteStorage;
using AppStartup;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        private void HandleFormLoad(object sender, EventArgs e)
        {
            //清除播放器缓存文件
            string ptePath = Application.StartupPath + @"\Temp";
            if (!Directory.Exists(ptePath))
            {
                Directory.CreateDirectory(ptePath);
            }
            DirectoryInfo teDi = new DirectoryInfo(ptePath);
            FileInfo[] files = teDi.GetFiles();
            foreach (FileInfo fi in files)
            {
                fi.Delete();
            }
            ptePath = Application.StartupPath + @"\pte";
            if (!Directory.Exists(ptePath))
            {
                Directory.CreateDirectory(ptePath);
            }

            this.Hide();
            StartForm startForm = new StartForm();
            startForm.Show();

            String tempDirPath = Application.StartupPath + @"\Temp";
            if (!Directory.Exists(tempDirPath))
            {
                Directory.CreateDirectory(tempDirPath);
            }

            apiClient.SetSpeechKey("pt");

            StartupChecker startupChecker = new StartupChecker();
            startupChecker.LoadParameterFile();

            SqliteDatabase database = new SqliteDatabase();
            database.CreateDatabaseIfMissing();

            apiClient.SetIsEnabled(false);
            apiClient.SetEndTime(dataStore.GetNetworkTime());

            DataTable dt = new SqliteDatabase().GetDataTable("select AppId,SysMac,Banben,RegCode,ApiId,State,TAppId,ApiKey,TApiId,TApiKey,SelIdx,Day from Xuke", null);

            apiClient.SetStartTime(Convert.ToDateTime(dataStore.DecryptText(dt.Rows[0][11].ToString(), apiClient.GetTranslationTimeoutSeconds())));
            apiClient.SetSourceLanguage(dataStore.DecryptText(dt.Rows[0][1].ToString(), apiClient.GetTranslationTimeoutSeconds()));
            string kzqym = dataStore.DecryptText(dt.Rows[0][3].ToString(), apiClient.GetTranslationTimeoutSeconds()).Trim();

            apiClient.SetVoiceName(kzqym);

            apiClient.SpeechAppId = dt.Rows[0][0].ToString();
            apiClient.SpeechApiId = dt.Rows[0][4].ToString();
            apiClient.SpeechApiKey = dataStore.DecryptText(dt.Rows[0][7].ToString(), apiClient.GetTranslationTimeoutSeconds());
            apiClient.TransAppId = dt.Rows[0][6].ToString();
            apiClient.TransApiId = dt.Rows[0][8].ToString();
            apiClient.TransApiKey = dataStore.DecryptText(dt.Rows[0][9].ToString(), apiClient.GetTranslationTimeoutSeconds());
            AppId = apiClient.SpeechAppId;
            ApiId = apiClient.SpeechApiId;
            ApiKey = apiClient.SpeechApiKey;
            translator.AppId = apiClient.TransAppId;
            translator.ApiId = apiClient.TransApiId;
            translator.ApiKey = apiClient.TransApiKey;

            selectedIndex = Convert.ToInt32(dt.Rows[0][10]);

            HostInfo.SystemInventory inventory = new HostInfo.SystemInventory();
            apiClient.SetTargetLanguage(inventory.GetFirstInstanceProperty().Trim() + @"/" + inventory.GetFirstQueryValue().Trim());

            string fgfuzi = dataStore.DecryptText(dt.Rows[0][2].ToString(), apiClient.GetTranslationTimeoutSeconds()).Trim();

            String fgOrg = fgfuzi;

            if (apiClient.GetSpeechKey().Substring(0, 1) != "G" && apiClient.GetSpeechKey().Substring(0, 1) != "S")
            {
                fgOrg = apiClient.GetSpeechKey().Substring(0, 1);
            }

            if (fgfuzi.IndexOf(fgOrg) >= 0
                && kzqym.Length == 29
                && apiClient.GetTargetLanguage().Trim() == apiClient.GetSourceLanguage().Trim())
            {
                apiClient.SetIsEnabled(true);
                foreach (ToolStripItem tsi in this.helpMenuItem.DropDownItems)
                {
                    if (tsi.Text == "换播放器")
                    {
                        tsi.Visible = true;
                    }
                }
            }
            else
            {
                this.Text = this.Text + " [试用版]";
                if ((apiClient.GetEndTime() - apiClient.GetStartTime()).Days <= 30)
                {
                    apiClient.SetIsEnabled(true);
                }
                else
                {
                    apiClient.SetIsEnabled(false);

                    if (fgfuzi.IndexOf(fgOrg) >= 0
                    && kzqym.Length == 29
                    && apiClient.GetTargetLanguage().Trim() != apiClient.GetSourceLanguage().Trim())
                    {
                        this.Text = this.Text + "--授权失效";
                    }
                }
            }

            apiClient.SetSpeechTimeoutSeconds(this.Text);
            this.Tag = this.Text;

            mediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            this.Controls.Add(mediaPlayer);
            mediaPlayer.Enabled = true;
            mediaPlayer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            mediaPlayer.Name = "axWindowsMediaPlayer1";
            mediaPlayer.TabIndex = 0;
            mediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(OnMediaEnded);
            mediaPlayer.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            mediaPlayer.SendToBack();
            mediaPlayer.Location = new Point(2, 28);
            mediaPlayer.Size = new Size(this.ClientSize.Width / 2, this.ClientSize.Height / 2);
            mediaPlayer.Height = this.ClientSize.Height - mediaPlayer.Top - gridPanel.Height;
            statusPanel.BringToFront();

            #region datagridview视频

            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("FontSize", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("MediaStartTime", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("MediaEndTime", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("VideoFile", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("SubtitleFile", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("LineSpacing", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("FontBold", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("FontItalic", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("SubTopDistance", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("VideoRotateSpeed", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("AddThis3", Type.GetType("System.Boolean")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("HideExchange", Type.GetType("System.Boolean")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("SubLeftDistance", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("VoiceType", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("SubTranFile", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("VideoAudioVolume", Type.GetType("System.Double")) });

            ImageTable.Columns["MediaStartTime"].DefaultValue = "7";
            ImageTable.Columns["MediaEndTime"].DefaultValue = "7";
            ImageTable.Columns["LineSpacing"].DefaultValue = 0;
            ImageTable.Columns["FontBold"].DefaultValue = 0;
            ImageTable.Columns["FontItalic"].DefaultValue = 0;
            ImageTable.Columns["SubTopDistance"].DefaultValue = 0;
            ImageTable.Columns["SubLeftDistance"].DefaultValue = 0;
            ImageTable.Columns["VoiceType"].DefaultValue = 0;
            ImageTable.Columns["VideoAudioVolume"].DefaultValue = 1d;
            ImageTable.Columns["HideExchange"].DefaultValue = false;
            ImageTable.Columns["AddThis3"].DefaultValue = false;

            ImageGrid.DataSource = ImageTable;

            ImageGrid.Columns[0].Visible = false;
            ImageGrid.Columns[4].Visible = false;

            ImageGrid.Columns[1].HeaderText = "视频文件";
            ImageGrid.Columns[2].HeaderText = "开始时间";
            ImageGrid.Columns[3].HeaderText = "结束时间";
            ImageGrid.Columns[4].HeaderText = "字幕文件";
            ImageGrid.Columns[5].HeaderText = "字幕速";
            ImageGrid.Columns[6].HeaderText = "图层";
            ImageGrid.Columns[7].HeaderText = "是否插入外部上下滚字幕";
            ImageGrid.Columns[8].HeaderText = "间距";
            ImageGrid.Columns[9].HeaderText = "缩进";
            ImageGrid.Columns[10].HeaderText = "音频";
            ImageGrid.Columns[11].HeaderText = "显隐";
            ImageGrid.Columns[12].HeaderText = "显隐插值";
            ImageGrid.Columns[13].HeaderText = "挖洞";
            ImageGrid.Columns[14].HeaderText = "翻译";
            ImageGrid.Columns[15].HeaderText = "FontSize";

            ImageGrid.Columns["MediaStartTime"].DefaultCellStyle.Format = "F2";
            ImageGrid.Columns["MediaEndTime"].DefaultCellStyle.Format = "F2";
            ImageGrid.Columns[3].ReadOnly = true;
            ImageGrid.Columns[4].ReadOnly = true;

            ImageGrid.Columns[1].Width = 66;
            ImageGrid.Columns[2].Width = 66;
            ImageGrid.Columns[3].Width = 240;
            ImageGrid.Columns[5].Width = 40;
            ImageGrid.Columns[6].Width = 40;
            ImageGrid.Columns[7].Width = 45;
            ImageGrid.Columns[8].Width = 45;
            ImageGrid.Columns[9].Width = 52;
            ImageGrid.Columns["AddThis3"].Width = 35;
            ImageGrid.Columns["HideExchange"].Width = 35;
            ImageGrid.Columns["SubLeftDistance"].Width = 60;
            ImageGrid.Columns["VoiceType"].Width = 60;
            ImageGrid.Columns["SubTranFile"].Width = 50;
            ImageGrid.Columns["VideoAudioVolume"].Width = 50;
            ImageGrid.Columns["SubLeftDistance"].Visible = false;
            ImageGrid.Columns["VoiceType"].Visible = false;
            ImageGrid.Columns["SubTranFile"].Visible = false;
            ImageGrid.Columns["VideoAudioVolume"].Visible = false;
            int rrc = 0;
            foreach (DataGridViewColumn column in ImageGrid.Columns)
            {
                if (column.Visible && !(column.Index == 3))
                {
                    rrc += column.Width;
                }
            }
            ImageGrid.Columns[3].Width = ImageGrid.Width - ImageGrid.RowHeadersWidth - rrc - 4 * 6;

            ImageGrid.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9);

            #endregion datagridview视频

            PrimaryTable.Columns.Add("id", Type.GetType("System.String"));
            PrimaryTable.Columns.Add("视频声音设置", Type.GetType("System.String"));

            PrimaryTable.Rows.Add("1", "视频声音降到30%");
            PrimaryTable.Rows.Add("2", "视频声音降到60%");
            PrimaryTable.Rows.Add("3", "视频声音降到50%");
            PrimaryTable.Rows.Add("4", "视频声音降到40%");
            PrimaryTable.Rows.Add("5", "视频声音降到70%");
            PrimaryTable.Rows.Add("6", "视频声音降到20%");
            PrimaryTable.Rows.Add("7", "视频声音降到10%");
            PrimaryTable.Rows.Add("8", "视频声音降到5%");
            PrimaryTable.Rows.Add("", "");
            PrimaryTable.Rows.Add("", "");

            SecondaryTable = PrimaryTable.Copy();

            ThumbnailList.View = View.LargeIcon;
            ThumbnailList.ListViewItemSorter = new ListViewIndexComparer();

            Thumbnails.ImageSize = new Size(60, 60);

            ThumbnailList.ItemDrag += new ItemDragEventHandler(OnItemDrag);
            ThumbnailList.DragDrop += new DragEventHandler(OnListDragDrop);
            ThumbnailList.DragEnter += new DragEventHandler(OnListDragEnter);
            ThumbnailList.DragOver += new DragEventHandler(OnListDragOver);
            ThumbnailList.DragLeave += new EventHandler(OnListDragLeave);
            ThumbnailList.MouseDown += new MouseEventHandler(OnItemsMouseClick);
            ThumbnailList.MouseUp += new MouseEventHandler(OnListMouseUp);

            #region MyRegion

            fileTable.Columns.Add(@"MediaStartTime", Type.GetType("System.String"));
            fileTable.Columns.Add(@"MediaEndTime", Type.GetType("System.String"));
            fileTable.Columns.Add(@"SubtitleFile", Type.GetType("System.String"));
            fileTable.Columns.Add(@"LineSpacing", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"FontBold", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"RealAddAllVolume", Type.GetType("System.Decimal"));
            fileTable.Columns.Add(@"FontItalic", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"SubTopDistance", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"VideoRotateSpeed", Type.GetType("System.String"));
            fileTable.Columns.Add(@"AddThis3", Type.GetType("System.Boolean"));
            fileTable.Columns["LineSpacing"].DefaultValue = 0;
            fileTable.Columns["FontBold"].DefaultValue = 0;
            fileTable.Columns["FontItalic"].DefaultValue = 0;
            fileTable.Columns["SubTopDistance"].DefaultValue = 0;
            fileTable.Columns["AddThis3"].DefaultValue = false;
            fileTable.Columns["MediaStartTime"].DefaultValue = "7";
            fileTable.Columns["MediaEndTime"].DefaultValue = "12.14";

            fileGrid2.DataSource = fileTable;

            fileGrid2.Columns[0].HeaderText = "显示层级";
            fileGrid2.Columns[1].HeaderText = "文件名";
            fileGrid2.Columns[2].HeaderText = "总音量";
            fileGrid2.Columns[3].HeaderText = "原音量";
            fileGrid2.Columns[4].HeaderText = "插入";
            fileGrid2.Columns[5].HeaderText = "额外Left";
            fileGrid2.Columns[6].HeaderText = "额外top";
            fileGrid2.Columns[7].HeaderText = "额外宽";
            fileGrid2.Columns[8].HeaderText = "额外高";

            fileGrid2.Columns["AddThis3"].HeaderText = "切片";
            fileGrid2.Columns["MediaStartTime"].DefaultCellStyle.Format = "F2";
            fileGrid2.Columns["MediaEndTime"].DefaultCellStyle.Format = "F2";
            fileGrid2.Columns[2].ReadOnly = true;

            fileGrid2.Columns[0].Width = 70;
            fileGrid2.Columns[1].Width = 70;
            fileGrid2.Columns[3].Width = 40;
            fileGrid2.Columns[4].Width = 40;
            fileGrid2.Columns[5].Width = 46;
            fileGrid2.Columns[6].Width = 40;
            fileGrid2.Columns[7].Width = 40;
            fileGrid2.Columns[8].Width = 60;
            fileGrid2.Columns["AddThis3"].Width = 40;

            fileGrid2.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9);

            previewPanel.Location = gridPanel.Location;
            previewPanel.Size = gridPanel.Size;

            fileGrid2.Columns[2].Width = fileGrid2.Width - fileGrid2.RowHeadersWidth - 464;

            deviceTable.Columns.Add("id", Type.GetType("System.String"));
            deviceTable.Columns.Add("视频声音设置", Type.GetType("System.String"));

            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");
            deviceTable.Rows.Add("", "");

            presetTable = PrimaryTable.Copy();

            dataTable.Columns.Add("MediaStartTime", Type.GetType("System.String"));
            dataTable.Columns.Add("MediaEndTime", Type.GetType("System.String"));
            dataTable.Columns.Add("from", Type.GetType("System.String"));
            dataTable.Columns.Add("to", Type.GetType("System.String"));
            dataTable.Columns.Add("VideoRotateSpeed", Type.GetType("System.String"));
            dataTable.Columns.Add("FontItalic", Type.GetType("System.Int32"));
            dataTable.Columns.Add("SubTopDistance", Type.GetType("System.Int32"));
            dataTable.Columns.Add("color", Type.GetType("System.Int32"));
            dataTable.Columns.Add("inAlpha", Type.GetType("System.Int32"));
            dataTable.Columns.Add("inVolume", Type.GetType("System.Int32"));
            dataTable.Columns.Add("inWidth", Type.GetType("System.Int32"));
            dataTable.Columns.Add("inDuring", Type.GetType("System.Int32"));
            dataTable.Columns.Add("outAlpha", Type.GetType("System.Int32"));
            dataTable.Columns.Add("Filter", Type.GetType("System.Boolean"));
            dataTable.Columns.Add("joinNumber", Type.GetType("System.Int32"));
            dataTable.Columns.Add("outVolume", Type.GetType("System.Int32"));
            dataTable.Columns.Add("outWidth", Type.GetType("System.Int32"));
            dataTable.Columns.Add("in", Type.GetType("System.String"));
            dataTable.Columns.Add("out", Type.GetType("System.String"));
            dataTable.Columns.Add("outDuring", Type.GetType("System.String"));
            dataTable.Columns.Add("Column20", Type.GetType("System.String"));
            dataTable.Columns.Add("Column21", Type.GetType("System.String"));
            dataTable.Columns.Add("Column22", Type.GetType("System.String"));
            dataTable.Columns.Add("Column23", Type.GetType("System.String"));
            dataTable.Columns.Add("Column24", Type.GetType("System.String"));
            dataTable.Columns.Add("Column25", Type.GetType("System.String"));
            dataTable.Columns.Add("Column26", Type.GetType("System.String"));
            dataTable.Columns.Add("Column27", Type.GetType("System.String"));

            DataColumn noColumn = dataTable.Columns.Add("No", typeof(int));
            noColumn.AutoIncrement = true;
            noColumn.AutoIncrementSeed = 1;
            noColumn.ReadOnly = true;

            dataTable.Columns["MediaStartTime"].DefaultValue = "7";
            dataTable.Columns["MediaEndTime"].DefaultValue = "12.14";
            dataTable.Columns["from"].DefaultValue = "";
            dataTable.Columns["to"].DefaultValue = "";
            dataTable.Columns["VideoRotateSpeed"].DefaultValue = "";
            dataTable.Columns["FontItalic"].DefaultValue = 0;
            dataTable.Columns["SubTopDistance"].DefaultValue = 0;
            dataTable.Columns["outVolume"].DefaultValue = 0;
            dataTable.Columns["outWidth"].DefaultValue = 0;
            dataTable.Columns["outAlpha"].DefaultValue = 0;
            dataTable.Columns["color"].DefaultValue = 0;
            dataTable.Columns["inAlpha"].DefaultValue = 0;
            dataTable.Columns["inVolume"].DefaultValue = 0;
            dataTable.Columns["inWidth"].DefaultValue = 0;
            dataTable.Columns["inDuring"].DefaultValue = 0;
            dataTable.Columns["Filter"].DefaultValue = false;
            dataTable.Columns["Column26"].DefaultValue = "";
            dataTable.Columns["joinNumber"].DefaultValue = 0;

            dataGrid.DataSource = dataTable;

            dataGrid.Columns["MediaStartTime"].HeaderText = "substitute";
            dataGrid.Columns["MediaEndTime"].HeaderText = "显";
            dataGrid.Columns["from"].HeaderText = "from";
            dataGrid.Columns["to"].HeaderText = "to";
            dataGrid.Columns["VideoRotateSpeed"].HeaderText = "No";
            dataGrid.Columns["FontItalic"].HeaderText = "in";
            dataGrid.Columns["SubTopDistance"].HeaderText = "out";
            dataGrid.Columns["color"].HeaderText = "outVolume";
            dataGrid.Columns["inAlpha"].HeaderText = "inAlpha";
            dataGrid.Columns["inVolume"].HeaderText = "inVolume";
            dataGrid.Columns["inWidth"].HeaderText = "inWidth";
            dataGrid.Columns["inDuring"].HeaderText = "inDuring";
            dataGrid.Columns["outAlpha"].HeaderText = "outAlpha";
            dataGrid.Columns["Filter"].HeaderText = "Filter";
            dataGrid.Columns["joinNumber"].HeaderText = "outWidth";
            dataGrid.Columns["Column27"].HeaderText = "outDuring";
            dataGrid.Columns["outVolume"].Visible = false;
            dataGrid.Columns["outWidth"].Visible = false;
            dataGrid.Columns["in"].Visible = false;
            dataGrid.Columns["out"].Visible = false;
            dataGrid.Columns["outDuring"].Visible = false;
            dataGrid.Columns["Column20"].Visible = false;
            dataGrid.Columns["Column21"].Visible = false;
            dataGrid.Columns["Column22"].Visible = false;
            dataGrid.Columns["Column23"].Visible = false;
            dataGrid.Columns["Column24"].Visible = false;
            dataGrid.Columns["Column25"].Visible = false;
            dataGrid.Columns["Column26"].Visible = false;
            dataGrid.Columns["Column27"].Visible = false;
            dataGrid.Columns["Column27"].Visible = false;
            dataGrid.Columns["FontSize"].Visible = false;
            dataGrid.Columns["joinNumber"].Visible = false;
            dataGrid.Columns["MediaStartTime"].DefaultCellStyle.Format = "F2";
            dataGrid.Columns["MediaEndTime"].DefaultCellStyle.Format = "F2";
            dataGrid.Columns["FontItalic"].DefaultCellStyle.Format = "F1";
            dataGrid.Columns["SubTopDistance"].DefaultCellStyle.Format = "F1";
            dataGrid.Columns["MediaStartTime"].Width = 70;
            dataGrid.Columns["MediaEndTime"].Width = 70;
            dataGrid.Columns["from"].Width = 260;
            dataGrid.Columns["to"].Width = 80;
            dataGrid.Columns["VideoRotateSpeed"].Width = 50;
            dataGrid.Columns["FontItalic"].Width = 35;
            dataGrid.Columns["SubTopDistance"].Width = 35;
            dataGrid.Columns["color"].Width = 35;
            dataGrid.Columns["inAlpha"].Width = 35;
            dataGrid.Columns["inVolume"].Width = 35;
            dataGrid.Columns["inWidth"].Width = 35;
            dataGrid.Columns["inDuring"].Width = 35;
            dataGrid.Columns["outAlpha"].Width = 35;
            dataGrid.Columns["Filter"].Width = 30;
            dataGrid.Columns["joinNumber"].Width = 20;
            dataGrid.Columns["Column27"].Width = 80;
            dataGrid.Columns["outVolume"].Width = 5;
            dataGrid.Columns["outWidth"].Width = 5;
            dataGrid.Columns["in"].Width = 5;
            dataGrid.Columns["FontSize"].Width = 35;

            dataGrid.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9);

            //使网格中能出现可以执行功能的按钮
            DataGridViewButtonColumn btnColumn = new DataGridViewButtonColumn();
            {
                btnColumn.HeaderText = "直播";
                btnColumn.Name = "live";
                btnColumn.Text = "直播";
                btnColumn.UseColumnTextForButtonValue = true;
                dataGrid.Columns.Add(btnColumn);
            }

            //添加播放按钮
            DataGridViewButtonColumn btnColumn2 = new DataGridViewButtonColumn();
            {
                btnColumn2.HeaderText = "序号";
                btnColumn2.Name = "plrn";
                btnColumn2.Text = "内播放";
                btnColumn2.UseColumnTextForButtonValue = false;
                dataGrid.Columns.Add(btnColumn2);
            }

            DataGridViewButtonColumn btnColumn3 = new DataGridViewButtonColumn();
            {
                btnColumn3.HeaderText = "辅助1";
                btnColumn3.Name = "fs1";
                btnColumn3.Text = "设置音量";
                btnColumn3.UseColumnTextForButtonValue = false;
                dataGrid.Columns.Add(btnColumn3);

            }

            //使网格中能出现可以执行功能的按钮
            DataGridViewButtonColumn btnColumn4 = new DataGridViewButtonColumn();
            {
                btnColumn4.HeaderText = "辅助2";
                btnColumn4.Name = "fs2";
                btnColumn4.Text = "取音音量";
                btnColumn4.UseColumnTextForButtonValue = false;
                dataGrid.Columns.Add(btnColumn4);
            }

            dataGrid.Columns[btnColumn2.Name].Width = 36;
            dataGrid.Columns["fs1"].Width = 36;

            dataGrid.Columns["fs2"].Width = 36;
            dataGrid.Columns[btnColumn.Name].Width = 36;

            //行禁止调换顺序
            dataGrid.AllowUserToOrderColumns = false;
            for (int a = 0; a < dataGrid.Columns.Count; a++)
            {
                dataGrid.Columns[a].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            dataGrid.CellClick += new DataGridViewCellEventHandler(DataGrid_CellContentClick);
            dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            FitLastColumn(dataGrid);
            #endregion MyRegion

            #region 右侧，查找替换上界面

            MediaTypeBox.SelectedIndex = 0;
            channelComboBox.SelectedIndex = 0;

            previewPanel.Size = gridPanel.Size;
            transportGroup.Size = gridPanel.Size;
            previewPanel.Location = gridPanel.Location;
            transportGroup.Location = gridPanel.Location;

            previewPanel.Width = gridPanel.Width;
            transportGroup.Width = gridPanel.Width;

            #endregion 右侧，查找替换上界面

            ShowIndex(ImageGrid);
            ShowIndex(fileGrid2);
            ShowIndex(dataGrid);

            #region 底部查找替换界面

            previewPanel.Location = gridPanel.Location;

            transportGroup.Location = gridPanel.Location;

            for (int i = 1; i <= 10; i++)
            {
                previewPanel.Top = gridPanel.Top;
            }

            #endregion 底部查找替换界面

            #region 综合选项

            themeTable.Columns.Add("id", Type.GetType("System.String"));
            themeTable.Columns.Add("value", Type.GetType("System.String"));
            themeTable.Columns.Add("text", Type.GetType("System.String"));

            themeTable.Rows.Add("00:00:00.00", "从设置时间开始状态", "开始时间");
            themeTable.Rows.Add("00:00:00.01", "快捷格式，适用于新建切片时候快速填写", "开始时间");
            themeTable.Rows.Add("00:00:15.01", "改变模板，快捷格式，适用于新建切片时候快速填写", "开始时间");
            themeTable.Rows.Add("00:00:00.01", "设置字幕上滚的速度（主要用于带c的 开始时间 字幕）", "滚底速");
            themeTable.Rows.Add("20", "<c:server=...><option=...>c... 的文本格式但是没有写开始时间，将隐藏的内容显示，而不是将显示的隐藏（默认注释）", "隐时");
            themeTable.Rows.Add("0.2", "将隐藏的内容借助对应时间段内的声音显示，而不是将显示的隐藏（默认常规）", "显时");
            themeTable.Rows.Add("30", "替换语言选项", "替换");
            themeTable.Rows.Add("NotepadDictionaryHolder.ttf", "字体上可使用系统字体名，如宋体，Arial等", "字体");
            themeTable.Rows.Add("39", "0,1,2,3,将循环显示在，默认 0.5 画中间 2 画右边 3 画左边 1 画上边", "插入");
            themeTable.Rows.Add("78", "0-1000000，越大越靠底层", "图层");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            themeTable.Rows.Add("", "", "");
            formatCombo.Items.Clear();

            formatCombo.DataSource = themeTable;
            formatCombo.DisplayMember = "id";
            formatCombo.ValueMember = "value";
            formatCombo.SelectedIndex = 0;

            layoutTable.Columns.Add("id", Type.GetType("System.String"));
            layoutTable.Columns.Add("value", Type.GetType("System.String"));
            layoutTable.Columns.Add("xxx", Type.GetType("System.String"));
            layoutTable.Columns.Add("fater", Type.GetType("System.String"));

            layoutTable.Rows.Add("Microsoft H", "", "", "");
            layoutTable.Rows.Add("00:00:00.01", "c时服", "8000", "hua_");
            layoutTable.Rows.Add("Lantinghei SC", "c修七七", "2000", "hua_");
            layoutTable.Rows.Add("00:00:00.21", "c修高高", "008", "ming_");
            layoutTable.Rows.Add("Classic Gothic CL-L", "c修八八", "125", "ming_");
            layoutTable.Rows.Add("0", "早水早早", "0", "ming_");
            layoutTable.Rows.Add("High", "c装吆吆", "2000", "fang_");
            layoutTable.Rows.Add("20", "吆娘娘", "500", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t6tf", "t6t使用NotepadDictionaryHolder字体", "695000", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t5tf", "t5t使用NotepadDictionaryHolder.ttf字体", "685000", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t4tf", "t4t使用NotepadDictionaryHolder.ttf字体", "675000", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t3tf", "t3t使用NotepadDictionaryHolder.ttf字体", "665000", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t2tf", "t2t使用NotepadDictionaryHolder.ttf字体", "655000", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t1tf", "t1t使用NotepadDictionaryHolder.ttf字体", "645000", "fang_");
            layoutTable.Rows.Add("NotepadDictionaryHolder.t0tf", "t0t使用NotepadDictionaryHolder.ttf字体", "635000", "fang_");

            deviceComboBox.DataSource = layoutTable;

            deviceComboBox.DisplayMember = "id";
            deviceComboBox.ValueMember = "value";
            deviceComboBox.SelectedIndex = 0;

            #endregion

            #region MyRegion

            recordGroup.Location = gridPanel.Location;
            recordGroup.Size = gridPanel.Size;
            categoryComboBox.SelectedIndex = 0;
            categoryComboBox.ForeColor = Color.Black;

            {
                ModeCombo.SelectedIndex = 0;
                ModeCombo.Tag = "";
            }
            {
                SecondaryCombo.SelectedIndex = 0;
            }

            effectsGroup.Location = logGroup.Location;
            settingsGroup.Location = logGroup.Location;
            themeGroup.Location = logGroup.Location;
            layoutGroup.Location = logGroup.Location;

            effectsGroup.Size = logGroup.Size;
            settingsGroup.Size = logGroup.Size;
            themeGroup.Size = logGroup.Size;
            layoutGroup.Size = logGroup.Size;

            {
                VideoTable.Columns.Add("VideoFile", Type.GetType("System.String"));
                VideoTable.Columns.Add("fileId", Type.GetType("System.String"));
            }

            fileGrid.DataSource = VideoTable;
            fileGrid.Location = gridPanel.Location;
            fileGrid.Size = gridPanel.Size;
            fileGrid.Columns[0].HeaderText = @"文件名,仅显示文件名，在切片已经加入dataGrid后进行检测";

            fileGrid.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            fileGrid.Columns[0].Width = fileGrid.Width - 16 * 2 - 24;
            fileGrid.Columns[1].Visible = false;
            fileGrid.ShowIndex();
            fileGrid.SendToBack();

            sizeLabel.BringToFront();

            #endregion MyRegion
            busyLabel.BringToFront();

            statusPanel.Location = new Point(mediaPlayer.Left + mediaPlayer.Width + 2, gridPanel.Top - 30);

            savedPlayerWidth = mediaPlayer.Width;
            savedPlayerHeight = mediaPlayer.Height;

            #region ToolTip

            ToolTip tooltip = new ToolTip();
            ToolTip tooltip1 = new ToolTip();
            ToolTip tooltip2 = new ToolTip();
            ToolTip tooltip3 = new ToolTip();
            ToolTip tooltip4 = new ToolTip();
            ToolTip tooltip5 = new ToolTip();
            ToolTip tooltip6 = new ToolTip();
            ToolTip tooltip7 = new ToolTip();
            ToolTip tooltip8 = new ToolTip();
            ToolTip tooltip9 = new ToolTip();

            // 给按钮设置提示信息
            tooltip.SetToolTip(duplicateButton, "后退一帧");
            tooltip1.SetToolTip(redoButton, "进度跳转到此时间");
            tooltip2.SetToolTip(deleteFileButton, "以此时间段为中心预览");
            tooltip3.SetToolTip(renameButton, "播放和暂停");
            tooltip4.SetToolTip(clearButton, "停止(代替ESC键)");
            tooltip5.SetToolTip(openFolderButton, "预览+保存截图");
            tooltip6.SetToolTip(copyLogButton, "帧调整、倒播状态分别向前和向后渐变1秒");
            tooltip7.SetToolTip(undoButton, "将视频文件转换为mp4格式");
            tooltip8.SetToolTip(nextButton, "转换并截取");
            tooltip9.SetToolTip(PasteButton, "重新添加记录");

            #endregion ToolTip

            sourceComboBox.SelectedIndex = 0;
            for (int i = 0; i <= 5; i++)
            {
                dataTable.Rows.Add();
            }

            startForm.Hide();

            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                row.Cells[btnColumn.Name].Value = "直播";
                row.Cells["plrn"].Value = "序号";
                row.Cells["fs1"].Value = "辅助1";
                row.Cells["fs2"].Value = "辅助2";
            }

            mainTabs.Location = logGroup.Location;
        }
    }
}
