/*
 * Runs once when the Media form loads and builds all of its working state. It empties the Temp
 * folder and shows StartForm as a splash screen, then reads the first row of the Xuke table to
 * fill apiClient and translator and to decide whether the app runs enabled, as a trial or expired.
 * After that it creates the media player control and builds the DataTables and grids for images,
 * files and text entries, plus the option combos. The order matters: grid handles are forced
 * before binding, the RowChanged hook is attached before blank rows go in, and OnCellClick is
 * detached while those rows are filled.
 */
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
        /// <summary>
        /// Everything here runs on the UI thread inside Load. An exception anywhere before the
        /// splash is hidden, such as a missing Xuke row or a date that cannot be parsed, leaves
        /// StartForm showing and this form hidden.
        /// </summary>
        private void HandleFormLoad(object sender, EventArgs e)
        {
            //清除播放器缓存文件
            string ptePath = Application.StartupPath + @"\Temp";
            // Creating the folder first lets GetFiles below run on a fresh install, where it would
            // otherwise throw DirectoryNotFoundException.
            if (!Directory.Exists(ptePath))
            {
                Directory.CreateDirectory(ptePath);
            }
            DirectoryInfo teDi = new DirectoryInfo(ptePath);
            // Only files at the top level are removed; subfolders of Temp and their contents are
            // left in place. A file that is locked raises an IOException out of Delete, which ends
            // the load at this point.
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

            // The main form stays hidden while the long setup below runs, and StartForm is the
            // window the user sees meanwhile. The splash is hidden again once the tables and grids
            // are built.
            this.Hide();
            StartForm startForm = new StartForm();
            startForm.Show();

            String tempDirPath = Application.StartupPath + @"\Temp";
            if (!Directory.Exists(tempDirPath))
            {
                Directory.CreateDirectory(tempDirPath);
            }

            // The key set here is read back on the next lines through GetSpeechKey, where its
            // first letter decides which marker text the licence test looks for.
            apiClient.SetSpeechKey("pt");

            StartupChecker startupChecker = new StartupChecker();
            startupChecker.LoadParameterFile();

            SqliteDatabase database = new SqliteDatabase();
            database.CreateDatabaseIfMissing();

            // The client starts disabled, so it only becomes enabled when one of the licence
            // branches below switches it on. The end time comes from dataStore.GetNetworkTime
            // rather than the local clock.
            apiClient.SetIsEnabled(false);
            apiClient.SetEndTime(dataStore.GetNetworkTime());

            // Only row 0 of the result is used. With an empty Xuke table, Rows[0] throws
            // IndexOutOfRangeException. The positional indexes below follow the select list: 0
            // AppId, 1 SysMac, 2 Banben, 3 RegCode, 4 ApiId, 6 TAppId, 7 ApiKey, 8 TApiId, 9
            // TApiKey, 10 SelIdx, 11 Day.
            DataTable dt = new SqliteDatabase().GetDataTable("select AppId,SysMac,Banben,RegCode,ApiId,State,TAppId,ApiKey,TApiId,TApiKey,SelIdx,Day from Xuke", null);

            // Columns 11, 1, 3, 7, 9 and 2 are stored encrypted and go through DecryptText;
            // columns 0, 4, 6, 8 and 10 are used as stored. Convert.ToDateTime throws
            // FormatException if the decrypted Day text is not a date.
            apiClient.SetStartTime(Convert.ToDateTime(dataStore.DecryptText(dt.Rows[0][11].ToString(), apiClient.GetTranslationTimeoutSeconds())));
            apiClient.SetSourceLanguage(dataStore.DecryptText(dt.Rows[0][1].ToString(), apiClient.GetTranslationTimeoutSeconds()));
            // Trim matters here because the length test below compares against exactly 29
            // characters, so surrounding whitespace would change the result.
            string kzqym = dataStore.DecryptText(dt.Rows[0][3].ToString(), apiClient.GetTranslationTimeoutSeconds()).Trim();

            apiClient.SetVoiceName(kzqym);

            // The speech and translation credentials are copied both onto apiClient and onto this
            // form's AppId/ApiId/ApiKey and the translator. Later code can therefore read them
            // from either place.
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

            // Convert.ToInt32 accepts the stored SelIdx cell as a number or numeric text; a DBNull
            // cell throws InvalidCastException.
            selectedIndex = Convert.ToInt32(dt.Rows[0][10]);

            HostInfo.SystemInventory inventory = new HostInfo.SystemInventory();
            // The target language is built from two values read from the host inventory, joined by
            // a slash. This value is later compared, after trimming, with the decrypted column 1
            // value.
            apiClient.SetTargetLanguage(inventory.GetFirstInstanceProperty().Trim() + @"/" + inventory.GetFirstQueryValue().Trim());

            string fgfuzi = dataStore.DecryptText(dt.Rows[0][2].ToString(), apiClient.GetTranslationTimeoutSeconds()).Trim();

            // fgOrg starts as the full decrypted column 2 text. When the speech key starts with G
            // or S it stays that way, so the IndexOf test below is always 0 and holds.
            String fgOrg = fgfuzi;

            // With the "pt" key set above, the first letter is "p", which is neither G nor S, so
            // fgOrg becomes "p". The test below then asks whether the column 2 text contains a
            // "p". An empty key would make Substring throw.
            if (apiClient.GetSpeechKey().Substring(0, 1) != "G" && apiClient.GetSpeechKey().Substring(0, 1) != "S")
            {
                fgOrg = apiClient.GetSpeechKey().Substring(0, 1);
            }

            // The enabled, registered path needs all three conditions: the marker is found in
            // column 2, the trimmed column 3 text is exactly 29 characters, and the host-derived
            // target language equals the decrypted source language. If any one fails, the app
            // falls through to the trial branch.
            if (fgfuzi.IndexOf(fgOrg) >= 0
                && kzqym.Length == 29
                && apiClient.GetTargetLanguage().Trim() == apiClient.GetSourceLanguage().Trim())
            {
                apiClient.SetIsEnabled(true);
                // Only items whose Text is exactly "软件注册" (software registration) are made
                // visible; other items in the help menu are left as they are.
                foreach (ToolStripItem tsi in this.helpMenuItem.DropDownItems)
                {
                    if (tsi.Text == "软件注册")
                    {
                        tsi.Visible = true;
                    }
                }
            }
            else
            {
                // The title gets the " [试用版]" (trial) suffix whenever the registered test fails.
                // That includes the case where the first two checks pass and only the language
                // comparison differs.
                this.Text = this.Text + " [试用版]";
                // TimeSpan.Days is the whole-day part of the span. If GetNetworkTime is 12 days
                // after the stored Day value, this gives 12 and the app is enabled. A span of 30
                // days and 5 hours gives 30, which still passes, while 31 days fails.
                if ((apiClient.GetEndTime() - apiClient.GetStartTime()).Days <= 30)
                {
                    apiClient.SetIsEnabled(true);
                }
                else
                {
                    apiClient.SetIsEnabled(false);

                    // This repeats the first two registration checks with the language comparison
                    // inverted. A record that looks registered but was made for a different host
                    // gets "--授权失效" (authorization expired) after the trial suffix. Other expired
                    // cases keep just the trial suffix.
                    if (fgfuzi.IndexOf(fgOrg) >= 0
                    && kzqym.Length == 29
                    && apiClient.GetTargetLanguage().Trim() != apiClient.GetSourceLanguage().Trim())
                    {
                        this.Text = this.Text + "--授权失效";
                    }
                }
            }

            // The title, including any suffixes added above, is passed to apiClient and saved in
            // Tag. Code that reads Tag therefore sees the state decided here, even if the title is
            // changed later.
            apiClient.SetSpeechTimeoutSeconds(this.Text);
            this.Tag = this.Text;

            // The Windows Media Player control is created in code rather than by the designer. It
            // has to be added to Controls before its size and position are set relative to the
            // form's client area.
            mediaPlayer = new AxWMPLib.AxWindowsMediaPlayer();
            this.Controls.Add(mediaPlayer);
            mediaPlayer.Enabled = true;
            mediaPlayer.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            mediaPlayer.Name = "axWindowsMediaPlayer1";
            mediaPlayer.TabIndex = 0;
            mediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(OnMediaEnded);
            mediaPlayer.ClickEvent += new AxWMPLib._WMPOCXEvents_ClickEventHandler(ToggleUiMode);
            mediaPlayer.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left);
            // The player is sent behind the other controls so overlapping panels stay clickable.
            // statusPanel is brought to the front again at the end of this block.
            mediaPlayer.SendToBack();
            mediaPlayer.Location = new Point(2, 28);
            mediaPlayer.Size = new Size(this.ClientSize.Width / 2, this.ClientSize.Height / 2);
            // The width stays at half the client width, while the height fills from the player's
            // top down to the grid panel. For example, a client height of 700, Top 28 and
            // gridPanel height 250 give 700 - 28 - 250 = 422.
            mediaPlayer.Height = this.ClientSize.Height - mediaPlayer.Top - gridPanel.Height;
            statusPanel.BringToFront();

            #region datagridview视频

            // The order in which ImageTable columns are added fixes the positional indexes used
            // below: idx 0, the two times 1 and 2, Name 3, Path 4, and so on up to zoom 15.
            // Inserting or reordering a column here shifts every index-based line that follows.
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("idx", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("开始时间", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("结束时间", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("Name", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("Path", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("Width", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("Height", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("x", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("y", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("pos", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("AddThis3", Type.GetType("System.Boolean")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("HideExchange", Type.GetType("System.Boolean")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("cx", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("cy", Type.GetType("System.Int32")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("音量", Type.GetType("System.String")) });
            ImageTable.Columns.AddRange(new DataColumn[] { new DataColumn("zoom", Type.GetType("System.Double")) });

            // These defaults are what a new row gets for any value it omits. Zero sizes and
            // offsets, zoom 1 and both flags false describe an image with no placement applied
            // yet.
            ImageTable.Columns["开始时间"].DefaultValue = "00:00:00";
            ImageTable.Columns["结束时间"].DefaultValue = "00:00:00";
            ImageTable.Columns["Width"].DefaultValue = 0;
            ImageTable.Columns["Height"].DefaultValue = 0;
            ImageTable.Columns["x"].DefaultValue = 0;
            ImageTable.Columns["y"].DefaultValue = 0;
            ImageTable.Columns["cx"].DefaultValue = 0;
            ImageTable.Columns["cy"].DefaultValue = 0;
            ImageTable.Columns["zoom"].DefaultValue = 1d;
            ImageTable.Columns["HideExchange"].DefaultValue = false;
            ImageTable.Columns["AddThis3"].DefaultValue = false;

            IntPtr ImageGridHandle = ImageGrid.Handle; // Mono rebuilds the columns of a grid bound before its window exists
            ImageGrid.DataSource = ImageTable;

            // idx and Path stay bound but are hidden, so code can still read them from the grid
            // rows while the user sees only the name and placement values.
            ImageGrid.Columns[0].Visible = false;
            ImageGrid.Columns[4].Visible = false;

            ImageGrid.Columns[1].HeaderText = "开始时间";
            ImageGrid.Columns[2].HeaderText = "结束时间";
            ImageGrid.Columns[3].HeaderText = "图片文件";
            ImageGrid.Columns[4].HeaderText = "文件路径";
            ImageGrid.Columns[5].HeaderText = "宽";
            ImageGrid.Columns[6].HeaderText = "高";
            ImageGrid.Columns[7].HeaderText = "x";
            ImageGrid.Columns[8].HeaderText = "y";
            ImageGrid.Columns[9].HeaderText = "位置";
            ImageGrid.Columns[10].HeaderText = "叠加";
            ImageGrid.Columns[11].HeaderText = "抠图";
            ImageGrid.Columns[12].HeaderText = "中心x";
            ImageGrid.Columns[13].HeaderText = "中心y";
            ImageGrid.Columns[14].HeaderText = "音量";
            ImageGrid.Columns[15].HeaderText = "缩放";

            ImageGrid.Columns["开始时间"].DefaultCellStyle.Format = "F2";
            ImageGrid.Columns["结束时间"].DefaultCellStyle.Format = "F2";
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
            ImageGrid.Columns["cx"].Width = 60;
            ImageGrid.Columns["cy"].Width = 60;
            ImageGrid.Columns["音量"].Width = 50;
            ImageGrid.Columns["zoom"].Width = 50;
            ImageGrid.Columns["cx"].Visible = false;
            ImageGrid.Columns["cy"].Visible = false;
            ImageGrid.Columns["音量"].Visible = false;
            ImageGrid.Columns["zoom"].Visible = false;
            // This sums the widths of every visible column except the file name column (index 3).
            // With the widths set above that sum is 66+66+40+40+45+45+52+35+35 = 424.
            int rrc = 0;
            foreach (DataGridViewColumn column in ImageGrid.Columns)
            {
                if (column.Visible && !(column.Index == 3))
                {
                    rrc += column.Width;
                }
            }
            // The name column takes whatever width is left after the row headers, the other
            // visible columns and 24 pixels. For example, a 1000-pixel grid with 41-pixel row
            // headers gives 1000 - 41 - 424 - 24 = 511.
            ImageGrid.Columns[3].Width = ImageGrid.Width - ImageGrid.RowHeadersWidth - rrc - 4 * 6;

            ImageGrid.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9);

            #endregion datagridview视频

            PrimaryTable.Columns.Add("id", Type.GetType("System.String"));
            PrimaryTable.Columns.Add("选项", Type.GetType("System.String"));

            // Eight volume-reduction choices follow, plus two blank rows at the end. The ids are
            // not in percentage order: id 3 is 50% and id 5 is 70%.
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

            // Copy clones both the schema and the rows, so SecondaryTable can be edited without
            // changing PrimaryTable.
            SecondaryTable = PrimaryTable.Copy();

            ThumbnailList.View = View.LargeIcon;
            // The custom comparer decides the order of the thumbnail items. The drag and mouse
            // handlers attached below work together so items can be dragged and dropped within the
            // list.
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

            fileTable.Columns.Add(@"开始时间", Type.GetType("System.String"));
            fileTable.Columns.Add(@"结束时间", Type.GetType("System.String"));
            fileTable.Columns.Add(@"Path", Type.GetType("System.String"));
            fileTable.Columns.Add(@"Width", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"Height", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"RealAddAllVolume", Type.GetType("System.Decimal"));
            fileTable.Columns.Add(@"x", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"y", Type.GetType("System.Int32"));
            fileTable.Columns.Add(@"pos", Type.GetType("System.String"));
            fileTable.Columns.Add(@"AddThis3", Type.GetType("System.Boolean"));
            fileTable.Columns.Add(@"HideExchange", Type.GetType("System.Boolean"));
            fileTable.Columns["Width"].DefaultValue = 0;
            fileTable.Columns["Height"].DefaultValue = 0;
            fileTable.Columns["x"].DefaultValue = 0;
            fileTable.Columns["y"].DefaultValue = 0;
            fileTable.Columns["AddThis3"].DefaultValue = false;
            fileTable.Columns["HideExchange"].DefaultValue = false;
            fileTable.Columns["开始时间"].DefaultValue = "00:00:00";
            fileTable.Columns["结束时间"].DefaultValue = "00:00:00";

            // fileGrid2 is bound with the same handle-first step as ImageGrid. HideExchange is
            // left with its column name as its header and no explicit width.
            IntPtr fileGrid2Handle = fileGrid2.Handle; // Mono rebuilds the columns of a grid bound before its window exists
            fileGrid2.DataSource = fileTable;

            fileGrid2.Columns[0].HeaderText = "开始时间";
            fileGrid2.Columns[1].HeaderText = "结束时间";
            fileGrid2.Columns[2].HeaderText = "文件";
            fileGrid2.Columns[3].HeaderText = "宽";
            fileGrid2.Columns[4].HeaderText = "高";
            fileGrid2.Columns[5].HeaderText = "时长";
            fileGrid2.Columns[6].HeaderText = "x";
            fileGrid2.Columns[7].HeaderText = "y";
            fileGrid2.Columns[8].HeaderText = "位置";

            fileGrid2.Columns["AddThis3"].HeaderText = "切片";
            fileGrid2.Columns["开始时间"].DefaultCellStyle.Format = "F2";
            fileGrid2.Columns["结束时间"].DefaultCellStyle.Format = "F2";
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

            // The file column takes the grid width minus the row headers and a fixed 464 pixels.
            // For example, an 800-pixel grid with 41-pixel row headers leaves 295.
            fileGrid2.Columns[2].Width = fileGrid2.Width - fileGrid2.RowHeadersWidth - 464;

            deviceTable.Columns.Add("开始时间", Type.GetType("System.String"));
            deviceTable.Columns.Add("结束时间", Type.GetType("System.String"));

            // deviceTable starts with 17 blank time rows. presetTable is a separate copy of those
            // rows and their schema.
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

            presetTable = deviceTable.Copy();

            dataTable.Columns.Add("开始时间", Type.GetType("System.String"));
            dataTable.Columns.Add("结束时间", Type.GetType("System.String"));
            dataTable.Columns.Add("原文", Type.GetType("System.String"));
            dataTable.Columns.Add("ms", Type.GetType("System.String"));
            dataTable.Columns.Add("pos", Type.GetType("System.String"));
            dataTable.Columns.Add("x", Type.GetType("System.Int32"));
            dataTable.Columns.Add("y", Type.GetType("System.Int32"));
            dataTable.Columns.Add("荧光", Type.GetType("System.Int32"));
            dataTable.Columns.Add("边框", Type.GetType("System.Int32"));
            dataTable.Columns.Add("底色", Type.GetType("System.Int32"));
            dataTable.Columns.Add("w", Type.GetType("System.Int32"));
            dataTable.Columns.Add("h", Type.GetType("System.Int32"));
            dataTable.Columns.Add("透明度", Type.GetType("System.Int32"));
            dataTable.Columns.Add("双色", Type.GetType("System.Boolean"));
            dataTable.Columns.Add("speed", Type.GetType("System.Int32"));
            dataTable.Columns.Add("旋转", Type.GetType("System.Int32"));
            dataTable.Columns.Add("词条索引", Type.GetType("System.Int32"));
            dataTable.Columns.Add("en", Type.GetType("System.String"));
            dataTable.Columns.Add("特效", Type.GetType("System.String"));
            dataTable.Columns.Add("external", Type.GetType("System.String"));
            dataTable.Columns.Add("字体串", Type.GetType("System.String"));
            dataTable.Columns.Add("文字前景", Type.GetType("System.String"));
            dataTable.Columns.Add("文字背景", Type.GetType("System.String"));
            dataTable.Columns.Add("荧光色", Type.GetType("System.String"));
            dataTable.Columns.Add("边框色", Type.GetType("System.String"));
            dataTable.Columns.Add("底纹色", Type.GetType("System.String"));
            dataTable.Columns.Add("渐变色", Type.GetType("System.String"));
            dataTable.Columns.Add("背景图", Type.GetType("System.String"));
            dataTable.Columns.Add("字号", Type.GetType("System.Int32"));
            dataTable.Columns.Add("bgbm", Type.GetType("System.String"));
            dataTable.Columns.Add("font", Type.GetType("System.String"));
            dataTable.Columns.Add("前景色", Type.GetType("System.String"));
            dataTable.Columns.Add("背景色", Type.GetType("System.String"));

            // No is added last, after the 33 named columns. It numbers each added row 1, 2, 3 and
            // so on, and is read-only, so these numbers cannot be edited in the grid or set by row
            // code.
            DataColumn noColumn = dataTable.Columns.Add("No", typeof(int));
            noColumn.AutoIncrement = true;
            noColumn.AutoIncrementSeed = 1;
            noColumn.ReadOnly = true;

            // The defaults give every new text-entry row a filled-in value in each column that row
            // code or the grid might read. That includes the blank rows added near the end of this
            // method.
            dataTable.Columns["开始时间"].DefaultValue = "00:00:00";
            dataTable.Columns["结束时间"].DefaultValue = "00:00:00";
            dataTable.Columns["原文"].DefaultValue = "";
            dataTable.Columns["ms"].DefaultValue = "";
            dataTable.Columns["pos"].DefaultValue = "";
            dataTable.Columns["x"].DefaultValue = 0;
            dataTable.Columns["y"].DefaultValue = 0;
            dataTable.Columns["旋转"].DefaultValue = 0;
            dataTable.Columns["词条索引"].DefaultValue = 0;
            dataTable.Columns["透明度"].DefaultValue = 0;
            dataTable.Columns["荧光"].DefaultValue = 0;
            dataTable.Columns["边框"].DefaultValue = 0;
            dataTable.Columns["底色"].DefaultValue = 0;
            dataTable.Columns["w"].DefaultValue = 0;
            dataTable.Columns["h"].DefaultValue = 0;
            dataTable.Columns["双色"].DefaultValue = false;
            dataTable.Columns["渐变色"].DefaultValue = "";
            dataTable.Columns["speed"].DefaultValue = 0;
            dataTable.Columns["字号"].DefaultValue = 0;

            IntPtr dataGridHandle = dataGrid.Handle; // Mono rebuilds the columns of a grid bound before its window exists
            dataGrid.DataSource = dataTable;

            dataGrid.Columns["开始时间"].HeaderText = "开始";
            dataGrid.Columns["结束时间"].HeaderText = "结束";
            dataGrid.Columns["原文"].HeaderText = "原文";
            dataGrid.Columns["ms"].HeaderText = "类型";
            dataGrid.Columns["pos"].HeaderText = "位置";
            dataGrid.Columns["x"].HeaderText = "x";
            dataGrid.Columns["y"].HeaderText = "y";
            dataGrid.Columns["荧光"].HeaderText = "荧光";
            dataGrid.Columns["边框"].HeaderText = "边框";
            dataGrid.Columns["底色"].HeaderText = "底色";
            dataGrid.Columns["w"].HeaderText = "宽";
            dataGrid.Columns["h"].HeaderText = "高";
            dataGrid.Columns["透明度"].HeaderText = "透明度";
            dataGrid.Columns["双色"].HeaderText = "双色";
            dataGrid.Columns["speed"].HeaderText = "速度";
            dataGrid.Columns["背景图"].HeaderText = "背景图";
            // Many columns stay bound but hidden. They carry per-row styling data such as colours,
            // fonts and effects that the grid does not show. Some still get widths below, which
            // take effect only if they are made visible.
            dataGrid.Columns["旋转"].Visible = false;
            dataGrid.Columns["词条索引"].Visible = false;
            dataGrid.Columns["en"].Visible = false;
            dataGrid.Columns["特效"].Visible = false;
            dataGrid.Columns["external"].Visible = false;
            dataGrid.Columns["字体串"].Visible = false;
            dataGrid.Columns["文字前景"].Visible = false;
            dataGrid.Columns["文字背景"].Visible = false;
            dataGrid.Columns["荧光色"].Visible = false;
            dataGrid.Columns["边框色"].Visible = false;
            dataGrid.Columns["底纹色"].Visible = false;
            dataGrid.Columns["渐变色"].Visible = false;
            dataGrid.Columns["背景图"].Visible = false;
            dataGrid.Columns["bgbm"].Visible = false;
            dataGrid.Columns["字号"].Visible = false;
            dataGrid.Columns["speed"].Visible = false;
            dataGrid.Columns["开始时间"].DefaultCellStyle.Format = "F2";
            dataGrid.Columns["结束时间"].DefaultCellStyle.Format = "F2";
            dataGrid.Columns["x"].DefaultCellStyle.Format = "F1";
            dataGrid.Columns["y"].DefaultCellStyle.Format = "F1";
            dataGrid.Columns["开始时间"].Width = 70;
            dataGrid.Columns["结束时间"].Width = 70;
            dataGrid.Columns["原文"].Width = 260;
            dataGrid.Columns["ms"].Width = 80;
            dataGrid.Columns["pos"].Width = 50;
            dataGrid.Columns["x"].Width = 35;
            dataGrid.Columns["y"].Width = 35;
            dataGrid.Columns["荧光"].Width = 35;
            dataGrid.Columns["边框"].Width = 35;
            dataGrid.Columns["底色"].Width = 35;
            dataGrid.Columns["w"].Width = 35;
            dataGrid.Columns["h"].Width = 35;
            dataGrid.Columns["透明度"].Width = 35;
            dataGrid.Columns["双色"].Width = 30;
            dataGrid.Columns["speed"].Width = 20;
            dataGrid.Columns["背景图"].Width = 80;
            dataGrid.Columns["旋转"].Width = 5;
            dataGrid.Columns["词条索引"].Width = 5;
            dataGrid.Columns["en"].Width = 200;
            dataGrid.Columns["字号"].Width = 35;

            dataGrid.ColumnHeadersDefaultCellStyle.Font = new Font("宋体", 9);

            //使网格中能出现可以执行功能的按钮
            DataGridViewButtonColumn btnColumn = new DataGridViewButtonColumn();
            {
                btnColumn.HeaderText = "直播";
                btnColumn.Name = "live";
                btnColumn.Text = "直播";
                btnColumn.UseColumnTextForButtonValue = true;
                // Button columns are added after binding, so they are unbound and come after No.
                // Their cells hold no table data, and the captions the user sees are set per row
                // near the end of this method.
                dataGrid.Columns.Add(btnColumn);
            }

            //添加播放按钮
            DataGridViewButtonColumn btnColumn2 = new DataGridViewButtonColumn();
            {
                btnColumn2.HeaderText = "序号";
                btnColumn2.Name = "plrn";
                btnColumn2.Text = "内播放";
                // With UseColumnTextForButtonValue false, each cell shows its own Value rather
                // than the column Text. That is why the loop near the end writes a caption into
                // every row of plrn, fs1 and fs2.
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
            // Turning off sorting keeps grid row k pointing at table row k. The RowChanged handler
            // below uses the table index directly as the grid row index.
            for (int a = 0; a < dataGrid.Columns.Count; a++)
            {
                dataGrid.Columns[a].SortMode = DataGridViewColumnSortMode.NotSortable;
            }

            // Both handlers are attached to CellClick and run in the order they were added, so
            // DataGrid_CellContentClick sees each click before OnCellClickEnded.
            dataGrid.CellClick += new DataGridViewCellEventHandler(DataGrid_CellContentClick);
            dataGrid.CellClick += OnCellClickEnded;
            dataGrid.EditMode = DataGridViewEditMode.EditOnEnter;
            FitLastColumn(dataGrid);
            #endregion MyRegion

            #region 右侧，查找替换上界面

            MediaTypeBox.SelectedIndex = 0;
            channelComboBox.SelectedIndex = 0;

            // The preview panel and the transport group are sized and placed exactly over
            // gridPanel. Only one of them is meant to be visible at a time in that spot.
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

            // The display text is the language name, the value is the recognition model code sent
            // with speech requests, and the third column is a short language code. Index 0 selects
            // Mandarin, so SelectedValue starts as "16k_zh".
            themeTable.Rows.Add("普通话", "16k_zh", "zh");
            themeTable.Rows.Add("英语", "16k_en", "en");
            themeTable.Rows.Add("粤语", "16k_yue", "zh");
            themeTable.Rows.Add("四川话", "16k_zh_dialect", "zh");
            themeTable.Rows.Add("日语", "16k_ja", "ja");
            themeTable.Rows.Add("韩语", "16k_ko", "ko");
            themeTable.Rows.Add("泰语", "16k_th", "th");
            themeTable.Rows.Add("越南语", "16k_vi", "vi");
            themeTable.Rows.Add("马来语", "16k_ms", "ms");
            themeTable.Rows.Add("印尼语", "16k_id", "id");
            themeTable.Rows.Add("葡萄牙语", "16k_pt", "pt");
            themeTable.Rows.Add("土耳其语", "16k_tr", "tr");
            themeTable.Rows.Add("阿拉伯语", "16k_ar", "ar");
            themeTable.Rows.Add("西班牙语", "16k_es", "es");
            themeTable.Rows.Add("印地语", "16k_hi", "hi");
            themeTable.Rows.Add("法语", "16k_fr", "fr");
            themeTable.Rows.Add("德语", "16k_de", "de");
            themeTable.Rows.Add("台湾普通话", "16k_zh-TW", "zh-TW");
            formatCombo.Items.Clear();

            formatCombo.DataSource = themeTable;
            formatCombo.DisplayMember = "id";
            formatCombo.ValueMember = "value";
            formatCombo.SelectedIndex = 0;

            layoutTable.Columns.Add("id", Type.GetType("System.String"));
            layoutTable.Columns.Add("value", Type.GetType("System.String"));
            layoutTable.Columns.Add("xxx", Type.GetType("System.String"));
            layoutTable.Columns.Add("fater", Type.GetType("System.String"));

            // Row 0 means no translation and carries an empty value. Selecting index 0 therefore
            // makes SelectedValue an empty string, which code reading this combo sees as "do not
            // translate".
            layoutTable.Rows.Add("不翻译", "", "", "");
            layoutTable.Rows.Add("中文", "zh", "", "");
            layoutTable.Rows.Add("英语", "en", "", "");
            layoutTable.Rows.Add("日语", "ja", "", "");
            layoutTable.Rows.Add("韩语", "ko", "", "");
            layoutTable.Rows.Add("法语", "fr", "", "");
            layoutTable.Rows.Add("西班牙语", "es", "", "");
            layoutTable.Rows.Add("意大利语", "it", "", "");
            layoutTable.Rows.Add("德语", "de", "", "");
            layoutTable.Rows.Add("土耳其语", "tr", "", "");
            layoutTable.Rows.Add("俄语", "ru", "", "");
            layoutTable.Rows.Add("葡萄牙语", "pt", "", "");
            layoutTable.Rows.Add("越南语", "vi", "", "");
            layoutTable.Rows.Add("印尼语", "id", "", "");
            layoutTable.Rows.Add("泰语", "th", "", "");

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

            // The four option groups are stacked over logGroup at the same size, so they share one
            // area and show one at a time.
            effectsGroup.Location = logGroup.Location;
            settingsGroup.Location = logGroup.Location;
            themeGroup.Location = logGroup.Location;
            layoutGroup.Location = logGroup.Location;

            effectsGroup.Size = logGroup.Size;
            settingsGroup.Size = logGroup.Size;
            themeGroup.Size = logGroup.Size;
            layoutGroup.Size = logGroup.Size;

            {
                VideoTable.Columns.Add("filepath", Type.GetType("System.String"));
                VideoTable.Columns.Add("fileId", Type.GetType("System.String"));
            }

            fileGrid.DataSource = VideoTable;
            fileGrid.Location = gridPanel.Location;
            fileGrid.Size = gridPanel.Size;
            fileGrid.Columns[0].HeaderText = @"文件名,仅显示文件名，在切片已经加入dataGrid后进行检测";

            fileGrid.ColumnHeadersDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;

            // The file name column fills the grid minus 56 pixels, and the fileId column stays
            // hidden. For example, a 600-pixel grid gives a 544-pixel column.
            fileGrid.Columns[0].Width = fileGrid.Width - 16 * 2 - 24;
            fileGrid.Columns[1].Visible = false;
            fileGrid.ShowIndex();
            fileGrid.SendToBack();

            sizeLabel.BringToFront();

            #endregion MyRegion
            busyLabel.BringToFront();

            // statusPanel sits two pixels to the right of the player and 30 pixels above
            // gridPanel. For example, a player at Left 2 and Width 500 puts it at x = 504.
            statusPanel.Location = new Point(mediaPlayer.Left + mediaPlayer.Width + 2, gridPanel.Top - 30);

            // The player's size is saved after all layout above has run, so later code can bring
            // it back to this size.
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
            // Each button gets its own ToolTip instance, and each instance holds a single tip
            // text.
            tooltip9.SetToolTip(PasteButton, "重新添加记录");

            #endregion ToolTip

            // Mono raises no RowsAdded for rows added to the bound table, and puts the grid row of a row inserted
            // into it at the end: the rows below an inserted row get their cell styles back, new rows their defaults
            dataTable.RowChanged += (s, ev) =>
            {
                // Only newly added rows are handled; edits, deletes and commits of existing rows
                // return at once. At this point the row is already in the table, so IndexOf
                // returns its final position.
                if (ev.Action != DataRowAction.Add) return;
                int index = dataTable.Rows.IndexOf(ev.Row);
                // Example: with six rows, inserting at table index 2 leaves seven grid rows. The
                // loop runs k = 6, 5, 4, 3 and copies each style down from row k-1.
                // DataGrid_RowsAdded then gives row 2 its default styles. For an append, index is
                // the last row and the loop does not run.
                for (int k = dataGrid.Rows.Count - 1; k > index; k--)
                    foreach (DataGridViewCell cell in dataGrid.Rows[k].Cells)
                        cell.Style = new DataGridViewCellStyle(dataGrid.Rows[k - 1].Cells[cell.ColumnIndex].Style);
                // The RowsAdded handler is called by hand with a count of one, so it styles just
                // the row this event reported.
                DataGrid_RowsAdded(dataGrid, new DataGridViewRowsAddedEventArgs(index, 1));
            };

            sourceComboBox.SelectedIndex = 0;
            // Removing a handler that is not attached does nothing. Re-adding it at the end
            // therefore leaves exactly one OnCellClick subscription either way.
            dataGrid.CellValueChanged -= OnCellClick; // the blank rows' defaults are no edits to check against an opened video
            // The loop adds six blank rows (i = 0 to 5). Each one fires the RowChanged hook above,
            // so the new rows get their default styling as they arrive.
            for (int i = 0; i <= 5; i++)
            {
                dataTable.Rows.Add();
            }

            // The splash closes once the grids and tables are built; this form itself was hidden
            // at the start and is not shown again here.
            startForm.Hide();

            // Writing the button captions also fires CellValueChanged. Those writes happen before
            // OnCellClick is reattached, so they do not reach it, just like the blank-row
            // defaults.
            foreach (DataGridViewRow row in dataGrid.Rows)
            {
                row.Cells[btnColumn.Name].Value = "直播";
                row.Cells["plrn"].Value = "序号";
                row.Cells["fs1"].Value = "辅助1";
                row.Cells["fs2"].Value = "辅助2";
            }
            dataGrid.CellValueChanged += OnCellClick;

            // mainTabs is placed over logGroup as well, sharing the spot with the option groups
            // placed there earlier.
            mainTabs.Location = logGroup.Location;
        }
    }
}
