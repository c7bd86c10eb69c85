/*
 * Handlers for the Media form's data grid, plus three drawing helpers. Row data goes to and from
 * XML through dataStore, and each row's look travels with it. SaveDataFile writes the fonts and
 * colors of five display cells into text columns of the same row, as invariant font strings and
 * HTML colors. LoadDataFile turns those columns back into cell styles after refilling dataTable.
 * clearButton.Tag carries the last loaded or saved path between the two, and activeGrid, set by
 * BindColumnGrid, is the grid whose columns ConfigureEditingControl checks.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using StringLookup = ResourceStrings.StringLookup;

namespace Talranor.UI
{
    public partial class Media : Form
    {
        /// <summary>
        /// Runs each time the grid shows an editor. The editor control can be reused between cells,
        /// so the mouse handler is removed before it is added; that keeps one subscription instead
        /// of adding another on every edit.
        /// </summary>
        private void ConfigureEditingControl(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            e.Control.MouseDown -= OnEditorMouseDown;
            e.Control.MouseDown += OnEditorMouseDown;
            if (e.Control is ComboBox list) // a time cell: its time is typed, or picked from its list (Mono shows the list's first entry, which would replace it)
            {
                // DropDown style makes the box editable, so its text can be set to the cell's
                // current value and selected whole, and typing then replaces it.
                list.DropDownStyle = ComboBoxStyle.DropDown;
                list.Text = Convert.ToString(dataGrid.CurrentCell.Value);
                list.SelectAll();
            }
            // The current column of dataGrid is compared with column indexes looked up in
            // activeGrid, so this relies on BindColumnGrid having already set activeGrid.
            if (dataGrid.CurrentCell.ColumnIndex == activeGrid.Columns[StringLookup.Get(7312)].Index ||
                dataGrid.CurrentCell.ColumnIndex == activeGrid.Columns[StringLookup.Get(7318)].Index)
            {
                TextBox tb = (TextBox)e.Control;
                if (tb != null)
                {
                    tb.Text = Convert.ToString(dataGrid.CurrentCell.Value); // Mono writes the editor's text back on leaving, and its "0.0" is no Int32
                    // The caret goes to the end with nothing selected and is scrolled into view,
                    // so typing appends to the value instead of replacing it.
                    tb.SelectionStart = tb.Text.Length;
                    tb.Select(tb.TextLength, 0);
                    tb.ScrollToCaret();
                }
            }
        }
        /// <summary>
        /// Needs a non-empty currentPath, otherwise it only shows a message. The file is read into
        /// a clone that has dataTable's columns, and dataStore then copies the matching rows
        /// across, so the XML is parsed against dataTable's own schema.
        /// </summary>
        private void LoadDataFile(object sender, EventArgs e)
        {
            if (currentPath == "")
            {
                MessageBox.Show(StringLookup.Get(2988), StringLookup.Get(744));
                return;
            }
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = StringLookup.Get(36048);
            dialog.InitialDirectory = Application.StartupPath + StringLookup.Get(12772);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // Rows are cleared only after the user confirms a file; cancelling leaves the
                // table as it was.
                dataTable.Rows.Clear();
                DataTable dtTemp = dataTable.Clone();
                dataStore.LoadDataTableFromXml(ref dtTemp, dialog.FileName);
                dataStore.CopyMatchingRows(dataTable, dtTemp);
                dtTemp.Clear();
                // Every row first gets the default look, so a row with no saved style, or with
                // saved values that fail to parse, still has a defined appearance.
                foreach (DataGridViewRow dr in dataGrid.Rows)
                {
                    dr.Cells[StringLookup.Get(1736)].Style.Font = new Font(StringLookup.Get(250), 14, FontStyle.Regular);
                    dr.Cells[StringLookup.Get(1736)].Style.ForeColor = Color.White;
                    dr.Cells[StringLookup.Get(1736)].Style.BackColor = Color.Black;
                    dr.Cells[StringLookup.Get(10880)].Style.ForeColor = Color.Black;
                    dr.Cells[StringLookup.Get(13646)].Style.ForeColor = Color.Black;
                    dr.Cells[StringLookup.Get(13658)].Style.ForeColor = Color.Black;
                    dr.Cells[StringLookup.Get(10860)].Style.ForeColor = Color.Black;
                    // Any exception inside is swallowed, such as a null cell value or a font or
                    // color string that does not parse. Styles set before the failing line stay,
                    // and the rest keep the defaults.
                    try
                    {
                        // An empty font string means no style was saved for the row, so the
                        // defaults above remain.
                        if (dr.Cells[StringLookup.Get(13764)].Value.ToString() != "")
                        {
                            dr.Cells[StringLookup.Get(1736)].Style.Font = (Font)new FontConverter().ConvertFromInvariantString(dr.Cells[StringLookup.Get(13764)].Value.ToString());
                            dr.Cells[StringLookup.Get(1736)].Style.ForeColor = ColorTranslator.FromHtml(dr.Cells[StringLookup.Get(13776)].Value.ToString());
                            dr.Cells[StringLookup.Get(1736)].Style.BackColor = ColorTranslator.FromHtml(dr.Cells[StringLookup.Get(13798)].Value.ToString());
                            dr.Cells[StringLookup.Get(10880)].Style.BackColor = ColorTranslator.FromHtml(dr.Cells[StringLookup.Get(13820)].Value.ToString());
                            dr.Cells[StringLookup.Get(13646)].Style.BackColor = ColorTranslator.FromHtml(dr.Cells[StringLookup.Get(13846)].Value.ToString());
                            dr.Cells[StringLookup.Get(13658)].Style.BackColor = ColorTranslator.FromHtml(dr.Cells[StringLookup.Get(13868)].Value.ToString());
                            dr.Cells[StringLookup.Get(10860)].Style.BackColor = ColorTranslator.FromHtml(dr.Cells[StringLookup.Get(13888)].Value.ToString());
                            // On a black background three of the columns switch to white text so
                            // it stays visible; 10860 keeps black text whatever its background.
                            if (dr.Cells[StringLookup.Get(10880)].Style.BackColor == Color.Black)
                            {
                                dr.Cells[StringLookup.Get(10880)].Style.ForeColor = Color.White;
                            }
                            if (dr.Cells[StringLookup.Get(13646)].Style.BackColor == Color.Black)
                            {
                                dr.Cells[StringLookup.Get(13646)].Style.ForeColor = Color.White;
                            }
                            if (dr.Cells[StringLookup.Get(13658)].Style.BackColor == Color.Black)
                            {
                                dr.Cells[StringLookup.Get(13658)].Style.ForeColor = Color.White;
                            }
                            // Selection colors are copied from the normal ones, so selecting these
                            // cells does not change how they look; SyncSelectionColors repeats
                            // this on every paint.
                            dr.Cells[StringLookup.Get(10880)].Style.SelectionForeColor = dr.Cells[StringLookup.Get(10880)].Style.ForeColor;
                            dr.Cells[StringLookup.Get(10880)].Style.SelectionBackColor = dr.Cells[StringLookup.Get(10880)].Style.BackColor;
                            dr.Cells[StringLookup.Get(13646)].Style.SelectionForeColor = dr.Cells[StringLookup.Get(13646)].Style.ForeColor;
                            dr.Cells[StringLookup.Get(13646)].Style.SelectionBackColor = dr.Cells[StringLookup.Get(13646)].Style.BackColor;
                            dr.Cells[StringLookup.Get(13658)].Style.SelectionForeColor = dr.Cells[StringLookup.Get(13658)].Style.ForeColor;
                            dr.Cells[StringLookup.Get(13658)].Style.SelectionBackColor = dr.Cells[StringLookup.Get(13658)].Style.BackColor;
                        }
                    }
                    catch { }
                }
                dataGrid.Refresh();
                // The path is remembered for SaveDataFile.
                clearButton.Tag = dialog.FileName;
            }
        }
        /// <summary>
        /// First writes each row's current cell styles into its style columns, the reverse of
        /// LoadDataFile, so the saved XML carries them. Only back colors are stored for the four
        /// colored columns, because their text colors are set again on load. A left click saves to
        /// the remembered path or asks for one; any other button always asks for a new file, with a
        /// different filter.
        /// </summary>
        private void SaveDataFile(object sender, MouseEventArgs e)
        {
            foreach (DataGridViewRow dr in dataGrid.Rows)
            {
                dr.Cells[StringLookup.Get(13764)].Value = new FontConverter().ConvertToInvariantString(dr.Cells[StringLookup.Get(1736)].Style.Font);
                dr.Cells[StringLookup.Get(13776)].Value = ColorTranslator.ToHtml(dr.Cells[StringLookup.Get(1736)].Style.ForeColor);
                dr.Cells[StringLookup.Get(13798)].Value = ColorTranslator.ToHtml(dr.Cells[StringLookup.Get(1736)].Style.BackColor);
                dr.Cells[StringLookup.Get(13820)].Value = ColorTranslator.ToHtml(dr.Cells[StringLookup.Get(10880)].Style.BackColor);
                dr.Cells[StringLookup.Get(13846)].Value = ColorTranslator.ToHtml(dr.Cells[StringLookup.Get(13646)].Style.BackColor);
                dr.Cells[StringLookup.Get(13868)].Value = ColorTranslator.ToHtml(dr.Cells[StringLookup.Get(13658)].Style.BackColor);
                dr.Cells[StringLookup.Get(13888)].Value = ColorTranslator.ToHtml(dr.Cells[StringLookup.Get(10860)].Style.BackColor);
            }
            dataGrid.Refresh();
            string path1 = "";
            if (e.Button == MouseButtons.Left)
            {
                // IndexOf > 0 needs the looked-up string to occur after the first character of the
                // path. A match at index 0, or no match, leads to the save dialog.
                if (clearButton.Tag.ToString().IndexOf(StringLookup.Get(36072)) > 0)
                {
                    path1 = clearButton.Tag.ToString();
                }
                else
                {
                    SaveFileDialog dlg = new SaveFileDialog();
                    dlg.Filter = StringLookup.Get(36084);
                    dlg.FilterIndex = 1;
                    dlg.InitialDirectory = Application.StartupPath + StringLookup.Get(12772);
                    if (dlg.ShowDialog() == DialogResult.OK)
                    {
                        path1 = dlg.FileName;
                        // The new path is remembered, so later left clicks save there without
                        // asking, provided it passes the same test.
                        clearButton.Tag = path1;
                    }
                    else return;
                }

                // A copy of dataTable is what gets written.
                DataTable dtD = dataTable.Copy();
                dataStore.SaveTableToXml(dtD, path1);
                if (clearButton.Tag.ToString().IndexOf(StringLookup.Get(36072)) > 0)
                {
                    MessageBox.Show(StringLookup.Get(36122), StringLookup.Get(744));
                }
            }
            else
            {
                SaveFileDialog dlg = new SaveFileDialog();
                dlg.Filter = StringLookup.Get(36142);
                dlg.FilterIndex = 1;
                dlg.InitialDirectory = Application.StartupPath + StringLookup.Get(12772);
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    path1 = dlg.FileName;
                    DataTable dtD = dataTable.Copy();
                    dataStore.SaveTableToXml(dtD, path1);
                    // The Tag is replaced by the new path only when the old Tag passed the test.
                    // Otherwise, later left clicks keep using the earlier path or the dialog.
                    if (clearButton.Tag.ToString().IndexOf(StringLookup.Get(36072)) > 0)
                    {
                        MessageBox.Show(StringLookup.Get(36184), StringLookup.Get(744));
                        clearButton.Tag = path1;
                    }
                }
            }
        }
        /// <summary>
        /// A left click only shows the chosen color, as ColorToBgrText output and its name, and
        /// changes no row. Other buttons, after an OK confirmation, rewrite the text cell of each
        /// selected row with per-character color markup.
        /// </summary>
        private void ColorizeSelectedRows(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                ColorDialog dlg = new ColorDialog();
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    MessageBox.Show(StringLookup.Get(36208) + ColorToBgrText(dlg.Color) + StringLookup.Get(11162),
                        StringLookup.Get(36218) + dlg.Color.Name + StringLookup.Get(238));
                }
            }
            else
            {
                if (MessageBox.Show(StringLookup.Get(36232), StringLookup.Get(3822), MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
                // Only this array's length (8) is used, as the wrap point for the color index. It
                // must match clrAB's length, or the index runs past clrAB or never reaches its
                // last colors.
                string[] clrStr = new string[]
                {
                    StringLookup.Get(36262), StringLookup.Get(36286),
                    StringLookup.Get(36310), StringLookup.Get(36334),
                    StringLookup.Get(36358), StringLookup.Get(36334),
                    StringLookup.Get(36382), StringLookup.Get(36406)
                };
                Color[] clrAB = { Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.Cyan, Color.Blue, Color.Purple, Color.Wheat };
                foreach (DataGridViewRow dr in dataGrid.SelectedRows)
                {

                    // The new-row placeholder has no data and is skipped.
                    if (dr.IsNewRow) continue;
                    String strA = dr.Cells[StringLookup.Get(36430)].Value.ToString();
                    String strD = "";
                    int j = 0;
                    // Each character gets its own color prefix, cycling through clrAB. For "Hello"
                    // the characters get red, orange, yellow, green and cyan, and a ninth
                    // character starts again at red. Running this twice on a row also prefixes the
                    // markup added the first time.
                    for (int i = 0; i < strA.Length; i++)
                    {
                        strD += StringLookup.Get(11176) + ColorToBgrText(clrAB[j]) + StringLookup.Get(11168) + strA.Substring(i, 1);
                        j++;
                        if (j >= clrStr.Length) j = 0;
                    }

                    dr.Cells[StringLookup.Get(36430)].Value = strD;
                }
            }
        }
        /// <summary>
        /// Runs for every cell paint. Header cells (row -1) and cells outside the five styled
        /// columns are left alone. For the rest, selection colors are set to the normal colors just
        /// before drawing, so a selected cell looks unselected even after its style was changed
        /// elsewhere.
        /// </summary>
        private void SyncSelectionColors(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0) { return; }
            if (dataGrid.Columns[StringLookup.Get(1736)].Index != e.ColumnIndex
                && dataGrid.Columns[StringLookup.Get(10880)].Index != e.ColumnIndex
                && dataGrid.Columns[StringLookup.Get(13646)].Index != e.ColumnIndex
                && dataGrid.Columns[StringLookup.Get(13658)].Index != e.ColumnIndex
                && dataGrid.Columns[StringLookup.Get(10860)].Index != e.ColumnIndex)
            { return; }
            dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionForeColor = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.ForeColor;
            dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.SelectionBackColor = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor;
        }
        /// <summary>
        /// Takes the grid that raised the column event as activeGrid, which ConfigureEditingControl
        /// later reads, and refits its last column.
        /// </summary>
        private void BindColumnGrid(object sender, DataGridViewColumnEventArgs e)
        {
            activeGrid = (DataGridView)sender;
            FitLastColumn(activeGrid);
        }

        private void ToggleColumnVisibility(object sender, EventArgs e)
        {
            dataGrid.Columns[StringLookup.Get(13904)].Visible = columnVisibilityCheckBox.Checked;
        }

        /// <summary>
        /// Only the button's text color changes; cancelling leaves it as it was.
        /// </summary>
        private void PickHeaderColor(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                calibrateButton.ForeColor = dlg.Color;
            }
        }

        /// <summary>
        /// Same pattern as PickHeaderColor, but for applyButton.
        /// </summary>
        private void PickCellColor(object sender, EventArgs e)
        {
            ColorDialog dlg = new ColorDialog();
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                applyButton.ForeColor = dlg.Color;
            }
        }

        private void BrowseFilePath(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = StringLookup.Get(36442);
            // Cancelling clears the path instead of keeping the previous one.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                filePathTextBox.Text = dlg.FileName;
            }
            else {
                filePathTextBox.Text = "";
            }
        }

        /// <summary>
        /// Draws a random star field over the whole image through g; img supplies only the size.
        /// Points come from a new Random created on each call, so the pattern is not fixed.
        /// </summary>
        private void DrawStarField(Bitmap img, ref Graphics g) {
            Random rand = new Random();
            int pointCount = 100;
            Point[] pointArray = new Point[pointCount];
            for (int i = 0; i < pointCount; ++i) {
                pointArray[i].X = rand.Next(0, img.Width);
                pointArray[i].Y = rand.Next(0, img.Height);
            }

            // 填充背景
            g.Clear(Color.Black);

            // 画点
            Pen p = new Pen(Color.White, 1);
            SolidBrush b = new SolidBrush(Color.White);
            // 创建LinearGradientBrush对象，并设置插补颜色
            ColorBlend cb = new ColorBlend();
            cb.Colors = new Color[] { Color.White, Color.GhostWhite };
            cb.Positions = new float[] { 0f, 1f };
            LinearGradientBrush lgb = new LinearGradientBrush(new Rectangle(0, 0, 20, 1), Color.White, Color.GhostWhite, LinearGradientMode.Horizontal);
            lgb.InterpolationColors = cb;

            // Only every third point is drawn: i = 0, 3, …, 99, which is 34 of the 100. Each gets
            // a 5x5 dot spanning X-2 to X+2 and a streak from (X, Y+1) to a point 40 to 49 pixels
            // right and 18 up. Next(18, 18) returns 18, so only the streak's length varies.
            for (int i = 0; i < pointCount; i += 3) {
                g.FillEllipse(b, pointArray[i].X - 2, pointArray[i].Y - 2, 5, 5);
                g.DrawLine(p, pointArray[i].X, pointArray[i].Y + 1
                    , pointArray[i].X + rand.Next(40, 50)
                    , pointArray[i].Y - rand.Next(18, 18));
            }
        }

        /// <summary>
        /// Places ten 4x4 red dots on a spiral around the bitmap's top-left corner. Dot i sits at
        /// angle i*36 degrees and distance i*width/20. For a 200-pixel width, dot 1 is 10 pixels
        /// out at 36 degrees, near (8, 6). Dot 9 is 90 pixels out at 324 degrees, near (73, -53),
        /// above the image. Dots with a negative coordinate therefore do not show.
        /// </summary>
        private void DrawRedRing(Bitmap img, ref Graphics g) {
            g.Clear(Color.White);
            float radius = img.Width / 10f;
            for (int i = 0; i < 10; i++) {
                float angle = i / 10.0f * 360;
                float r = i / 10.0f * 5;
                float x = (float)Math.Cos(angle * Math.PI / 180.0) * r * radius;
                float y = (float)Math.Sin(angle * Math.PI / 180.0) * r * radius;
                g.FillEllipse(Brushes.Red, (int)(x - 2), (int)(y - 2), 4, 4);

            }

        }

        /// <summary>
        /// Draws numPoints pink dots evenly on a circle of radius 100 pixels around the image
        /// center, whatever the image size. A 20-pixel yellow disc centered on the image is drawn
        /// last, on top. Each dot's top-left corner, not its center, lies on the circle. With
        /// numPoints 4 the corners are (cx+100, cy), (cx, cy+100), (cx-100, cy) and (cx, cy-100),
        /// since y grows downward. Zero or a negative count draws only the disc.
        /// </summary>
        private void DrawPinkRing(Bitmap bitmap, ref Graphics graphics, int numPoints) {
            Color centerColor = Color.Pink;//设置基础点的颜色
            Color edgeColor = Color.Yellow;
            int centerX = bitmap.Width / 2;//将图片长/2赋值给X轴坐标系
            int centerY = bitmap.Height / 2;//将图片宽/2赋值给Y轴坐标系

            //得出弧度 遍历每一个基础点的数量
            for (int i = 0; i < numPoints; i++) {
                double angle = 2 * Math.PI * i / numPoints;
                int x = (int)(centerX + 100 * Math.Cos(angle));
                int y = (int)(centerY + 100 * Math.Sin(angle));
                graphics.FillEllipse(new SolidBrush(centerColor), x, y, 4, 4);
            }
            graphics.FillEllipse(new SolidBrush(edgeColor), centerX - 10, centerY - 10, 20, 20);
        }

        /// <summary>
        /// Each call opens another MatImage window. Show is non-modal, so this returns at once and
        /// several windows can be open together.
        /// </summary>
        private void ShowImageWindow(object sender, EventArgs e)
        {
            MatImage mtiamge = new MatImage();
            mtiamge.Show();
        }
    }
}
