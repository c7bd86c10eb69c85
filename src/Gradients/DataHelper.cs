using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Diagnostics;
using Microsoft.Win32;
using System.Drawing;
using System.Net;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Linq;
using System.Globalization;
using System.Text;
using System.Data.SQLite;
namespace Gradients
{
    class DataHelper
    {
        private SpeechTranslationConfig.ServiceSettings serviceSettings = new SpeechTranslationConfig.ServiceSettings();
      /// <summary>
      /// FindWindow from user32 returns the handle of a top-level window whose class and title
      /// match. OpenFormAsMdiChild passes null for the class, so only the title is compared, and
      /// IntPtr.Zero comes back when nothing matches.
      /// </summary>
      [DllImport("user32.dll", EntryPoint = "FindWindow", CharSet = CharSet.Auto)]
      public static extern IntPtr FindWindow(string strClassName, string strWindowName);  

        /// <summary>
        /// Eight bytes used as the DES initialisation vector by both EncryptText and DecryptText.
        /// Text encrypted under one value decrypts correctly only while the same bytes are in
        /// place. Being a public instance field, it can differ between DataHelper objects.
        /// </summary>
        public byte[] DesKey = new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

        /// <summary>
        /// Copies column presentation from dgv to dgv1 by position, not by name, so column i of one
        /// grid must line up with column i of the other. dgv1 needs at least as many columns as
        /// dgv. Extra columns in dgv1 are left as they are.
        /// </summary>
        public void CopyHeaderText(DataGridView dgv, DataGridView dgv1)
        {
            for (int i = 0; i < dgv.Columns.Count; i++)
            {
                try
                {
                    dgv1.Columns[i].HeaderText = dgv.Columns[i].HeaderText;
                    dgv1.Columns[i].Width = dgv.Columns[i].Width;
                    dgv1.Columns[i].Visible = dgv.Columns[i].Visible;
                    dgv1.Columns[i].Tag = dgv.Columns[i].Tag;
                    dgv1.Columns[i].DefaultCellStyle.Format = dgv.Columns[i].DefaultCellStyle.Format;
                    dgv1.Columns[i].DefaultCellStyle.Font = dgv.Columns[i].DefaultCellStyle.Font;
                    // The grid-wide header font is reassigned on every pass with the same source
                    // value. Because it sits inside the loop, it is copied only when dgv has at
                    // least one column.
                    dgv1.ColumnHeadersDefaultCellStyle.Font = dgv.ColumnHeadersDefaultCellStyle.Font;
                    dgv1.Columns[i].ReadOnly = dgv.Columns[i].ReadOnly;
                }
                catch
                {
                    // When one column throws, for example because dgv1 has fewer columns and
                    // dgv1.Columns[i] fails, the index is shown and the loop goes on to the next
                    // column. Assignments that already succeeded for that column stay in place.
                    MessageBox.Show(i.ToString(), ResourceStrings.StringLookup.GetString(2013967417 ^ 2013932381)); 
                }
            }
           // The grid-level read-only flag and header height are copied once, after the per-column
           // loop, whatever failures the loop reported.
           dgv1.ReadOnly = dgv.ReadOnly;
           dgv1.ColumnHeadersHeight = dgv.ColumnHeadersHeight;
        }
        /// <summary>
        /// Hides a column named by a looked-up string. The indexer on the next line runs only when
        /// the Contains test passes, so a grid without that column is left untouched.
        /// </summary>
        public void HideColumnByName(DataGridView grid)
        {
            if (grid.Columns.Contains(ResourceStrings.StringLookup.GetString(-371641701 ^ -371610337)))
            {
                grid.Columns[ResourceStrings.StringLookup.GetString(~-760027744 ^ 760055259)].Visible = false;
            }
        }
        /// <summary>
        /// Applies header text and width to each visible column from a settings table that has one
        /// row per column. Hidden columns are skipped entirely. Every settings row is scanned for
        /// every visible column, so when several rows match, the last one wins.
        /// </summary>
        public void ApplyColumnSettingsFromTable(DataGridView grid, DataTable settings)
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Visible)
                {
                    foreach (DataRow row in settings.Rows)
                    {
                       // Column name and settings value are compared upper-cased, so "Amount"
                       // matches a settings row holding "AMOUNT". A DBNull in the name field
                       // becomes "" and matches no named column.
                       if (column.Name.ToUpper() == row[ResourceStrings.StringLookup.GetString(1833002233 ^ 1833001485)].ToString().ToUpper())
                       {
                          column.HeaderText = row[ResourceStrings.StringLookup.GetString(1957266983 ^ 1957239221)].ToString();
                          // A zero in the looked-up width field means "derive the width": a column
                          // with MinimumWidth 5 becomes 40 pixels wide. Any other value is read as
                          // the width from a second looked-up field. Convert.ToInt32 on DBNull
                          // throws InvalidCastException, and nothing here catches it.
                          if (Convert.ToInt32(row[ResourceStrings.StringLookup.GetString(-1645210846 << 1 ^ 1004541070)]) == 0) { column.Width = column.MinimumWidth * 8; } else { column.Width = System.Convert.ToInt32(row[ResourceStrings.StringLookup.GetString(-807359981 ^ -807364391)]); }                
                       }
                    }
                }
            }
        }

        /// <summary>
        /// Only header texts change here. The lookup rule matches ApplyColumnSettingsFromTable:
        /// visible columns only, case-insensitive name match, last matching row wins.
        /// </summary>
        public void ApplyHeaderTextsFromRows(DataGridView dataGridView, DataTable dataTable)
        {
            //获取数据集
            DataTable myDt = (DataTable)dataGridView.DataSource;

            //更改列头
            for (int j = 0; j < dataGridView.Columns.Count; j++)
            {
                if (dataGridView.Columns[j].Visible == true)
                {
                    for (int i = 0; i < dataTable.Rows.Count; i++)
                    {
                        // Each visible column scans every row of dataTable, so the cost grows with
                        // columns times rows.
                        if (dataGridView.Columns[j].Name.ToString().ToUpper() == dataTable.Rows[i][ResourceStrings.StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130659858)].ToString().ToUpper())
                        {
                            //参照列名

                            dataGridView.Columns[j].HeaderText = dataTable.Rows[i][ResourceStrings.StringLookup.GetString(1112318318 << 3 ^ 308647138)].ToString();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Renames DataTable columns from a mapping table. Rows form the outer loop and columns the
        /// inner one, so a column renamed by an earlier row can be matched again by a later row.
        /// With rows mapping A→B and then B→C, column A ends up named C.
        /// </summary>
        public void RenameColumnsFromTable(DataTable dtXR, DataTable dtCS)
        {
            for (int i = 0; i < dtCS.Rows.Count; i++)
            {
                for (int j = 0; j < dtXR.Columns.Count; j++)
                {
                    if (dtXR.Columns[j].ColumnName.ToString().ToUpper() == dtCS.Rows[i][ResourceStrings.StringLookup.GetString(unchecked(-(-1130661606)) ^ 1130659858)].ToString().ToUpper())
                    {
                        // Renaming to a name that another column of dtXR already has throws
                        // DuplicateNameException, which propagates to the caller.
                        dtXR.Columns[j].ColumnName = dtCS.Rows[i][ResourceStrings.StringLookup.GetString(~650945206 ^ -650919205)].ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Ensures two derived columns exist and fills each from a pair of source fields joined by
        /// a looked-up separator. The int flags act as booleans: addFirst and addSecond mean the
        /// target column is missing, and hasFirstSource and hasSecondSource mean a source column
        /// exists.
        /// </summary>
        public void AddSplitNameColumns(DataTable dt)
        {
            int addFirst = 1;
            int addSecond = 1;
            int hasFirstSource = 0;
            int hasSecondSource = 0;
            // Column names are trimmed and upper-cased before comparison, so " name " in the table
            // matches an upper-case looked-up name.
            for (int ai = 0; ai < dt.Columns.Count; ai++)
            {
                if (dt.Columns[ai].ColumnName.Trim().ToUpper() == ResourceStrings.StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659775360)) { addFirst = 0; }
                if (dt.Columns[ai].ColumnName.Trim().ToUpper() == ResourceStrings.StringLookup.GetString(~1485116132 ^ -1485147473)) { hasFirstSource = 1; }
                if (dt.Columns[ai].ColumnName.Trim().ToUpper() == ResourceStrings.StringLookup.GetString(-116705510 >> 3 ^ -14550749)) { addSecond = 0; }
                if (dt.Columns[ai].ColumnName.Trim().ToUpper() == ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897780312)) { hasSecondSource = 1; }
            }

            // When both target columns are already present, the table is left unchanged and no row
            // values are rebuilt.
            if (addFirst + addSecond == 0) { return; }

            // New columns get a type resolved from a metadata handle. They are appended at the end
            // of the column list, so existing column indexes do not move.
            if (addFirst == 1) { dt.Columns.Add(ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817788862), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777225))); }
            if (addSecond == 1) { dt.Columns.Add(ResourceStrings.StringLookup.GetString(1958951015 ^ 584654481 ^ 1444591926), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777225))); }

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (dt.Rows[i][ResourceStrings.StringLookup.GetString(-1037144480 ^ -1037110828)].ToString().Trim() != "")
                    if (dt.Rows[i][ResourceStrings.StringLookup.GetString(1557602951 ^ 1557642547)].ToString().Trim() != "" && hasFirstSource==1) { dt.Rows[i][ResourceStrings.StringLookup.GetString(811053438 ^ 811019996)] = dt.Rows[i][ResourceStrings.StringLookup.GetString(-415644140 ^ -415671904)].ToString().Trim() + ResourceStrings.StringLookup.GetString(1957266983 ^ 1957239289) + dt.Rows[i][ResourceStrings.StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1184986078)].ToString().Trim(); }
                 // The second derived value is built only when its source column was seen in the
                 // scan. Both parts are trimmed before joining, so "  Li " and " Wei" combine
                 // without their outer spaces.
                 if (dt.Rows[i][ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104260910)].ToString().Trim() != "" && hasSecondSource==1) { dt.Rows[i][ResourceStrings.StringLookup.GetString(1718612772 ^ 1718578404)] = dt.Rows[i][ResourceStrings.StringLookup.GetString(436705053 << 1 ^ 873443816)].ToString().Trim() + ResourceStrings.StringLookup.GetString(1982243965 << 5 ^ -992735106) + dt.Rows[i][ResourceStrings.StringLookup.GetString(~-760027744 ^ 760055209)].ToString().Trim(); }
            }
        }

        /// <summary>
        /// Replaces one cell of row rv with a combo box bound to dt, showing labelName and storing
        /// valueName. rv must be a valid row index and colName an existing column. AutoComplete
        /// lets typing select an item, and DisplayStyleForCurrentCellOnly draws the drop-down
        /// button only on the current cell.
        /// </summary>
        public void SetComboBoxCell(DataGridView dgv,String colName,int rv,String labelName,String valueName,DataTable dt)
        {
            System.Windows.Forms.DataGridViewComboBoxCell cboCell = new DataGridViewComboBoxCell();
            cboCell.DataSource = dt;
            cboCell.DisplayMember = labelName;
            cboCell.ValueMember = valueName;//分别为维度表的两个字段
            cboCell.AutoComplete = true;
            cboCell.DisplayStyleForCurrentCellOnly = true ;
            // The cell count is recorded before the assignment so the next check can detect an
            // extra cell. The cell just after the new one's column index is removed only when the
            // count grew.
            int cellCount = dgv.Rows[rv].Cells.Count;
            dgv.Rows[rv].Cells[colName] = cboCell;
            if (dgv.Rows[rv].Cells.Count > cellCount) dgv.Rows[rv].Cells.RemoveAt(cboCell.ColumnIndex + 1); // Mono inserts the cell instead of replacing the old one
        }

        /// <summary>
        /// 数据合并
        /// </summary>
        /// <param name="topTable">被追加表</param>
        /// <param name="subTable">追加表</param>
        public void CopyMatchingRows(DataTable topTable, DataTable subTable)
        {
            // Returns at once when subTable has no columns, or when reading its columns throws,
            // for example on a null table, so topTable is left unchanged.
            try
            {
                if (subTable.Columns.Count == 0)
                {
                    return;
                }
            }
            catch
            {
                return;
            }
            foreach (DataRow drSub in subTable.Rows)
            {
                // Each source row becomes a new topTable row. Columns that topTable has but
                // subTable lacks keep topTable's default values.
                DataRow newRow = topTable.NewRow();
                foreach (DataColumn col in subTable.Columns)
                {
                    try
                    {
                        // A source column is copied when topTable knows its name as written,
                        // upper-cased or lower-cased. The value is always written under the source
                        // column's own spelling. A failed write, such as a type conversion error,
                        // is dropped silently and the other columns are still copied.
                        if (topTable.Columns.Contains(col.ColumnName) || topTable.Columns.Contains(col.ColumnName.ToUpper()) || topTable.Columns.Contains(col.ColumnName.ToLower()))
                        {
                            newRow[col.ColumnName] = drSub[col.ColumnName];
                        }
                    }
                    catch
                    { }
                }
                try
                {
                    // Adding the row can fail on a constraint such as a duplicate primary key.
                    // That row is then skipped without notice and the remaining rows are still
                    // processed.
                    topTable.Rows.Add(newRow);
                }
                catch { }
             }

        }
        /// <summary>
        /// Returns a copy of A that gains a row for each key value found in B but not in A, and a
        /// column for each B column name missing from A, filled from B by key. Example: A keys
        /// {1,2} and B keys {2,3} with an extra B column X give rows 1, 2, 3. Row 2 and row 3 take
        /// X from B, and row 1 leaves X null.
        /// </summary>
        public DataTable MergeTableRows(DataTable A, DataTable B, string AccID)
        {
            DataTable newDt = A.Copy();
            for (int j = 0; j < B.Rows.Count; j++)
            {
                int f = 1; //标识是否 添加行
                for (int i = 0; i < A.Rows.Count; i++)
                {
                    if (A.Rows[i][AccID].ToString().Trim() == B.Rows[j][AccID].ToString().Trim())
                    {
                        f = 0; //b表中的账户已经存在，不用添加行。
                        // Setting i to the row count ends the inner search after the first match.
                        i = A.Rows.Count;
                    }
                }

                if (f == 1) //将B表中A表没有的账户添加到新表.
                {
                    // A new row gets only its key value. Its other columns stay null until the
                    // column pass below fills the ones that came from B. Because the test is
                    // against A and not newDt, a key repeated in B adds a row for each repetition.
                    newDt.Rows.Add();
                    newDt.Rows[newDt.Rows.Count - 1][AccID] = B.Rows[j][AccID];
                }
            }

            for (int j = 0; j < B.Columns.Count; j++)
            {
                int fl = 1; //标识是否 添加列
                for (int i = 0; i < A.Columns.Count; i++)
                {
                    // Column names are compared with ==, so "amount" and "Amount" count as
                    // different names here. DataColumnCollection.Add then throws
                    // DuplicateNameException for such a pair, because its own name check ignores
                    // case.
                    if (A.Columns[i].ColumnName == B.Columns[j].ColumnName)
                    {
                        i = A.Columns.Count;
                        fl = 0; //a表中的列名已经存在，不用添加列.
                    }
                }
                if (fl == 1)
                {
                    DataColumn dlc = new DataColumn(B.Columns[j].ColumnName, B.Columns[j].DataType);
                    newDt.Columns.Add(dlc);

                    // Values are copied by matching trimmed key text, so rows that already existed
                    // in A also pick up B's value for the new column.
                    UpdateMatchingRows(newDt, AccID, new string[] { B.Columns[j].ColumnName }, B, AccID, new string[] { B.Columns[j].ColumnName }); //更新B列的值到A表中.
                }
            }


            return newDt;

        }

        /// <summary>
        /// For every row of A, scans every row of B and, when the trimmed key texts match, copies
        /// fromCol[k] into toCol[k] for each k. The two arrays are paired by index, so fromCol must
        /// be at least as long as toCol. When several B rows match, the last one's values remain.
        /// </summary>
        public void UpdateMatchingRows(DataTable A, string itm, string[] toCol, DataTable B, string itm1, string[] fromCol)
        {
            // The single try covers the whole double loop. The first failure, such as a missing
            // column or a type mismatch, silently ends the update and leaves the rows done so far
            // changed.
            try
            {
                for (int i = 0; i < A.Rows.Count; i++)
                {
                    for (int j = 0; j < B.Rows.Count; j++)
                    {
                        if (A.Rows[i][itm].ToString().Trim() == B.Rows[j][itm1].ToString().Trim())
                        {
                            for (int i1 = 0; i1 < toCol.Length; i1++)
                            {
                                A.Rows[i][toCol[i1]] = B.Rows[j][fromCol[i1]];
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Works like UpdateMatchingRows, but a row of A matches a row of B only when both key
        /// pairs agree after trimming: itm with itm1, and itm2 with itm3. Any exception silently
        /// stops the update part-way.
        /// </summary>
        public void UpdateRowsByTwoKeys(DataTable A, string itm, string itm2, string[] toCol, DataTable B, string itm1, string itm3, string[] fromCol)
        {
            try
            {
                for (int i = 0; i < A.Rows.Count; i++)
                {
                    for (int j = 0; j < B.Rows.Count; j++)
                    {
                        if (A.Rows[i][itm].ToString().Trim() == B.Rows[j][itm1].ToString().Trim() && A.Rows[i][itm2].ToString().Trim() == B.Rows[j][itm3].ToString().Trim())
                        {
                            for (int i1 = 0; i1 < toCol.Length; i1++)
                            {
                                A.Rows[i][toCol[i1]] = B.Rows[j][fromCol[i1]];
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Copies one value from the single row j of B into every row of A whose trimmed key
        /// matches. Unlike the other update helpers it has no try, so a bad column name or index j
        /// propagates to the caller.
        /// </summary>
        public void CopyCellFromRow(DataTable A, string itm, string toCol, DataTable B, string itm1, string fromCol, int j)
        {
            for (int i = 0; i < A.Rows.Count; i++)
            {
                if (A.Rows[i][itm].ToString().Trim() == B.Rows[j][itm1].ToString().Trim())
                {
                    A.Rows[i][toCol] = B.Rows[j][fromCol];
                }
            }
        }

        /// <summary>
        /// Makes a button draw only its text and image. The flat style with zero border and
        /// transparent back colours for normal, hover and pressed states removes the visual
        /// feedback. ForeColor is also transparent, so the button's text is painted in a
        /// transparent colour.
        /// </summary>
        public void MakeButtonFlat(Button button)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.ForeColor = Color.Transparent;
            button.BackColor = Color.Transparent;
            button.FlatAppearance.BorderSize = 0;

            button.FlatAppearance.MouseOverBackColor = Color.Transparent;
            button.FlatAppearance.MouseDownBackColor = Color.Transparent;
        }
        /// <summary>
        /// Flat button with transparent background and press colour. Hover colour is not set here,
        /// so it keeps the FlatAppearance default.
        /// </summary>
        public void MakeButtonFlatWithRedBorder(Button button)
        {
            button.FlatStyle = FlatStyle.Flat;
            button.BackColor = Color.Transparent;
            button.FlatAppearance.BorderSize = 0; //边框线大小
            button.FlatAppearance.BorderColor = Color.Red; //边框线颜色
            button.FlatAppearance.MouseDownBackColor = Color.Transparent; //鼠标点击下的背景颜色
        }

        /// <summary>
        /// 增加合计行
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="sign">标识</param>
        /// <param name="funstr">函数名称</param>
        /// <param name="express">表达式</param>
        public void AddComputedSummaryRow(DataTable dt, string sign, String funstr, string express)
        {
            // Builds one summary row for dt. Each qualifying column holds the result of
            // dt.Compute, and the sign column holds a label.
            DataRow dr = dt.NewRow();
            for (int i = 0; i < dt.Columns.Count; i++)
            {

                // A column qualifies when its CLR type name equals one of three looked-up names or
                // starts with a looked-up three-letter prefix. All other columns stay null in the
                // summary row.
                if (dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(-1589125145 << 4 ^ 343801574) || dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 756011799) || dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(-558377065 ^ -558377153) || dt.Columns[i].DataType.Name.ToString().Substring(0, 3) == ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007416526))
                {
                    // The aggregate expression is funstr wrapped around the trimmed column name
                    // with looked-up delimiters, and express serves as the row filter. The row is
                    // added only after all Compute calls, so the sums do not include it. Calling
                    // the method twice makes the second summary count the first one.
                    dr[dt.Columns[i].ColumnName.Trim()] = dt.Compute(funstr + ResourceStrings.StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588728610) + dt.Columns[i].ColumnName.ToString().Trim() + ResourceStrings.StringLookup.GetString(1898400519 ^ 1898400745), express);
                    // When funstr names a particular looked-up function, the result is rounded to
                    // three decimals, for example 2.33333 becomes 2.333. A non-numeric or DBNull
                    // result keeps its raw value because the failure is ignored.
                    if (funstr.ToUpper() == ResourceStrings.StringLookup.GetString(1453936581 << 6 ^ -1437380262)) { try { dr[dt.Columns[i].ColumnName.ToString().Trim()] = System.Math.Round(Convert.ToDecimal(dr[dt.Columns[i].ColumnName.ToString().Trim()]), 3); } catch { } }
                }
            }
            dr[sign] = ResourceStrings.StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588760708);
            dt.Rows.Add(dr);
        }
        /// <summary>
        /// Groups dt by the distinct values of key and aggregates the val columns with sumFun for
        /// each group. other is an extra filter condition added in front of the key condition. A
        /// non-zero str appends a looked-up suffix to each group's key text. DefDt 0 returns only
        /// the group rows. Any other value merges them into dt and returns a sorted copy.
        /// </summary>
        public DataTable GroupAggregateTable(DataTable dt, string key, string sumFun, string[] val, string other, int str, int DefDt)
        {
            DataTable resut, values;
            string filter;
            DataView dataView;
            DataTable data;

            // A missing key column gives an empty table with dt's schema, not an exception.
            if (!dt.Columns.Contains(key))
            {
                DataTable emp = dt.Clone();
                return emp;
            }
            resut = dt.Clone();
            // Distinct keys are read through dt.DefaultView, so a RowFilter already set on it
            // limits which groups appear. The Compute calls below use their own filter over all
            // rows of dt.
            values = dt.DefaultView.ToTable(true, new string[] { key });
            filter = "";

            for (int i = 0; i < values.Rows.Count; i++)
            {
                // Key values are spliced into the filter text as they are. A value containing the
                // filter's quote or operator characters changes the expression or makes Compute
                // throw EvaluateException.
                if (other != "") { filter = other + ResourceStrings.StringLookup.GetString(1557602951 ^ 1557627561) + key + ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905299528) + values.Rows[i][0].ToString() + ResourceStrings.StringLookup.GetString(781496420 ^ 781486988); }
                else { filter = key + ResourceStrings.StringLookup.GetString(781496420 ^ 781455448) + values.Rows[i][0].ToString() + ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397360149); }
                DataRow dr = resut.NewRow();
        
                for (int jj = 0; jj < val.Length; jj++)
                {
                    // Each name in val must be a column of dt. A group where every value is null
                    // yields DBNull for that cell.
                    dr[val[jj].ToString()] = dt.Compute(sumFun + ResourceStrings.StringLookup.GetString(1563438798 ^ 1563430220) + val[jj].ToString() + ResourceStrings.StringLookup.GetString(-1687297609 ^ -1687297703), filter);
                }
                // With str non-zero, group key "A" becomes "A" plus the looked-up suffix, so the
                // summary row's key no longer equals its detail rows' key.
                if (str == 0)
                    dr[key] = values.Rows[i][0].ToString(); 
                else
                    dr[key] = values.Rows[i][0].ToString().Trim() + ResourceStrings.StringLookup.GetString(1428984116 << 4 ^ 1388950276); //如果是合计行，修改为“合计”
                
                resut.Rows.Add(dr);
            }
            values.Clear();
            // Columns outside val stay null in the group rows.
            if (DefDt == 0) { return resut; };
            // The group rows are imported into the caller's own dt, so the input table grows. Keys
            // A, A, B give two group rows and dt holds five rows afterwards.
            foreach (DataRow item in resut.Rows) { dt.ImportRow(item); }
            dataView = dt.DefaultView;
            // The sort text is left on dt.DefaultView after return, and every later consumer of
            // that view sees it.
            dataView.Sort = key + ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329704133);
            data = new DataTable();
            data = dt.Clone();
            // The sorted view is copied row by row into a fresh clone. The caller gets an ordered
            // table while dt keeps its original row order.
            foreach (DataRow dr in dataView.ToTable().Rows)
            {
                data.ImportRow(dr);
            }
            return data;
        }

        /// <summary>
        /// Same grouping as GroupAggregateTable. The difference is that the columns to aggregate
        /// are picked by data type instead of passed in, and the extra condition other is appended
        /// after the key condition instead of placed before it.
        /// </summary>
        public DataTable GroupAggregateWithColumns(DataTable dt, string key, string sumFun, string other, int str, int DefDt)
        {
            DataTable emp, resut, values;
            string filter;
            DataView dataView;
            DataTable data;

            if (!dt.Columns.Contains(key))
            {
                DataTable resut2 = dt.Clone();
                return resut2;

            }


            emp = new DataTable();
            // emp is a one-column helper table listing the names of the columns to aggregate. It
            // is cleared before return.
            emp.Columns.AddRange(new DataColumn[] { new DataColumn(ResourceStrings.StringLookup.GetString(-657633544 ^ -657635316), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777225))) });
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                if (dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(1381588040 ^ 1381588190)
             ||
                    dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397374293) ||
                    dt.Columns[i].DataType.Name.ToString().Substring(0, 3) == ResourceStrings.StringLookup.GetString(~181498274 ^ -181498139)
                   ) { emp.Rows.Add(new object[] { dt.Columns[i].ColumnName.ToString().Trim() }); }
            }
            resut = dt.Clone();
            values = dt.DefaultView.ToTable(true, new string[] { key });
            filter = "";
            for (int i = 0; i < values.Rows.Count; i++)
            {
                // As in GroupAggregateTable, key values and other are inserted into the filter
                // text without escaping.
                filter = key + ResourceStrings.StringLookup.GetString(unchecked(-(1323542429)) ^ -1323501473) + values.Rows[i][0].ToString() + ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157568181);
                if (other != "") { filter = filter + ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905299542) + other; }
                DataRow dr = resut.NewRow();
                foreach (DataRow item in emp.Rows)
                {
                    // One aggregate per selected column, evaluated over all rows of dt that pass
                    // this group's filter.
                    dr[item[ResourceStrings.StringLookup.GetString(unchecked(-547915729 + -886972478) ^ -1434889979)].ToString()] = dt.Compute(sumFun + ResourceStrings.StringLookup.GetString(-1037144480 ^ -1037152798) + item[ResourceStrings.StringLookup.GetString(103043497 ^ 103044957)].ToString() + ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282175927), filter);
                    // Rounding to three decimals happens only for one looked-up function name.
                    // Here it is not inside a try, so a DBNull result from a group whose values
                    // are all null throws InvalidCastException from Convert.ToDecimal.
                    if (sumFun.ToUpper() == ResourceStrings.StringLookup.GetString(-2014577752 ^ -2014618702)) { dr[item[ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817819372)].ToString()] = System.Math.Round(Convert.ToDecimal(dr[item[ResourceStrings.StringLookup.GetString(1381588040 ^ 1381587644)].ToString()]), 3); }
                }
                // Non-zero str marks the key text with a looked-up suffix, so the group row's key
                // differs from its detail rows.
                if (str == 0)
                    dr[key] = values.Rows[i][0].ToString();
                else
                    dr[key] = values.Rows[i][0].ToString().Trim() + ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500792728); //如果是合计行，修改为“合计”
                resut.Rows.Add(dr);
            }

            values.Clear();
            emp.Clear();
            // With DefDt non-zero, the caller's dt gains the group rows and keeps the sort set on
            // its DefaultView, as in GroupAggregateTable.
            if (DefDt == 0) { return resut; };
            foreach (DataRow item in resut.Rows) { dt.ImportRow(item); }
            dataView = dt.DefaultView;
            dataView.Sort = key + ResourceStrings.StringLookup.GetString(-415644140 ^ -415668668);
            data = new DataTable();
            data = dt.Clone();
            foreach (DataRow dr in dataView.ToTable().Rows)
            {
                data.ImportRow(dr);
            }
            return data;
        }
        /// <summary>
        /// Returns one marker per column, aligned with column indexes. Numeric-type columns get one
        /// looked-up marker, the column named v gets another, and every other column gets "". The
        /// type test is checked first, so a numeric column named v receives the type marker.
        /// </summary>
        public string[] BuildColumnMarkers(DataTable dt,string v)
        {
            string[] k = new string[dt.Columns.Count];
            for (int i=0;i<dt.Columns.Count;i++)
            {
                if (dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(1888676943 ^ 1888677081) || dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(unchecked(-1357926158 + -778216377) ^ -2136142447) || dt.Columns[i].DataType.Name.ToString() == ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105336639) || dt.Columns[i].DataType.Name.ToString().Substring(0,3) == ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727086015))
                {
                    k[i] = ResourceStrings.StringLookup.GetString(unchecked(-(1717301458)) ^ -1717301262);
                }
                else
                {
                    if (dt.Columns[i].ColumnName.ToString().Trim().ToUpper() == v.ToUpper())
                    {
                        k[i] = ResourceStrings.StringLookup.GetString(1767058813 ^ 1767083297);
                    }
                    else
                    {
                        k[i] = "";
                    }
                }
            }
            return k;
        }
        /// <summary>
        /// 截取两个字符串之间的字符
        /// </summary>
        public string ExtractBetween(string text, string start, string end)
        {
            // Uses the first occurrence of each marker. For text "a[bc]d" with "[" and "]", d is
            // 1, dd is 4 and the length is 4-1-1, giving "bc". A missing marker makes IndexOf
            // return -1, and an end marker found before the start gives a negative length; both
            // make Substring throw ArgumentOutOfRangeException.
            int d = text.IndexOf(start);//开始位置
            int dd = text.IndexOf(end);//结束位置下标
            string ff = text.Substring(d + start.Length, dd - d - start.Length);//获取两个截取字符串之间的字符
            return ff;
        }

        /// <summary>
        /// 金额转换为汉字大写
        /// </summary>
        public string FormatAmountInWords(decimal num)
        {
            // Each digit word is picked by position in this looked-up string, using the digit's
            // value as the index.
            string digitWords = ResourceStrings.StringLookup.GetString(-1687297609 ^ -1687338543); //0-9所对应的汉字
            string unitWords = ResourceStrings.StringLookup.GetString(-251943439 ^ -251984497); //数字位所对应的权值
            string digit = "";
            string amountText = "";
            string result = "";
            string digitText = "";
            string unitText = "";
            int zeroCount = 0; //连续零的个数
            // The sign is dropped and the amount is rounded to two places with Math.Round's
            // default midpoint-to-even rule. 1234.567 becomes 1234.57, and 0.125 becomes 0.12.
            num = System.Math.Round(Math.Abs(num), 2); //保留两位小数

            // Multiplying by 100 turns the amount into a digit string of whole cents: 1234.57
            // becomes "123457". The last two characters are always the two fractional places.
            amountText = ((long)(num * 100)).ToString();
            int length = amountText.Length;
            // Fifteen cent digits cover up to 9,999,999,999,999.99. An amount of 10^13 or more
            // returns a looked-up message instead of words.
            if (length > 15)
            {
                return ResourceStrings.StringLookup.GetString(~650945206 ^ -650904087); //数值过大
            }
            // unitWords is cut from the left so its length equals the digit count. Character i of
            // unitWords then belongs to digit i of amountText. For "123457" (length 6),
            // Substring(9) keeps the last six unit characters.
            unitWords = unitWords.Substring(15 - length); //取与实际金额相应的位
            for (int i = 0; i < length; i++)
            {
                digit = amountText.Substring(i, 1);
                int index = System.Convert.ToInt32(digit);
                // The section places are counted from the right end of the cent string. length-3
                // is the ones place of the whole amount, and length-7, -11 and -15 lie four, eight
                // and twelve places higher. In "123457", i = 3 (the digit 4) is the only section
                // place.
                bool isSectionUnit = i == length - 3 || i == length - 7 || i == length - 11 || i == length - 15;

                // Ordinary places take one of three paths. One clears both texts and grows
                // zeroCount. One prefixes a looked-up separator to the digit word when zeroCount
                // shows a preceding run. The last emits digit word plus unit and resets the run.
                if (!isSectionUnit)
                {
                    if (digit == ResourceStrings.StringLookup.GetString(-1854818326 << 5 ^ 775355828))
                    {
                        digitText = "";
                        unitText = "";
                        zeroCount++;
                    }
                    else if (digit != ResourceStrings.StringLookup.GetString(~181498274 ^ -181498199) && zeroCount != 0)
                    {
                        digitText = ResourceStrings.StringLookup.GetString(-1589125145 << 4 ^ 343760600) + digitWords.Substring(index, 1);
                        unitText = unitWords.Substring(i, 1);
                        zeroCount = 0;
                    }
                    else
                    {
                        digitText = digitWords.Substring(index, 1);
                        unitText = unitWords.Substring(i, 1);
                        zeroCount = 0;
                    }
                }
                else
                {
                    //处于元、万、亿、万亿位
                    if (digit != ResourceStrings.StringLookup.GetString(-251943439 ^ -251943675) && zeroCount != 0)
                    {
                        digitText = ResourceStrings.StringLookup.GetString(-2014577752 ^ -2014618880) + digitWords.Substring(index, 1);
                        unitText = unitWords.Substring(i, 1);
                        zeroCount = 0;
                    }
                    else if (digit != ResourceStrings.StringLookup.GetString(unchecked(-(-894236914)) ^ 894236678) && zeroCount == 0)
                    {
                        digitText = digitWords.Substring(index, 1);
                        unitText = unitWords.Substring(i, 1);
                        zeroCount = 0;
                    }
                    else if (digit == ResourceStrings.StringLookup.GetString(unchecked(-(1631185164)) ^ -1631185408) && zeroCount >= 3)
                    {
                        digitText = "";
                        unitText = "";
                        zeroCount++;
                    }
                    else if (length >= 11)
                    {
                        digitText = "";
                        zeroCount++;
                    }
                    else
                    {
                        digitText = "";
                        unitText = unitWords.Substring(i, 1);
                        zeroCount++;
                    }
                }

                // At the ones place and the place eight higher, the unit character is read again
                // after the branch. Those two units appear even when the digit itself produced no
                // word.
                if ((i == length - 11) || (i == length - 3))
                {
                    //亿位和元位不管前面有没有零，都要读出对应的权值
                    unitText = unitWords.Substring(i, 1);
                }
                result += digitText + unitText;
                // After the last cent digit, a looked-up suffix is appended when that digit
                // matches a looked-up string.
                if ((i == length - 1) && digit == ResourceStrings.StringLookup.GetString(-558377065 ^ -558377117))
                {
                    //最后一位为0时加上“整”
                    result += ResourceStrings.StringLookup.GetString(1560120181 ^ 1560095707);
                }
            }
            // The zero test runs on the rounded value after the loop, so 0.004 also ends with this
            // looked-up text and the loop output is discarded.
            if (num == 0)
            {
                result = ResourceStrings.StringLookup.GetString(1957266983 ^ 1957242515);
            }
            return result;
        }

        /// <summary>
        /// Copies vSrcFile to vDestFile in blocks of ikb bytes. ikb must be positive. The
        /// destination is truncated first, then reopened for appending.
        /// </summary>
        public void CopyFileInChunks(string vSrcFile, string vDestFile, int ikb)
        {  //文件大时分割
            FileStream filesource;
            // Opening with FileMode.Create and closing at once empties or creates the target file.
            // The Append stream opened below then starts at offset 0.
            FileStream filedestn = new FileStream(vDestFile, FileMode.Create);
            filedestn.Close();
            filedestn.Dispose();
            filesource = new FileStream(vSrcFile, FileMode.Open, FileAccess.Read);
            filedestn = new FileStream(vDestFile, FileMode.Append, FileAccess.Write);
            int readLength;
            // Files no larger than ikb take the single-read path in the else branch.
            if (ikb < filesource.Length)
            {
                byte[] bytes = new byte[ikb];
                int ifslength = 0;
                // Full blocks are copied while at least ikb bytes remain, and the tail is copied
                // after the loop. For a 10-byte file with ikb 4, the loop copies bytes 0-3 and
                // 4-7, stops when ifslength reaches 8 because 8 > 10-4, and restRead is 2.
                while (ifslength <= (int)filesource.Length - ikb)
                {
                    readLength = filesource.Read(bytes, 0, ikb);
                    filesource.Flush();

                    filedestn.Write(bytes, 0, ikb);
                    filedestn.Flush();
                    // The destination position follows the source position, so each block lands at
                    // the same offset it was read from.
                    filedestn.Position = filesource.Position;
                    ifslength += readLength;
                }

                // restRead is the remaining byte count; it is zero when the length is an exact
                // multiple of ikb.
                int restRead = (int)filesource.Length - ifslength;
                readLength = filesource.Read(bytes, 0, restRead);

                filesource.Flush();

                filedestn.Write(bytes, 0, restRead);
                filedestn.Flush();
            }
            else //文件小时，一次性全部分割
            {

                // The whole source is read into one buffer. Its length is cast to int, so this
                // path is limited to files that fit in a single array.
                byte[] resetFile = new byte[filesource.Length];
                filesource.Read(resetFile, 0, (int)filesource.Length);
                filesource.Flush();
                filedestn.Write(resetFile, 0, (int)filesource.Length);
                filedestn.Flush();
            }

            filesource.Close();
            filedestn.Close();
        }

        /// <summary>
        /// DES加密字符串
        /// </summary>
        /// <param name="encryptString">待加密的字符串</param>
        /// <param name="encryptKey">加密密钥,要求为8位</param>
        /// <returns>加密成功返回加密后的字符串，失败返回源串</returns>
        public string EncryptText(string encryptString, string encryptKey)
        {
            try
            {
                // Only the first eight characters of encryptKey become the key. DES needs exactly
                // 8 key bytes, so a shorter key, or one whose first eight characters are not all
                // single-byte in UTF-8, throws and is caught below.
                byte[] rgbKey = Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] rgbIV = DesKey;
                byte[] inputByteArray = Encoding.UTF8.GetBytes(encryptString);
                // DESCryptoServiceProvider defaults to CBC mode with PKCS7 padding. Output length
                // is the UTF-8 length rounded up to the next multiple of 8, so 5 input bytes give
                // 8 bytes and 8 input bytes give 16.
                DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                // The cipher bytes are returned as Base64 text, which DecryptText expects as its
                // input.
                return Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                return encryptString;
            }
        }

        /// <summary>
        /// DES解密字符串
        /// </summary>
        /// <param name="decryptString">待解密的字符串</param>
        /// <param name="decryptKey">解密密钥,要求为8位,和加密密钥相同</param>
        /// <returns>解密成功返回解密后的字符串，失败返源串</returns>
        public string DecryptText(string decryptString, string decryptKey)
        {
            try
            {
                // The whole decryptKey is used without truncation. It must encode to exactly 8
                // UTF-8 bytes or DES rejects it and the input comes back unchanged.
                byte[] rgbKey = Encoding.UTF8.GetBytes(decryptKey);
                byte[] rgbIV = DesKey;
                // Input that is not valid Base64 throws FormatException, which is caught below.
                byte[] inputByteArray = Convert.FromBase64String(decryptString);
                DESCryptoServiceProvider DCSP = new DESCryptoServiceProvider();
                MemoryStream mStream = new MemoryStream();
                CryptoStream cStream = new CryptoStream(mStream, DCSP.CreateDecryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
                cStream.Write(inputByteArray, 0, inputByteArray.Length);
                cStream.FlushFinalBlock();
                return Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                return decryptString;
            }
        }

        /// 生成随机数字字符串 
        public string GenerateRandomNumberString(int length)
        {
          // The lower bound is a looked-up string with another looked-up string appended length-1
          // times. The upper bound extends it once more. Both must parse as Int32, or
          // Convert.ToInt32 throws FormatException or OverflowException to the caller.
          string s=ResourceStrings.StringLookup.GetString(1228700439 ^ 1228692391);
          for(int i=1;i<length;i++){s=s+ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007416450);}
          int low = System.Convert.ToInt32(s);
          int high = System.Convert.ToInt32(s + ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060504866));
          byte[] buffer = new byte[4];
          using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider()) { rng.GetBytes(buffer); }
          // A 32-bit random value from the cryptographic generator is reduced modulo the range
          // width and added to low, so the result lies in [low, high). When high is not above low,
          // low itself is returned.
          int number = high > low ? low + (int)(BitConverter.ToUInt32(buffer, 0) % (uint)(high - low)) : low;
          return number.ToString();
        }


        /// <summary>
        /// Sends content as the body of a request to url. The body is encoded with the Encoding
        /// name and the reply is decoded with the ReEndoing name. Returns the trimmed reply, or
        /// null after a message box when the response step fails.
        /// </summary>
        public string PostRequest(string url, string content,string Encoding,string ReEndoing)
        {
            System.Net.WebRequest req = System.Net.WebRequest.Create(url);
            req.ContentType = ResourceStrings.StringLookup.GetString(-116705510 >> 3 ^ -14563747);
            req.Method = ResourceStrings.StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447764416);

            // GetEncoding throws ArgumentException for an unknown name. This line sits outside
            // both try blocks, so that exception reaches the caller.
            byte[] postData = System.Text.Encoding.GetEncoding(Encoding).GetBytes(content);
            System.IO.Stream reqStream = null;
            try
            {

                // ContentLength is set to the encoded byte count, not the character count.
                // Multi-byte encodings make them differ.
                req.ContentLength = postData.Length;
                reqStream = req.GetRequestStream();         
                reqStream.Write(postData, 0, postData.Length);
            }

            catch (System.Net.WebException e)
            {
                // Only WebException is handled while sending. After the message box, execution
                // still goes on to GetResponse below, and any other exception type propagates.
                System.Windows.Forms.MessageBox.Show(e.Message, ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727110167), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                if (reqStream != null) { reqStream.Close(); }
            }
            try
            {
                // GetResponse throws WebException for non-success HTTP statuses and for network
                // failures. Both end in the catch below with a message and a null result.
                System.Net.WebResponse rsp = req.GetResponse();
                if (null == rsp)
                {
                    return null;
                }


                // The reply is decoded with the ReEndoing encoding and read to the end in one
                // string.
                System.IO.StreamReader sr = new System.IO.StreamReader(rsp.GetResponseStream(), System.Text.Encoding.GetEncoding(ReEndoing));

                return sr.ReadToEnd().Trim();
            }

            catch (System.Net.WebException e2)
            {
                System.Windows.Forms.MessageBox.Show(e2.Message, ResourceStrings.StringLookup.GetString(-850085727 ^ -850126365), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                return null;

            }
        }
        /// <summary>
        /// Posts a login body built from name, password, rn and code to loginUrl. Returns 1 when
        /// the reply contains Ndata and 0 when it does not or no reply came back. urlStr is not
        /// read by this method.
        /// </summary>
        public int ContainsTextFromUrl(string loginUrl, string name, string password, string rn, string code, string urlStr, string Ndata)
        {
            // The values are inserted between looked-up fragments exactly as given, with no URL
            // escaping.
            string loginData = ResourceStrings.StringLookup.GetString(unchecked(139422547 + 1951919930) ^ 2091383803) + name + ResourceStrings.StringLookup.GetString(-1687297609 ^ -1687338949) + password + ResourceStrings.StringLookup.GetString(-(-327853146) ^ 327812606) + rn + ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282134757) + code + ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161655049);

            // Both the URL and the body pass through ConvertTextEncodingReverse before posting, so
            // characters missing from either code page come out as fallback characters.
            string content17 = PostRequest(ConvertTextEncodingReverse(loginUrl), ConvertTextEncodingReverse(loginData), ResourceStrings.StringLookup.GetString(unchecked(-(1631185164)) ^ -1631144730), ResourceStrings.StringLookup.GetString(1557602951 ^ 1557627035));
            // An empty Ndata gives IndexOf 0, so any non-null reply counts as success.
            if (content17 == null || content17.IndexOf(Ndata) < 0) { return 0; }
            return 1;
        }

        /// <summary>
        /// Posts the phone number, text and url1 together with the login fields to a looked-up
        /// endpoint. A message box appears when the reply is missing or lacks a looked-up marker;
        /// nothing is returned to the caller.
        /// </summary>
        public void SendPushNotification(string url1, string Tel, string str, string name, string password, string rn)
        {
            //调用通知接口发送验证码
            string pushUrl = ResourceStrings.StringLookup.GetString(1225226297 ^ 1225251347);
            string sq4PushData = ResourceStrings.StringLookup.GetString(1718612772 ^ 1718571350) + name + ResourceStrings.StringLookup.GetString(unchecked(-159671270 - 1025345620) ^ -1184976550) + password + ResourceStrings.StringLookup.GetString(-286603341 ^ -286628289) + rn + ResourceStrings.StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883938008) + Tel + ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397399375) + str + ResourceStrings.StringLookup.GetString(1698760291 ^ 1698800859) + url1 + ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866658423);
            // The endpoint goes through ConvertTextEncodingReverse, while the body goes through
            // ConvertTextEncoding.
            string content18= PostRequest(ConvertTextEncodingReverse(pushUrl), ConvertTextEncoding(sq4PushData), ResourceStrings.StringLookup.GetString(1144559951 ^ 1144535901), ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500793280));
            if (content18 == null || content18.IndexOf(ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006761448)) < 0)
            {
                MessageBox.Show(ResourceStrings.StringLookup.GetString(-1491417251 >> 2 ^ -372894929), ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817818360));
            }
        }

        /// <summary>
        /// Sends one plain-text UTF-8 mail through the SMTP server sHost on the client's default
        /// port, with an optional single attachment. Every exception is shown in a message box and
        /// none is rethrown, so the caller cannot tell whether the mail left.
        /// </summary>
        public void SendMailWithAttachment(string to, string Subject, string Body, string attac, string displayName, string sHost, string from, string password)
        {
            try
            {
                //subject 邮件标题  body 邮件正文  attac 附件
                System.Net.Mail.SmtpClient sClient = new System.Net.Mail.SmtpClient(sHost);//发送邮件的smtp服务器

                string FromEmail = from;
                // The recipient address also serves as its own display name.
                System.Net.Mail.MailAddress Sender = new System.Net.Mail.MailAddress(FromEmail, displayName, System.Text.Encoding.UTF8);
                System.Net.Mail.MailAddress Receiver = new System.Net.Mail.MailAddress(to, to, System.Text.Encoding.UTF8);
                System.Net.Mail.MailMessage Emessage = new System.Net.Mail.MailMessage(Sender, Receiver);
                //处理附件
                if (attac != "")
                {
                    // A missing attachment path only triggers a message. The mail is still sent
                    // without the attachment.
                    if (File.Exists(attac))
                    {
                        System.Net.Mail.Attachment Sendfile = new System.Net.Mail.Attachment(attac);
                        System.Net.Mime.ContentDisposition cd = Sendfile.ContentDisposition;
                        cd.CreationDate = File.GetCreationTime(attac);
                        cd.ModificationDate = File.GetLastWriteTime(attac);
                        cd.ReadDate = File.GetLastAccessTime(attac);
                        Emessage.Attachments.Add(Sendfile);
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642155659) + attac + ResourceStrings.StringLookup.GetString(unchecked(-(1323542429)) ^ -1323500695));
                    }
                }

                Emessage.Subject = Subject;
                Emessage.SubjectEncoding = System.Text.Encoding.UTF8;
                Emessage.Body = Body;
                Emessage.BodyEncoding = System.Text.Encoding.UTF8;

                sClient.DeliveryMethod = System.Net.Mail.SmtpDeliveryMethod.Network;

                Emessage.BodyEncoding = System.Text.Encoding.UTF8;
                Emessage.IsBodyHtml = false; //如果属性值为false，则表示邮件正文是以纯文本格式发送。
                // The connection is made without SSL and with explicit credentials, not those of
                // the logged-on Windows user.
                sClient.EnableSsl = false;
                sClient.UseDefaultCredentials = false;

                // The login name is the part of from before a looked-up separator. If the
                // separator is absent, IndexOf returns -1 and Substring throws, which lands in the
                // catch below.
                String account = from.Substring(0, from.IndexOf(ResourceStrings.StringLookup.GetString(~181498274 ^ -181523125)));
                System.Net.NetworkCredential cred = new System.Net.NetworkCredential(account, password);
                sClient.Credentials = cred;

                sClient.Send(Emessage);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }

        /// <summary>
        /// Encodes the string with the source encoding, converts the bytes to the destination
        /// encoding and decodes them again. The result equals the input except that characters
        /// missing from either encoding become that encoding's fallback characters.
        /// </summary>
        public string ConvertTextEncoding(string srcString)
        {  //UTF-8转GB2312
            Encoding srcEncoding = Encoding.GetEncoding(ResourceStrings.StringLookup.GetString(-765056961 ^ -765031645));
            Encoding dstEncoding;
            dstEncoding = Encoding.GetEncoding(ResourceStrings.StringLookup.GetString(~-591761676 ^ 591737623));
            byte[] srcBytes = srcEncoding.GetBytes(srcString);
            srcBytes = Encoding.Convert(srcEncoding, dstEncoding, srcBytes);
            return dstEncoding.GetString(srcBytes);
        }

        /// <summary>
        /// Same round trip as ConvertTextEncoding with the two looked-up encodings in the other
        /// order.
        /// </summary>
        public string ConvertTextEncodingReverse(string srcString)
        {  //GB2312转UTF-8
            Encoding srcEncoding = Encoding.GetEncoding(ResourceStrings.StringLookup.GetString(-807359981 ^ -807401457));
            Encoding dstEncoding = Encoding.GetEncoding(ResourceStrings.StringLookup.GetString(-461661875 ^ -461686191));
            byte[] srcBytes = srcEncoding.GetBytes(srcString);
            srcBytes = Encoding.Convert(srcEncoding, dstEncoding, srcBytes);
            return dstEncoding.GetString(srcBytes);
        }
        /// <summary>
        /// Accepts a non-empty string whose characters all have ASCII codes 45 to 57. That range
        /// covers '-', '.', '/' and the digits. "12.5" and "-3" pass, while "1e5" and " 7" fail.
        /// </summary>
        public bool IsNumericDigitsOnly(string str)
        {
            //如果为空则返回错误信息
            if (str == "")
                return false;
            //校验不通过返回错误信息
            for (int i = 0; i < str.Length; i++)
            {
                // Non-ASCII characters encode to '?' (63) in GetAsciiCode and are rejected. A null
                // str passes the empty check and then throws NullReferenceException on str.Length.
                if ((this.GetAsciiCode(str.Substring(i, 1)) < 45 || this.GetAsciiCode(str.Substring(i, 1)) > 57) && this.GetAsciiCode(str.Substring(i, 1)) != 47)
                    return false;
            }
            return true;
        }
        /// <summary>
        /// 功能 判断小数　通过返回true
        /// </summary>
        public bool IsDouble(string str)
        {
            try
            {
                // Parsing uses the current culture, so "1,5" may succeed or fail depending on the
                // machine. Null, empty and overflowing input make Parse throw, which ends as
                // false.
                Double.Parse(str);
            }
            catch
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the ASCII code of a one-character string. Characters outside ASCII encode to 63
        /// ('?'). Any other length throws an Exception with a looked-up message.
        /// </summary>
        public Int32 GetAsciiCode(string str)
        {
            if (str.Length == 1)
            {
                System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
                int tempint = ascii.GetBytes(str)[0];
                return tempint;
            }
            else
            {
                throw new System.Exception(ResourceStrings.StringLookup.GetString(unchecked(537208697 + 1051527463) ^ 1588761484));
            }
        }
        /// <summary>
        /// Splits Oin with the regular expression rule, ignoring case, into a one-column table with
        /// one row per piece. "a,b,,c" split on "," gives a, b, "" and c. Text captured by groups
        /// in rule is also returned as rows, as Regex.Split does.
        /// </summary>
        public DataTable SplitToTable(string Oin, string rule)
        {
            DataTable dt = new DataTable();
            dt.Columns.AddRange(new DataColumn[] { new DataColumn(ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161627961), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777225))) });
            string[] substrings = System.Text.RegularExpressions.Regex.Split(Oin, rule, RegexOptions.IgnoreCase);
            foreach (string i in substrings) { dt.Rows.Add(new object[] { i.ToString() }); }
            return dt;
        }

        public void RemoveMatchingRows(DataTable dt, string a, DataTable OldD, string b)
        {
            // The outer loop runs backwards so RemoveAt does not shift rows that are still to be
            // checked.
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < OldD.Rows.Count; j++)
                {
                    if (dt.Rows[i][a].ToString().Trim() == OldD.Rows[j][b].ToString().Trim())
                    {
                        dt.Rows.RemoveAt(i);
                        // After a removal, dt.Rows[i] no longer refers to the same row, so the
                        // inner scan stops at the first match.
                        break;
                    }
                }
            }
            // AcceptChanges also commits any other pending edits in dt, not only these removals.
            dt.AcceptChanges();
        }

        /// <summary>
        /// Returns the distinct values of column a among dt rows whose a value also appears in
        /// OldD's column b. Both columns are read with Field&lt;string&gt;, so non-string columns
        /// throw InvalidCastException. Values are compared exactly, without the trimming used
        /// elsewhere in this class.
        /// </summary>
        public DataTable SelectDistinctByTable(DataTable dt, string a, DataTable OldD, string b)
        {
            var lst = from r in dt.AsEnumerable()
                      where OldD.AsEnumerable().Select(rr => rr.Field<string>(b)).Contains(r.Field<string>(a))?true:false
                      select r;

            // When nothing matches, a clone of dt still yields a one-column table named a, so
            // callers get the same shape on empty results. The query is enumerated twice, once by
            // Count and once by CopyToDataTable.
            return lst.Count() == 0 ?dt.Clone().DefaultView.ToTable(true, new string[] { a }):lst.CopyToDataTable ().DefaultView.ToTable(true, new string[] { a });
        }

        /// <summary>
        /// Same filter as SelectDistinctByTable, but returns whole matching rows. An empty result
        /// is a schema-only clone, because CopyToDataTable throws on an empty sequence.
        /// </summary>
        public DataTable SelectRowsInTable(DataTable dt, string a, DataTable OldD, string b)
        {
            var lst = from r in dt.AsEnumerable()
                      where OldD.AsEnumerable().Select(rr => rr.Field<string>(b)).Contains(r.Field<string>(a)) ? true : false
                      select r;

            return lst.Count() == 0 ? dt.Clone() : lst.CopyToDataTable();
        }

        /// <summary>
        /// Same query and result as SelectDistinctByTable.
        /// </summary>
        public DataTable SelectDistinctByRowValues(DataTable dt, string a, DataTable OldD, string b)
        {
            var lst = from r in dt.AsEnumerable()
                      where OldD.AsEnumerable().Select(rr => rr.Field<string>(b)).Contains(r.Field<string>(a)) ? true : false
                      select r;

            return lst.Count() == 0 ? dt.Clone().DefaultView.ToTable(true, new string[] { a }) : lst.CopyToDataTable().DefaultView.ToTable(true, new string[] { a });
        }

        /// <summary>
        /// Works on a copy so dt is left untouched. Because newDt is an exact copy, index i points
        /// to the same row in both tables.
        /// </summary>
        public DataTable DeleteRowsMatchingSelect(DataTable dt, string a, DataTable OldD, string b)
        {
            DataTable newDt = dt.Copy();
            for (int i = dt.Rows.Count - 1; i >= 0; i--)
            {
                // The trimmed value from dt is placed between looked-up filter fragments for
                // OldD.Select. A quote character in the value breaks the expression and makes
                // Select throw.
                if (OldD.Select(b + ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329704105) + dt.Rows[i][a].ToString().Trim() + ResourceStrings.StringLookup.GetString(unchecked(1892787074 + -815267202) ^ 1077517800)).Length > 0) { newDt.Rows[i].Delete(); }
            }
            // Delete only marks rows; AcceptChanges then removes them from newDt before it is
            // returned.
            newDt.AcceptChanges(); return newDt;
        }

        ////打开窗体子窗体的Parent属性必须为MinForm
        /// <summary>
        /// 打开选项窗口
        /// </summary>
        public void OpenFormAsMdiChild(Form childForm, string Name, int IsMax, Form MinForm)
        {
            // The search is by window title only: childForm.Text is passed to FindWindow with a
            // null class name. The Name parameter is not read.
            IntPtr FindForm = FindWindow(null, childForm.Text);
            if (FindForm.Equals(IntPtr.Zero))
            {
                childForm.MdiParent = MinForm;
                // IsMax 1 docks the child to fill the parent and caps its size at the parent's
                // current size instead of maximising it.
                if ((IsMax == 1))
                {
                    childForm.WindowState = FormWindowState.Normal;
                    childForm.Dock = DockStyle.Fill;
                    childForm.MaximumSize = MinForm.Size;
                }
                childForm.Show();
            }
            else
            {
                // When a window with that title exists, the passed childForm instance is activated
                // and focused; the handle found is only tested against zero.
                childForm.Activate();
                childForm.Focus();
            }
        }
        /// <summary>
        /// 打开窗体子窗口
        /// </summary>
        public void OpenOrFocusMdiChild(Form childForm, string name, string tag, int IsMax, Form MinForm)
        {
            // An existing child counts as the same window only when both its Name and its Tag text
            // match. A child with a matching Name but a null Tag throws NullReferenceException
            // here.
            foreach (Form isEncyginMenu in MinForm.MdiChildren)
            {
                if (isEncyginMenu.Name == name)
                {
                    // On a match the existing child is focused and the passed childForm is not
                    // shown.
                    if (isEncyginMenu.Tag.ToString() == tag)
                    {
                        isEncyginMenu.Focus();
                        return;
                    }
                }
            }
            // Tag is set before Show, so a later call with the same name and tag finds this form.
            childForm.MdiParent = MinForm;
            childForm.Tag = tag;
            if ((IsMax == 1))
            {
                childForm.WindowState = FormWindowState.Normal;
                childForm.Dock = DockStyle.Fill;
                childForm.MaximumSize = MinForm.Size;
            }
            childForm.Show();
        }

      /// <summary>
      /// 表中的空值转换
      /// </summary>
        public void FillNullsWithDefaults(DataTable DT)
        {
            // Visits every cell column by column and replaces DBNull by a default chosen from the
            // column's CLR type name. The else branch writes 0, which throws ArgumentException for
            // a column type that cannot take an integer.
            foreach (DataColumn dc in DT.Columns)
            {
                foreach (DataRow dr in DT.Rows)
                {
                    if (dr[dc.ColumnName] == System.DBNull.Value)
                    {
                        string typeName = dc.DataType.Name;
                        // Each null date cell gets DateTime.Now at the moment it is reached, so
                        // cells filled in one call can differ by a few milliseconds.
                        if (typeName == ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52699455)) { dr[dc.ColumnName] = ""; }
                        else if (typeName == ResourceStrings.StringLookup.GetString(1996421492 ^ 1996380698)) { dr[dc.ColumnName] = System.DateTime.Now; }
                        else if (typeName == ResourceStrings.StringLookup.GetString(-850085727 ^ -850126045)) { dr[dc.ColumnName] = false; }
                        else { dr[dc.ColumnName] = 0; }
                    }
                }
            }
        }

        /// <summary>
        /// Turns null into "" and returns any other string unchanged.
        /// </summary>
        public string NullToEmpty(string str)
        {
            if (str == null) return ""; return str;
        }
        /// <summary>
        /// Matches the input against a looked-up pattern. Regex.IsMatch throws
        /// ArgumentNullException for null input.
        /// </summary>
        public bool IsMatchPatternOne(string str_Email)
        {
            return Regex.IsMatch(str_Email, ResourceStrings.StringLookup.GetString(-807359981 ^ -807401081));
        }

        /// <summary>
        /// Matches the input against a looked-up pattern. Regex.IsMatch throws
        /// ArgumentNullException for null input.
        /// </summary>
        public bool IsMatchPatternTwo(string IP_Address)
        {
            return Regex.IsMatch(IP_Address, ResourceStrings.StringLookup.GetString(unchecked(-970840571 + 265416676) ^ -705382889));
        }

        /// <summary>
        /// Matches the input against a looked-up pattern. Regex.IsMatch throws
        /// ArgumentNullException for null input.
        /// </summary>
        public bool IsMatchPatternThree(string HzStr)
        {
            return Regex.IsMatch(HzStr, ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006759758));
        }

        /// <summary>
        /// Runs the program whose path is the default value of a looked-up HKLM key. Arguments
        /// combine cmdarg and path between looked-up fragments, and the process runs hidden in
        /// working directory filepath. The call blocks until that process exits, and every
        /// exception is rethrown to the caller.
        /// </summary>
        public void RunRegisteredProgram(string path, string filepath, string cmdarg)
        {
            try
            {
                // OpenSubKey returns null when the key is absent, and GetValue on it then throws
                // NullReferenceException. The same happens when the default value is missing and
                // objCmd is null.
                RegistryKey rkCmd = Registry.LocalMachine.OpenSubKey(ResourceStrings.StringLookup.GetString(-850085727 ^ -850125383)); //这里打开key
                object objCmd = rkCmd.GetValue("");
                string WinRARPath = objCmd.ToString();
                rkCmd.Close();
                // The output directory is created before launch, so the external program can write
                // into it.
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);
                // path is inserted as given. A path containing spaces depends on the looked-up
                // fragments to keep it as one argument.
                string Argum = ResourceStrings.StringLookup.GetString(1820043763 ^ -2121545372 ^ -302988017) + cmdarg + ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500814040) + path + ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 756012727);

                ProcessStartInfo pi = new ProcessStartInfo();
                pi.FileName = WinRARPath;
                pi.Arguments = Argum;
                pi.WindowStyle = ProcessWindowStyle.Hidden;
                pi.WorkingDirectory = filepath;
                Process process = new Process();
                process.StartInfo = pi;
                process.Start();
                // WaitForExit blocks the calling thread, usually the UI thread, until the external
                // program ends.
                process.WaitForExit();
                process.Close();
            }
            catch (System.Exception e)
            {
                // throw e rethrows the same exception object to the caller, with its stack trace
                // restarting here.
                throw e;

            }
        }

        /// <summary>
        /// Like RunRegisteredProgram, but the arguments are built from ToFile and path, and the
        /// possibly rewritten path is returned.
        /// </summary>
        public string RunRegisteredProgramWithArgs(string path, string filepath, string ToFile)
        {
            //path：c:minpo 
            //ToFile：mingxi.rar 
            //filepath：md工作目录（*exe,*.dll位置）
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            // The directory is created before path may be wrapped below, so CreateDirectory always
            // receives the bare path.
            if (path.IndexOf(ResourceStrings.StringLookup.GetString(~1485116132 ^ -1485119457)) > 0)
            {
                path = ResourceStrings.StringLookup.GetString(-660824440 ^ -660826676) + path + ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105375859);
                ToFile = ResourceStrings.StringLookup.GetString(~-1231043404 ^ 1231040527) + ToFile + ResourceStrings.StringLookup.GetString(582600105 ^ 582602477);
            }
            try
            {		
                // This key read fails the same way as in RunRegisteredProgram when the key or its
                // default value is missing.
                RegistryKey rkCmd = Registry.LocalMachine.OpenSubKey(ResourceStrings.StringLookup.GetString(1511974463 >> 1 ^ 756012551)); //这里打开key
                object objCmd = rkCmd.GetValue("");
                string WinRARPath = objCmd.ToString();
                rkCmd.Close();
                string Argum=ResourceStrings.StringLookup.GetString(-659009556 ^ -658970018) + ToFile + ResourceStrings.StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659803430) + path + ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006759612);
                ProcessStartInfo pi = new ProcessStartInfo();
                pi.FileName = WinRARPath;
                pi.Arguments = Argum;
                pi.WindowStyle = ProcessWindowStyle.Hidden;
                pi.WorkingDirectory = filepath;
                Process process = new Process();
                process.StartInfo = pi;
                process.Start();
                process.WaitForExit();  
                process.Close();
            }
            catch (System.Exception e)
            {
                throw e;
            }
            return path;
        }

        ///<summary>
        ///运行程序目录下的外部程序
        ///</summary>
        public void RunStartupProgram(string FromFile, string FilePath,string Filename)
        {
            // Launches a program under the application folder, with arguments formatted from a
            // looked-up template where {0} is Filename and {1} is FromFile. It runs hidden in
            // FilePath and waits for exit.
            ProcessStartInfo pi=new ProcessStartInfo();
            Process process = new Process();
            string filepath = Application.StartupPath+ResourceStrings.StringLookup.GetString(-1208871852 >> 6 ^ -18911845);
            try
            {
                //设置要启动的应用程序
                string Argum = string.Format(ResourceStrings.StringLookup.GetString(unchecked(-1357926158 + -778216377) ^ -2136102691), Filename, FromFile);
                // The executable path is the startup path plus a looked-up suffix, so a missing
                // program fails at Start and lands in the catch.
                pi.FileName = filepath;
                pi.Arguments = Argum;
                pi.WindowStyle = ProcessWindowStyle.Hidden;
                pi.WorkingDirectory = FilePath;

                process.StartInfo = pi;
                process.Start();

                process.WaitForExit();
            }
            catch (Exception e)
            {
                // Errors are only shown to the user; the caller gets no signal.
                MessageBox.Show(ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642191837) + e.Message);
            }
            finally {process.Dispose(); process.Close();}
        }

        /// <summary>   
        /// 读取本机注册表中的字符串值   
        /// </summary>   
        public bool TryGetLocalMachineRegistryString(string name, out string value)
        {
            // Reads the default value of an HKLM subkey built from name between looked-up
            // fragments. Only a string-kind value yields true. An empty string value returns
            // false, the same as a missing one.
            string local_value = string.Empty;
            string sub_key = ResourceStrings.StringLookup.GetString(-657633544 ^ -657594136) + name.ToString() + ResourceStrings.StringLookup.GetString(unchecked(2070619872 + 1216930986) ^ -1007417182);
            string key_name = "";
            object key_value = null;
            RegistryValueKind reg_value_kind;
            RegistryKey register_key = null;
            RegistryKey sub_register_key = null;

            try
            {
                register_key = Registry.LocalMachine;
                // The key is opened read-only. A missing subkey returns null, and the next line's
                // GetValue throws NullReferenceException, which ends in the general catch below.
                sub_register_key = register_key.OpenSubKey(sub_key, false);
                key_value = sub_register_key.GetValue(key_name);
                reg_value_kind = sub_register_key.GetValueKind(key_name);
                // GetValueKind decides the result. A numeric or binary default value leaves
                // local_value empty and the method returns false.
                if (reg_value_kind == RegistryValueKind.String)
                {
                    local_value = key_value.ToString();
                }
            }
            catch (System.Security.SecurityException sece)
            {
                // A permission failure is rethrown with a looked-up message and the original as
                // inner exception. Other failures show a message and return false.
                throw new System.Security.SecurityException(ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931324478), sece);
            }
            catch
            {
                MessageBox.Show(ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161656341));
            }
            finally
            {
                if (register_key != null)
                {
                    register_key.Close();
                    register_key = null;
                }
                if (sub_register_key != null)
                {
                    sub_register_key.Close();
                    sub_register_key = null;
                }
            }

            // value is null whenever false is returned, as an out parameter must be assigned on
            // every path.
            if (local_value != string.Empty)
            {
                value = local_value;
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }

        /// <summary>
        /// Sets DefaultValue by CLR type name for every column except the first, since the loop
        /// starts at 1. dts is passed by ref but not reassigned.
        /// </summary>
        public void SetColumnDefaultValues(ref DataTable dts)
        {
            for (int icol = 1; icol < dts.Columns.Count; icol++)
            {
                string ty1 = dts.Columns[icol].DataType.Name.ToString();
                // DateTime.Now is read once per column while this method runs, so every new row
                // later gets that fixed moment, not its own creation time.
                if (ty1 == ResourceStrings.StringLookup.GetString(-1964128796 ^ -1964153158)) { dts.Columns[icol].DefaultValue = ""; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(-1091400286 << 6 ^ -1130116114)) { dts.Columns[icol].DefaultValue = System.DateTime.Now; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(unchecked(-727666884 - -1387466982) ^ 659800244)) { dts.Columns[icol].DefaultValue = 0; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(unchecked(1892787074 + -815267202) ^ 1077520040)) { dts.Columns[icol].DefaultValue = 0; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(1975706706 ^ 1975706858)) { dts.Columns[icol].DefaultValue = 0; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725554138)) { dts.Columns[icol].DefaultValue = 0; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727109641)) { dts.Columns[icol].DefaultValue = 0; }
                else if (ty1 == ResourceStrings.StringLookup.GetString(unchecked(-(1631185164)) ^ -1631144586)) { dts.Columns[icol].DefaultValue = false; }
            }
        }

        /// <summary>
        /// Removes the selected rows, skipping the placeholder new row. Nothing happens when no row
        /// is selected.
        /// </summary>
        public void DeleteSelectedRows(DataGridView grid)
        {
            if (grid.SelectedRows.Count == 0) { return; }
            else
            {
                foreach (DataGridViewRow dr in grid.SelectedRows)
                {
                    // The new-row placeholder cannot be removed and has no data behind it.
                    if (dr.IsNewRow) { continue; }
                    // A bound row is removed from its DataTable with Rows.Remove. That detaches
                    // the DataRow outright instead of marking it Deleted, so a later adapter
                    // update will not see a deletion. Unbound rows are removed from the grid only.
                    if (dr.DataBoundItem is DataRowView drv) { drv.Row.Table.Rows.Remove(drv.Row); } else grid.Rows.Remove(dr); // Mono removes only the grid row of a bound row
                }
            }
        }

        /// <summary>
        /// 返回满足条件的数据集
        /// </summary>
        /// <param name="csID">数据集</param>
        /// <param name="strWhereFilter">筛选条件</param>
        /// <param name="strOrderFilter">排序条件</param>
        public DataTable SelectRowsToTable(DataTable csID, string strWhereFilter, string strOrderFilter)
        {
            DataRow[] rr;
            // An empty where text selects every row. The sort text is used only when non-empty,
            // for example "Name DESC".
            if (strOrderFilter == "") { rr = csID.Select(strWhereFilter); }
            else { rr = csID.Select(strWhereFilter, strOrderFilter); }
            DataTable nTable = csID.Clone();
            foreach (DataRow dtr in rr)
            {
                // Adding ItemArray copies values into csID's clone, so edits to the result do not
                // touch csID. The new rows are in the Added state.
                nTable.Rows.Add(dtr.ItemArray); //将新添行加入数据表
            }
            return nTable;
        }

        //增加列
        public DataTable CreateMissingColumnsTable(DataTable D1, DataTable D2)
        {
            // Returns a schema-only copy of D1 with each D2 column appended whose name D1 lacks,
            // compared ignoring case. D1 {ID, Name} and D2 {id, Desc} give {ID, Name, Desc}. No
            // rows are copied.
            DataTable DX = D1.Clone();
            for (int m = 0; m <= D2.Columns.Count - 1; m++)
            {
                int ff = 0;
                for (int n = 0; n <= D1.Columns.Count - 1; n++)
                {
                    if (D2.Columns[m].ColumnName.ToString().ToUpper() == D1.Columns[n].ColumnName.ToString().ToUpper())
                    {
                        // Setting n to 10000 ends the inner loop after the first match.
                        ff = 1; n = 10000;
                    }
                }
                if (ff == 0)
                {
                    DataColumn dlc = new DataColumn(D2.Columns[m].ColumnName, D2.Columns[m].DataType);
                    DX.Columns.Add(dlc);
                }
            }
            return DX;
        }

        //参照关联表增加列-描述列，参照主表列
        public DataTable JoinTablesOnColumn(DataTable D1, string col1, DataTable Dr, string col2)
        {
            // The result schema is D1's columns followed by the Dr columns whose names D1 lacks.
            DataTable D1_New = CreateMissingColumnsTable(D1, Dr);
            // The key type is taken from D1's column only. Dr's col2 must hold the same CLR type,
            // since Field<T> on a different boxed type throws InvalidCastException.
            string typeName = D1.Columns[col1].DataType.Name.ToString();
            // Each branch performs the same inner join with a different key type. D1 rows without
            // a match in Dr are left out, and a D1 row matching two Dr rows appears twice. D1 {ID,
            // Name} row (1, "a") with Dr rows (1, "x") and (1, "y") gives (1, "a", "x") and (1,
            // "a", "y").
            if (typeName == ResourceStrings.StringLookup.GetString(1232114486 ^ 1232089192))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<string>(col1) equals r2.Field<string>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                // Each result row is D1's values followed by Dr's values minus its first. This
                // lines up only when Dr's key is its first column and Dr's other columns are
                // exactly the ones appended, in the same order. A longer ItemArray throws
                // ArgumentException.
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(-1376731581 ^ 574979287 ^ -1883913726))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<decimal>(col1) equals r2.Field<decimal>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(-143862685 ^ -143862581))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<double>(col1) equals r2.Field<double>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1323965452))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<DateTime>(col1) equals r2.Field<DateTime>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(unchecked(1547394971 + 319222046) ^ 1866659769))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<short>(col1) equals r2.Field<short>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(661944070 ^ 661966856))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<int>(col1) equals r2.Field<int>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447762904))
            {
                //取出D2中与D1的keycol的相关连行数据，添加行数据
                var dd2 = from r1 in D1.AsEnumerable()
                          join r2 in Dr.AsEnumerable()
                          on r1.Field<Int64>(col1) equals r2.Field<Int64>(col2)
                          select r1.ItemArray.Concat(r2.ItemArray.Skip(1));
                foreach (var d in dd2)
                {

                    DataRow dr = D1_New.NewRow();
                    dr.ItemArray = d.ToArray();
                    D1_New.Rows.Add(dr);
                }
            }

            // A key type that none of the seven branches handles returns the widened schema with
            // no rows.
            return D1_New;
        }

        /// <summary>
        /// 按两列去重复，返回不重复的行
        /// </summary>
        public DataTable AppendDistinctRows(DataTable dt, string firstKey, string secondKey)
        {
            // Keeps the first row for each distinct pair of firstKey and secondKey values,
            // compared as text. Rows (A,1), (A,1), (A,2) give (A,1) and (A,2). DBNull and "" both
            // read as "", so they count as equal.
            DataTable result = dt.Clone();
            foreach (DataRow row in dt.Rows)
            {
                // Each source row scans the result built so far, so the work grows with the square
                // of the row count.
                int count = result.Rows.Cast<DataRow>().Count(r => r[firstKey].ToString() == row[firstKey].ToString() && r[secondKey].ToString() == row[secondKey].ToString());
                if (count == 0)
                {
                    DataRow newRow = result.NewRow();
                    newRow.ItemArray = row.ItemArray;
                    result.Rows.Add(newRow);
                }
            }
            return result;
        }

        /// <summary>
        /// 按某列排序后取前几行
        /// </summary>
        /// <param name="dt">数据表</param>
        /// <param name="column">排序列</param>
        /// <param name="count">行数</param>
        /// <param name="descending">1为降序，其它为升序</param>
        public DataTable TakeTopRowsOrdered(DataTable dt, string column, int count, int descending)
        {
            // Returns up to count rows sorted on column, descending when descending is 1. A count
            // above the row count returns all rows, and a count of zero or less returns none.
            DataTable result = dt.Clone();
            IEnumerable<DataRow> rows = null;
            // The sort branch is chosen by the column's CLR type name. An unlisted type leaves
            // rows null, and an empty clone is returned.
            string typeName = dt.Columns[column].DataType.Name;
            if (descending == 1)
            {
                // OrderBy and OrderByDescending are stable, so rows with equal values keep their
                // original order. A DBNull in a value-type column makes Field<T> throw
                // InvalidCastException.
                if (typeName == ResourceStrings.StringLookup.GetString(1596620413 ^ 1596644643)) { rows = dt.AsEnumerable().OrderByDescending(t => t.Field<string>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(-2126386106 ^ -2126385968)) { rows = dt.AsEnumerable().OrderByDescending(t => t.Field<decimal>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52724425)) { rows = dt.AsEnumerable().OrderByDescending(t => t.Field<double>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(-26233970 ^ -26275616)) { rows = dt.AsEnumerable().OrderByDescending(t => t.Field<DateTime>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(95330035 ^ 95304189)) { rows = dt.AsEnumerable().OrderByDescending(t => t.Field<int>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(~1727085830 ^ -1727109639)) { rows = dt.AsEnumerable().OrderByDescending(t => t.Field<short>(column)).Take(count); }
            }
            else
            {
                if (typeName == ResourceStrings.StringLookup.GetString(1859282575 ^ 1859306961)) { rows = dt.AsEnumerable().OrderBy(t => t.Field<string>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(-2014577752 ^ -2014577858)) { rows = dt.AsEnumerable().OrderBy(t => t.Field<decimal>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006719914)) { rows = dt.AsEnumerable().OrderBy(t => t.Field<double>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(-1091400286 << 6 ^ -1130116114)) { rows = dt.AsEnumerable().OrderBy(t => t.Field<DateTime>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(-558377065 ^ -558403431)) { rows = dt.AsEnumerable().OrderBy(t => t.Field<int>(column)).Take(count); }
                else if (typeName == ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397398269)) { rows = dt.AsEnumerable().OrderBy(t => t.Field<short>(column)).Take(count); }
            }
            // Rows are copied into the clone through ItemArray, so the result is independent of
            // dt.
            if (rows != null)
            {
                foreach (DataRow row in rows)
                {
                    DataRow newRow = result.NewRow();
                    newRow.ItemArray = row.ItemArray;
                    result.Rows.Add(newRow);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the largest non-null value of column as a double. The three branches read the
        /// column as int, decimal and double; any other column type returns 0.
        /// </summary>
        public double GetMaxNumericValue(DataTable table, string column)
        {
            Type columnType = table.Columns[column].DataType;
            // Null cells are filtered out before Max. A column with no non-null values makes Max
            // throw InvalidOperationException on the empty sequence.
            if (columnType == System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777219)))
                return Convert.ToDouble(table.AsEnumerable().Where(t => t.Field<int?>(column).HasValue).Max(t => t.Field<int>(column)));
            else if (columnType == System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777319)))
                return Convert.ToDouble(table.AsEnumerable().Where(t => t.Field<decimal?>(column).HasValue).Max(t => t.Field<decimal>(column)));
            else if (columnType == System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777333)))
                return Convert.ToDouble(table.AsEnumerable().Where(t => t.Field<double?>(column).HasValue).Max(t => t.Field<double>(column)));
            else return 0;
        }

        /// <summary>
        /// 数据表汇总
        /// </summary>
        /// <param name="source">源数据表</param>
        /// <param name="keyColumn">分组列</param>
        /// <param name="valueColumn">需汇总的列</param>
        /// <returns>返回某个数据列的汇总结果</returns>
       public DataTable GroupSumToTable(DataTable source, string keyColumn, string valueColumn)
        {
            // Sums valueColumn per distinct string value of keyColumn. The result has two columns
            // renamed to keyColumn and valueColumn. keyColumn must be a string column for
            // Field<string>, and all null keys form one group.
            DataTable dt = new DataTable();
            string typeName = source.Columns[valueColumn].DataType.Name;
            // The value type is chosen by a looked-up type name. Sum is checked arithmetic for int
            // and long, so an overflowing group throws OverflowException.
            if (typeName == ResourceStrings.StringLookup.GetString(-538573206 ^ -538573060))
            {
                var jg1 = source.AsEnumerable().GroupBy(t => new { t1 = t.Field<string>(keyColumn) }).Select(m => new
                {
                    f = m.Key.t1,
                    sum = m.Sum(n => n.Field<decimal>(valueColumn))
                });
                dt = ListToDataTable(jg1.ToList());
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(1103119529 ^ -896799928 ^ -1957974199))
            {
                var jg1 = source.AsEnumerable().GroupBy(t => new { t1 = t.Field<string>(keyColumn) }).Select(m => new
                {
                    f = m.Key.t1,
                    sum = m.Sum(n => n.Field<double>(valueColumn))
                });
                dt = ListToDataTable(jg1.ToList());
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(-2014577752 ^ -2014618456))
            {
                // The Int16 values widen to int in the lambda, so the sum column comes out as
                // Int32, not Int16.
                var jg1 = source.AsEnumerable().GroupBy(t => new { t1 = t.Field<string>(keyColumn) })
                    .Select(m => new
                    {
                        f = m.Key.t1,
                        sum = m.Sum(n => n.Field<Int16>(valueColumn))
                    });
                dt = ListToDataTable(jg1.ToList());
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(-1964128796 ^ -1964154134))
            {
                var jg1 = source.AsEnumerable().GroupBy(t => new { t1 = t.Field<string>(keyColumn) })
                    .Select(m => new
                    {
                        f = m.Key.t1,
                        sum = m.Sum(n => n.Field<int>(valueColumn))
                    });
                dt = ListToDataTable(jg1.ToList());
            }
            else if (typeName == ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028487838))
            {
                var jg1 = source.AsEnumerable().GroupBy(t => new { t1 = t.Field<string>(keyColumn) })
                    .Select(m => new
                    {
                        f = m.Key.t1,
                        sum = m.Sum(n => n.Field<Int64>(valueColumn))
                    });
                dt = ListToDataTable(jg1.ToList());
            }

            // An unlisted value type or an empty source leaves dt without columns, and Columns[0]
            // then throws IndexOutOfRangeException.
            dt.Columns[0].ColumnName = keyColumn;
            dt.Columns[1].ColumnName = valueColumn;
            return dt;
        }


        /// <summary>
        /// Builds a table whose columns are the public properties of the first element's runtime
        /// type, with one row per element in list order. An empty list yields a table with no
        /// columns.
        /// </summary>
        public DataTable ListToDataTable(IList a)
        {
            DataTable dataTable_total = new DataTable();
            if (a.Count > 0)
            {
                // Every element must have the first element's type, since the same PropertyInfo
                // objects read each one; another type makes GetValue throw TargetException.
                PropertyInfo[] properties = a[0].GetType().GetProperties();
                foreach (PropertyInfo t in properties)
                {
                    // DataColumn does not accept Nullable<T> property types, so such a property
                    // throws NotSupportedException here.
                    dataTable_total.Columns.Add(t.Name, t.PropertyType);
                }
                for (int i = 0; i < a.Count; i++)
                {
                    ArrayList tempList = new ArrayList();
                    foreach (PropertyInfo pi in properties)
                    {
                        object obj = pi.GetValue(a[i], null);
                        tempList.Add(obj);
                    }
                    object[] array = tempList.ToArray();
                    // LoadDataRow with true accepts each row at once, so the rows come out in the
                    // Unchanged state.
                    dataTable_total.LoadDataRow(array, true);
                }
            }
            return dataTable_total;
        }

        /// <summary>
        /// Returns true when a process with a main window runs from the current directory plus a
        /// looked-up separator plus name. The path comparison is exact and case-sensitive, and the
        /// current directory can differ from the startup path.
        /// </summary>
        public bool IsProcessRunningInDirectory(string name)
        {
            foreach (var proList in Process.GetProcesses())
            {
                try
                {
                    // Processes without a main window are skipped before MainModule is read. That
                    // also avoids many services whose module cannot be read.
                    if (proList.MainWindowHandle == IntPtr.Zero)
                    {
                        //如果MainWindowHandle为0，则此进程没有界面
                        continue;
                    }
                    // Reading MainModule can throw Win32Exception for a process of other bitness
                    // or higher privilege. That case is handled by the catch, and the scan
                    // continues.
                    if (proList.MainModule.FileName == Directory.GetCurrentDirectory().ToString() + ResourceStrings.StringLookup.GetString(-1350060118 ^ -1350059472) + name)
                    {
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    // A message box appears for each process that throws, so one call can show
                    // several dialogs.
                    MessageBox.Show(ResourceStrings.StringLookup.GetString(-1854818326 << 5 ^ 775314026) + ex.ToString());
                }
            }
            return false;
        }

       /// <summary>
       /// 打开磁盘文件到数据表
       /// </summary>
        public void LoadDataTableFromXml(ref DataTable dt, string fn)
        {
            // A bare file name, with no directory part, is resolved against the application
            // folder. Any other path is used as given.
            if (Path.GetFileName(fn) == fn)
            {
                fn = System.Windows.Forms.Application.StartupPath + ResourceStrings.StringLookup.GetString(-613091529 ^ -613090643) + fn;
            }
            if (File.Exists(fn))
            {
                DataSet DTS = new DataSet();
                try
                {
                    // Files written by SaveTableToXml carry no schema, so ReadXml infers every
                    // column as string.
                    DTS.ReadXml(fn);
                    DataTable DT = DTS.Tables[0];
                    DT.AcceptChanges();
                    // Loaded rows are accepted first, then nulls are replaced through
                    // FillNullsWithDefaults. The replacements therefore show up as modified rows.
                    FillNullsWithDefaults(DT);
                    // A dt that already has columns keeps its schema: its rows are cleared and
                    // only the fields it shares with the file are copied in. A dt without columns
                    // is replaced by the loaded table through the ref parameter. A missing file,
                    // or any read error, leaves dt as it was.
                    if (dt.Columns.Count > 0)
                    {
                        dt.Rows.Clear();
                        CopyMatchingRows(dt, DT);
                    }
                    else { dt = DT; }
                }
                catch { }
            }

        }

        /// <summary>
        /// 数据表到磁盘文件
        /// </summary>
        public int SaveTableToXml(DataTable dt, string fn)
        {
            // Pending edits are committed before writing, so the caller's table has no Added,
            // Modified or Deleted rows afterwards.
            dt.AcceptChanges();
            // The table name becomes the file name without extension, so reading the file back
            // produces a table of that name.
            dt.TableName = Path.GetFileNameWithoutExtension(fn);
            if (Path.GetFileName(fn) == fn)
            {
                fn = System.Windows.Forms.Application.StartupPath + ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060501580) + fn;
            }
            // An existing file is deleted first, and a failed delete is ignored. An empty table
            // therefore removes the old file and writes nothing, yet the method still returns 1.
            if (File.Exists(fn))
            {
                try
                {
                    System.IO.File.Delete(fn);
                }
                catch { }
            }
            // Returns 0 only when WriteXml throws. Every other path returns 1.
            if (dt.Rows.Count > 0)
            {
                try
                {
                    // WriteXml with a path writes the data without a schema, so types are not kept
                    // across a save and load.
                    dt.WriteXml(fn);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ResourceStrings.StringLookup.GetString(1232114486 ^ 1232090122) + ex.Message);
                    return 0;
                }
            }
            return 1;
        }

        /// <summary>
        /// Strips two looked-up substrings from hostName, resolves what remains through DNS and
        /// returns the first address as text. Depending on the lookup, that can be IPv4 or IPv6.
        /// </summary>
        public string ResolveHostAddress(string hostName)
        {
            // An unknown host makes GetHostEntry throw SocketException, and an empty address list
            // makes the indexer throw IndexOutOfRangeException. Neither is caught here.
            hostName = hostName.Replace(ResourceStrings.StringLookup.GetString(1005827558 ^ 1005785768), "").Replace(ResourceStrings.StringLookup.GetString(1376627474 >> 4 ^ 86015441), "");
            System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(hostName);
            // The endpoint only wraps the address with port 0; its Address is the same IPAddress
            // that was just looked up.
            System.Net.IPEndPoint ipEndPoint = new System.Net.IPEndPoint(ipEntry.AddressList[0], 0);
            return ipEndPoint.Address.ToString();
        }

        public bool PingHost(string serverIP)
        {
            System.Net.NetworkInformation.PingOptions pingOption = new System.Net.NetworkInformation.PingOptions();
            pingOption.DontFragment = true;
            string data = ResourceStrings.StringLookup.GetString(62866640 ^ -141428734 ^ -198304858);
            byte[] oneBuffer = System.Text.Encoding.ASCII.GetBytes(data);//将字符串转为Byte[]数组; 
            System.Net.NetworkInformation.Ping ping = new System.Net.NetworkInformation.Ping();//创建Ping对象; 
            // Send with only a host uses the default timeout and buffer. A host that cannot be
            // resolved throws PingException instead of returning a failed status.
            System.Net.NetworkInformation.PingReply pingReplay = ping.Send(serverIP);//Ping服务器，得到返回值给pingReplay; 
            // Only IPStatus.Success counts as reachable, so a timeout and an unreachable
            // destination both give false.
            if (pingReplay.Status == System.Net.NetworkInformation.IPStatus.Success)//判断pingReplay返回值; 
            {
                // success; 
                return true;
            }
            else
            {
                // fail; 
                return false;
            }
        }

        /// <summary>
        /// 读取文本文件
        /// </summary>
        public string ReadAllTextFromFile(string fl)
        {
            //接收返回信息
            string strValue = "";
            //定义读取文件的对象
            StreamReader MyStreamReader = new StreamReader(fl, Encoding.Default);
            // The reader is opened outside the try, so a missing file throws to the caller instead
            // of showing a message.
            try
            {
                //从文件中读出一行数据
                string lineString;
                // Each line, including the last, is followed by a looked-up separator, whatever
                // line break the file used.
                while ((lineString = MyStreamReader.ReadLine()) != null)
                {
                    //读取一行数据信息并且换行
                    strValue = strValue + lineString + ResourceStrings.StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954208125);
                }
                //关闭读出流
                MyStreamReader.Close();
            }
            catch (Exception ex)
            {
                //提示异常信息
                MessageBox.Show(ex.Message);
            }
            //返回文件中的信息
            return strValue;
        }

        /// <summary>
        /// 创建文本文件
        /// </summary>
        public bool WriteTextToFile(string p, string vvlue)
        {
            // Writes vvlue as the whole file content using the system default code page, with no
            // byte-order mark. Returns false after a message box on failure.
            try
            {
                //创建可写的文件
                FileStream MyFileStream = new FileStream(p, FileMode.Create);
                //以系统默认编码写入
                byte[] bytes = Encoding.Default.GetBytes(vvlue);
                //写入字符串
                MyFileStream.Write(bytes, 0, bytes.Length);
                // Any existing content was truncated by FileMode.Create, so the file holds only
                // these bytes.
                MyFileStream.Flush();
                //关闭文件
                MyFileStream.Close();
                return true;
            }
            catch (Exception ex)
            {
                //弹出异常对话框
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Appends the visible columns of the grid to fileName as separator-joined lines, headers
        /// first. Returns false for a null or row-less grid without touching the file.
        /// </summary>
        public bool ExportGridToCsv(DataGridView _dataGridView, string fileName, char separator)
        {
            if (_dataGridView == null || _dataGridView.Rows.Count == 0)
            {
                return false;
            }


            string path = fileName;
            // Append mode keeps earlier content. Each call adds a new header line followed by the
            // rows.
            FileStream fs = new FileStream(path, System.IO.FileMode.Append);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            StringBuilder line = new StringBuilder();
            try
            {
                //标题
                line = new StringBuilder();
                for (int col = 0; col < _dataGridView.Columns.Count; col++)
                {
                    if (_dataGridView.Columns[col].Visible)
                    {
                        // Every header and cell is followed by the separator, so each line ends
                        // with one: visible columns A and C with ',' give "A,C,". Values are
                        // written without quoting, so a value containing the separator splits
                        // across fields.
                        line.Append(_dataGridView.Columns[col].HeaderText + separator);
                    }
                }
                sw.WriteLine(line.ToString());
                // Rows.Count includes the new-row placeholder when the grid allows adding rows,
                // which produces a line of empty fields.
                for (int row = 0; row < _dataGridView.Rows.Count; row++)
                {
                    line = new StringBuilder();
                    for (int col = 0; col < _dataGridView.Columns.Count; col++)
                    {
                        if (_dataGridView.Columns[col].Visible)
                        {
                            line.Append(Convert.ToString(_dataGridView.Rows[row].Cells[col].Value) + separator);
                        }
                    }
                    sw.WriteLine(line.ToString());
                }
            }
            catch (Exception ex)
            {
                // A failure while writing returns false. The finally block still closes the writer
                // and stream, keeping whatever was written before the error.
                string eString = ex.Message;
                return false;
            }
            finally
            {
                sw.Close();
                fs.Close();
            }
            return true;
        }

	/// <param name="separator">separator to seperate strings</param>
        public string GridToDelimitedText(DataGridView _dataGridView, char separator)
        {
            // Builds the same layout as ExportGridToCsv in memory, with a looked-up line
            // separator. On failure it returns the exception message as its result, in the same
            // string that would otherwise hold the data.
            if (_dataGridView == null || _dataGridView.Rows.Count == 0)
            {
                return "";
            }
            string path = "";
            try
            {
                //标题
                for (int col = 0; col < _dataGridView.Columns.Count; col++)
                {
                    if (_dataGridView.Columns[col].Visible)
                    {
                        path = path + _dataGridView.Columns[col].HeaderText + separator;
                    }
                }
                path = path + ResourceStrings.StringLookup.GetString(1563438798 ^ 1563439052);
                for (int row = 0; row < _dataGridView.Rows.Count; row++)
                {

                    for (int col = 0; col < _dataGridView.Columns.Count; col++)
                    {
                        if (_dataGridView.Columns[col].Visible)
                        {
                            path = path + Convert.ToString(_dataGridView.Rows[row].Cells[col].Value) + separator;
                        }
                    }
                    path = path + ResourceStrings.StringLookup.GetString(unchecked(-(1631185164)) ^ -1631184906);
                }
            }
            catch (Exception ex)
            {
                // The returned message cannot be told apart from exported text by its type.
                return ex.Message;
            }
            return path;
        }

        /// <summary>
        /// Recreates table syTable in the OleDb database named by a looked-up connection string
        /// under the startup folder, then inserts every row of source with positional parameters.
        /// Errors show a message and leave whatever was created or inserted so far.
        /// </summary>
        public void ExportTableToAccess(DataTable source, string syTable)
        {
            //如果syTable存在则先删除syTable表
            string connStr = ResourceStrings.StringLookup.GetString(-180937371 ^ 2069418721 ^ -1905301488) + Application.StartupPath + ResourceStrings.StringLookup.GetString(661944070 ^ 661967090);

            // Open is outside the try, so a missing database file or provider throws to the
            // caller.
            OleDbConnection conn = new OleDbConnection(connStr);
            conn.Open();
            try
            {
                // Dropping a table that does not exist throws OleDbException, which is ignored so
                // a first export works too.
                try { new OleDbCommand("DROP TABLE " + syTable, conn).ExecuteNonQuery(); } catch (OleDbException) { }
                //创建mbTable表，表结构与clName相同
                OleDbCommand cout;

                StringBuilder sqlCreateMbtable = new StringBuilder();


                // Table and column names are inserted into the SQL text as given. Names with
                // spaces or reserved words depend on the looked-up fragments around them.
                sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500790762) + syTable + ResourceStrings.StringLookup.GetString(1560120181 ^ 1560127735));
                for (int i = 0; i < source.Columns.Count; i++)
                {
                    sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161619587) + source.Columns[i].ColumnName + ResourceStrings.StringLookup.GetString(1484654652 ^ 1484660312));

                    // The SQL column type is chosen from the CLR type name. Unlisted types fall to
                    // the final looked-up type.
                    String colType = source.Columns[i].DataType.Name.ToString();
                    if (colType == ResourceStrings.StringLookup.GetString(472286411 ^ 472262549))
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(-873864238 ^ 1030908785 ^ -157605641));
                    }
                    else if (colType == ResourceStrings.StringLookup.GetString(-1329663125 ^ -1329704955))
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447766190));
                    }
                    else if (colType == ResourceStrings.StringLookup.GetString(1982243965 << 5 ^ -992702666))
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(-1292912344 >> 3 ^ -161652827));
                    }
                    else if (colType == ResourceStrings.StringLookup.GetString(803583582 ^ 803583734))
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(-415644140 ^ -415666540));
                    }
                    else if (colType == ResourceStrings.StringLookup.GetString(unchecked(-(255210411)) ^ -255210259))
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(1439861937 ^ 1439835153));
                    }
                    else
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282132749));
                    }
                    if (i == source.Columns.Count - 1)
                    {
                        sqlCreateMbtable.Append(')');
                    }
                    else
                    {
                        sqlCreateMbtable.Append(ResourceStrings.StringLookup.GetString(1659815195 ^ 1659792859));
                    }
                }


                cout = new OleDbCommand(sqlCreateMbtable.ToString(), conn);
                cout.ExecuteNonQuery();
                // One StringBuilder is cleared and reused for each row's INSERT text.
                StringBuilder rowValue = new StringBuilder();
                foreach (DataRow dr in source.Rows)
                {
                    rowValue.Clear();
                    rowValue.Append(ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500790548) + syTable + ResourceStrings.StringLookup.GetString(-1991502632 << 4 ^ -1799262718));
                    for (int i = 0; i < source.Columns.Count; i++)
                    {
                        rowValue.Append(ResourceStrings.StringLookup.GetString(661944070 ^ 661938526) + source.Columns[i].ColumnName + ResourceStrings.StringLookup.GetString(unchecked(-(869891733)) ^ -869886193));

                        if (i != source.Columns.Count - 1)
                        {
                            rowValue.Append(ResourceStrings.StringLookup.GetString(-765056961 ^ -765034241));
                        }
                    }
                    rowValue.Append(ResourceStrings.StringLookup.GetString(~-1105377592 ^ 1105334739));
                    cout = new OleDbCommand();
                    cout.Connection = conn;
                    // OleDb parameters are positional, so the n-th '?' takes the n-th added
                    // parameter. Both follow column order here.
                    for (int i = 0; i < source.Columns.Count; i++)
                    {
                        rowValue.Append('?');
                        OleDbParameter parameter = cout.Parameters.AddWithValue("?", dr[i]);
                        // DateTime values are marked as OleDbType.Date so the provider accepts
                        // them as dates.
                        if (dr[i] is DateTime) { parameter.OleDbType = OleDbType.Date; }
                        if (i != source.Columns.Count - 1)
                        {
                            rowValue.Append(ResourceStrings.StringLookup.GetString(103043497 ^ 103086441));
                        }
                    }
                    rowValue.Append(')');


                    cout.CommandText = rowValue.ToString();
                    cout.ExecuteNonQuery();

                }
            }
            catch (Exception ex)
            {
                conn.Close();
                MessageBox.Show(ResourceStrings.StringLookup.GetString(1184638376 ^ 1184664916) + ex.Message, ResourceStrings.StringLookup.GetString(-1037144480 ^ -1037121684));
                return;
            }
            conn.Close();

        }

        /// <summary>
        /// Saves the name, header text, width, visibility and a Tag-derived flag of each grid
        /// column. The file is a looked-up folder under the startup path, named from the grid's
        /// Tag. LoadGridColumnSettings reads the same file back.
        /// </summary>
        public void SaveGridColumnSettings(ref DDataGrid dataGridView)
        {
            //报表列格式设定
            if (!Directory.Exists(Application.StartupPath + ResourceStrings.StringLookup.GetString(unchecked(1339617338 + 524807399) ^ 1864397885)))
            {
                Directory.CreateDirectory(Application.StartupPath + ResourceStrings.StringLookup.GetString(369356511 >> 5 ^ 11581034));
            }

            DataTable dtb = new DataTable();
            // Five columns with types from metadata handles. Their order must match the object
            // array added per grid column below.
            dtb.Columns.Add(ResourceStrings.StringLookup.GetString(-1642167773 ^ -1642190065), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777225)));
            dtb.Columns.Add(ResourceStrings.StringLookup.GetString(-538573206 ^ -538574690), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777225)));
            dtb.Columns.Add(ResourceStrings.StringLookup.GetString(-119060340 ^ -1935830797 ^ 1954212533), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777319)));
            dtb.Columns.Add(ResourceStrings.StringLookup.GetString(unchecked(1929778150 + -1428960778) ^ 500790496), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777220)));
            dtb.Columns.Add(ResourceStrings.StringLookup.GetString(-1991502632 << 4 ^ -1799232306), System.Type.GetTypeFromHandle(App.Metadata.MetadataResolver.GetTypeHandle(16777220)));

            foreach (DataGridViewColumn dc in dataGridView.Columns)
            {
                try
                {
                    try
                    {
                        // The flag is whether the second comma-separated part of the column's Tag
                        // equals a looked-up string. A column whose Tag is null or has no comma
                        // throws, and that column is left out of the saved file.
                        dtb.Rows.Add(new object[] { dc.Name, dc.HeaderText, dc.Width, dc.Visible, (dc.Tag.ToString().Trim().Split(',')[1] == ResourceStrings.StringLookup.GetString(-26233970 ^ -26242242) ? 1 : 0) != 0 });
                    }
                    catch { }
                }
                catch
                {
                }

            }

            // The file path depends on dataGridView.Tag, so a grid without a Tag throws
            // NullReferenceException here.
            string str = Application.StartupPath + ResourceStrings.StringLookup.GetString(unchecked(773894509 - -1514353041) ^ -2006758430) + dataGridView.Tag.ToString().Trim() + ResourceStrings.StringLookup.GetString(unchecked(1372612501 + -946830584) ^ 425739201);
            SaveTableToXml(dtb, str);
        }

        public void LoadGridColumnSettings(ref DDataGrid dataGridView)
        {


            // Looks for the file SaveGridColumnSettings writes for a grid with the same Tag;
            // without it the grid is left unchanged.
            string str = Application.StartupPath + ResourceStrings.StringLookup.GetString(902862492 ^ 1721412449 ^ 1397396705) + dataGridView.Tag.ToString().Trim() + ResourceStrings.StringLookup.GetString(-371641701 ^ -371614777);
            if (File.Exists(str))
            {
                DataTable dtb = new DataTable();
                // dtb starts with no columns, so LoadDataTableFromXml replaces it with the file's
                // table. All its values come back as strings, hence the Convert calls below.
                this.LoadDataTableFromXml(ref dtb, str);
                foreach (DataGridViewColumn dc in dataGridView.Columns)
                {
                    foreach (DataRow dr in dtb.Rows)
                    {
                        if (dc.Name == dr[ResourceStrings.StringLookup.GetString(49855292 << 6 ^ -1104255444)].ToString())
                        {
                            dc.Width = System.Convert.ToInt32(dr[ResourceStrings.StringLookup.GetString(1888676943 ^ 1888673413)]);
                            dc.Visible = System.Convert.ToBoolean(dr[ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028486334)]);
                            // Only width, visibility and Tag are restored. Tag keeps its first
                            // comma part and gets a looked-up separator plus one of two looked-up
                            // strings, chosen by the saved flag. The saved header text is not read
                            // back.
                            dc.Tag = dc.Tag.ToString().Trim().Split(',')[0] + ResourceStrings.StringLookup.GetString(781496420 ^ 781491154) + (System.Convert.ToBoolean(dr[ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931322124)]) ? ResourceStrings.StringLookup.GetString(unchecked(972119786 + -524314662) ^ 447796852): ResourceStrings.StringLookup.GetString(1428984116 << 4 ^ 1388909492));
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 发送邮件
        /// </summary>
        /// <param name="toMail">收件人</param>
        /// <param name="Subject">主题</param>
        /// <param name="Body">内容</param>
        /// <param name="attac">附件</param>
        /// <param name="displayName">发件人别名</param>
        /// <param name="sHost">smtp服务器</param>
        /// <param name="from">发件人</param>
        /// <param name="password">密码</param>
        public int SendMailWithAttachments(string toMail, string Subject, string Body, string[] attac, string displayName, string sHost, string from, string password)
        {
            // Sends a plain-text UTF-8 mail over SSL using the full from address as the login
            // name. Returns 1 when Send succeeds and -1 when it throws. An invalid address makes
            // MailAddress throw FormatException before the try and reach the caller.
            System.Net.Mail.SmtpClient sClient = new System.Net.Mail.SmtpClient(sHost);//发送邮件的smtp服务器

            // SSL is switched on for this sender, unlike SendMailWithAttachment.
            sClient.EnableSsl = true;
            sClient.UseDefaultCredentials = false;
            // The complete from address is the user name here, while SendMailWithAttachment uses
            // only the part before its separator.
            sClient.Credentials = new System.Net.NetworkCredential(from, password);
            System.Net.Mail.MailAddress Sender = new System.Net.Mail.MailAddress(from, displayName, System.Text.Encoding.UTF8);
            System.Net.Mail.MailAddress Receiver = new System.Net.Mail.MailAddress(toMail, "", System.Text.Encoding.UTF8);
            System.Net.Mail.MailMessage Emessage = new System.Net.Mail.MailMessage(Sender, Receiver);

            Emessage.Body = Body;
            Emessage.BodyEncoding = System.Text.Encoding.UTF8;
            Emessage.Subject = Subject;
            Emessage.SubjectEncoding = System.Text.Encoding.UTF8;
            Emessage.IsBodyHtml = false;
            // Empty or non-existent attachment paths are skipped silently; only existing files are
            // attached, with their file-system dates.
            for (int i = 0; i < attac.Length; i++)
            {
                String dr = attac[i];
                //处理附件
                if (dr != "" && File.Exists(dr))
                {
                    if (File.Exists(dr))
                    {
                        System.Net.Mail.Attachment Sendfile = new System.Net.Mail.Attachment(dr);
                        System.Net.Mime.ContentDisposition cd = Sendfile.ContentDisposition;
                        cd.CreationDate = File.GetCreationTime(dr);
                        cd.ModificationDate = File.GetLastWriteTime(dr);
                        cd.ReadDate = File.GetLastAccessTime(dr);
                        Emessage.Attachments.Add(Sendfile);
                    }
                    else
                    {
                        MessageBox.Show(ResourceStrings.StringLookup.GetString(-1991502632 << 4 ^ -1799258410) + dr + ResourceStrings.StringLookup.GetString(2105582126 ^ 245213292 ^ 1931323720));
                        return -1;
                    }
                }
            }
            // Every send failure, including InvalidOperationException for a missing host, returns
            // -1 without a message.
            try
            {
                sClient.Send(Emessage);
            }
            catch (InvalidOperationException)
            {
                return -1;
            }
            catch
            {
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Looks up an open form by its Name property, not its title. Application.OpenForms returns
        /// null when no form has that name.
        /// </summary>
        public bool IsFormOpen(string tmpFormName)
        {

            //用窗体实例的名称进行判断窗体是否被实例化  
            Form isEncyginForm = Application.OpenForms[tmpFormName];
            if (isEncyginForm == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// Scales srcImage to fit inside rSize while keeping its aspect ratio, and centres it on a
        /// canvas of exactly rSize. Uncovered margins stay transparent.
        /// </summary>
        public Bitmap ResizeAndCenterBitmap(Bitmap srcImage, Size rSize)
        {
            double _xPartsNum = 0;
            double _yPartsNum = 0;
            double Parts = 0;
            int x;
            int y;

            // The larger of the two shrink ratios is used, so the whole image fits. An 800×400
            // image into 200×200 gives ratios 4 and 2, so _xPartsNum is 4.
            if (srcImage.Width / Convert.ToDouble(rSize.Width) > srcImage.Height / Convert.ToDouble(rSize.Height))
                _xPartsNum = Convert.ToDouble(srcImage.Width) / Convert.ToDouble(rSize.Width);
            else
                _xPartsNum = Convert.ToDouble(srcImage.Height) / Convert.ToDouble(rSize.Height);

            // Scaled height and width are rounded up. For the example they are 100 and 200, so
            // rSize1 is 200×100.
            Parts = Math.Ceiling(srcImage.Height / _xPartsNum);
            _yPartsNum = Math.Ceiling(srcImage.Width / _xPartsNum);

            Bitmap Picture;
            Size rSize1 = new Size((int)_yPartsNum, (int)Parts);

            Picture = new Bitmap(rSize.Width, rSize.Height);
            // The offsets centre the scaled image: x = (200-200)/2 = 0 and y = (200-100)/2 = 50.
            x = (rSize.Width - rSize1.Width) / 2;
            y = (rSize.Height - rSize1.Height) / 2;
            Graphics Myg = Graphics.FromImage(Picture);
            Myg.SmoothingMode = SmoothingMode.HighQuality;
            Myg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            Myg.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            Rectangle From = new Rectangle(x, y, rSize1.Width, rSize1.Height);
            Myg.DrawImage(srcImage, From, 0, 0, srcImage.Width, srcImage.Height, GraphicsUnit.Pixel);

            Myg.Dispose();
            return Picture;
        }

        /// <summary>
        /// Re-saves an image with the given quality setting through the encoder found by a
        /// looked-up format description. When no encoder matches, it saves in the image's original
        /// format without quality control. Any exception returns false.
        /// </summary>
        public static bool SaveJpegWithQuality(string originalImagePath, string thumbnailPath, int quality)
        {
            System.Drawing.Image image = Image.FromFile(originalImagePath);
            ImageFormat tFormat = image.RawFormat;

            EncoderParameters eParam = new EncoderParameters();
            // Encoder.Quality takes a long, typically 0 to 100, and only codecs that support it
            // honour it.
            EncoderParameter qParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
            eParam.Param[0] = qParam;
            try
            {
                ImageCodecInfo[] arrayICI = ImageCodecInfo.GetImageEncoders();
                ImageCodecInfo jpegICI = null;

                // The search stops at the first encoder whose FormatDescription equals the
                // looked-up text.
                for (int x = 0; x < arrayICI.Length; x++)
                {
                    if (arrayICI[x].FormatDescription.Equals(ResourceStrings.StringLookup.GetString(1957266983 ^ 1957244751)))
                    {
                        jpegICI = arrayICI[x];
                        break;
                    }
                }

                // Saving to the same path the image was loaded from fails, because Image.FromFile
                // keeps the file open until Dispose.
                if (jpegICI != null)
                {
                    image.Save(thumbnailPath, jpegICI, eParam);
                }
                else
                {
                    image.Save(thumbnailPath, tFormat);
                }

                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                image.Dispose();
                image.Dispose();
            }
        }

        /// <summary>
        /// 批量移动指定扩展名的文件
        /// </summary>
        /// <param name="sourceFolder">源目录</param>
        /// <param name="targetFolder">目标目录</param>
        /// <param name="exe">扩展名</param>
        public void MoveFilesWithExtension(string sourceFolder, string targetFolder, string exe)
        {
            // Moves files with extension exe from sourceFolder to targetFolder, creating the
            // target when needed. Nothing happens when the source folder is missing.
            if (Directory.Exists(sourceFolder))
            {
                if (!Directory.Exists(targetFolder))
                {
                    // A failed creation is only reported; the moves below then run against the
                    // missing target.
                    try { Directory.CreateDirectory(targetFolder); }
                    catch (Exception ex) { MessageBox.Show(ResourceStrings.StringLookup.GetString(-679265323 ^ -49662990 ^ 713662803) + ex.Message); }
                }
                // Only files directly in sourceFolder are listed; subfolders are not searched.
                List<string> li = new List<string>(Directory.GetFiles(sourceFolder));
                li.ForEach(c =>
                {
                    string d = System.IO.Path.Combine(targetFolder, Path.GetFileName(c));
                    // A file already present in the target is left where it is, so nothing is
                    // overwritten.
                    if (!File.Exists(d))
                    {
                        // Path.GetExtension includes the dot, so exe must be written like ".txt".
                        // Case is ignored. One looked-up file name is never moved.
                        if (Path.GetExtension(d).ToLower() == exe.ToLower() && Path.GetFileName(d) != ResourceStrings.StringLookup.GetString(582600105 ^ 582551119))
                        {
                            File.Move(c, d);
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Downloads url and returns the trimmed text, decoded with encoding. Any failure returns a
        /// looked-up string instead of throwing.
        /// </summary>
        public string DownloadPageText(string url, string encoding)
        {
            // An empty encoding name falls back to a looked-up default.
            encoding = encoding == "" ? ResourceStrings.StringLookup.GetString(1996421492 ^ 1996380776) : encoding;
            // Sets the per-host connection limit for the whole process, not only for this request.
            System.Net.ServicePointManager.DefaultConnectionLimit = 24;
            try
            {
                System.Net.WebRequest req = System.Net.WebRequest.Create(url);

                System.Net.WebResponse resp = req.GetResponse();

                StreamReader sr;
                try
                {
                    // An unknown encoding name falls back to the system default code page instead
                    // of failing.
                    sr = new StreamReader(resp.GetResponseStream(), Encoding.GetEncoding(encoding));
                }
                catch { sr = new StreamReader(resp.GetResponseStream(), System.Text.Encoding.Default); }
                string results = sr.ReadToEnd().Trim();
                resp.Close();
                sr.Close();
                sr.Dispose();
                return results;
            }
            catch
            {
                // Callers must compare with this looked-up text to detect failure, since no
                // exception escapes.
                return ResourceStrings.StringLookup.GetString(2013967417 ^ 2013967545);
            }
        }

        /// <summary>
        /// Downloads a looked-up address with the current Windows credentials, decodes it as UTF-8
        /// and returns the first match of a looked-up pattern. No match gives "", and so does any
        /// failure.
        /// </summary>
        public string FetchFirstMatch()
        {
            using (WebClient wb = new WebClient())
            {
                try
                {
                    wb.Credentials = CredentialCache.DefaultCredentials;
                    Byte[] pageData = wb.DownloadData(ResourceStrings.StringLookup.GetString(869883231 >> 5 ^ 27157344));
                    String _strWbData = Encoding.UTF8.GetString(pageData);
                    wb.Dispose();
                    // Match.Value is "" when the pattern does not match.
                    string ss = System.Text.RegularExpressions.Regex.Match(_strWbData, ResourceStrings.StringLookup.GetString(1957266983 ^ 1957244913)).Value;
                    return ss;
                }
                catch (Exception)
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Fetches a looked-up page and returns the text between a looked-up marker and a looked-up
        /// terminator. "" is returned when the marker is absent.
        /// </summary>
        public string GetExtractedPageValue()
        {
            string ip = DownloadPageText(ResourceStrings.StringLookup.GetString(2057026309 >> 1 ^ 1028487068), ResourceStrings.StringLookup.GetString(-1941087447 ^ -1941046981));
            string sgin = ResourceStrings.StringLookup.GetString(unchecked(-(-1399543877)) ^ 1399583431);
            // A failed download returns DownloadPageText's looked-up text, which goes through the
            // same marker test.
            if (ip.IndexOf(sgin) >= 0)
            {
                // Fifty characters are taken starting at the marker. Fewer than 50 remaining
                // characters make Substring throw ArgumentOutOfRangeException, which this method
                // does not catch.
                ip = ip.Substring(ip.IndexOf(sgin), 50);
                ip = ip.Replace(sgin, "");
                // When the terminator is absent, IndexOf gives -1 and Substring throws
                // ArgumentOutOfRangeException.
                ip=ip.Substring(0,ip.IndexOf(ResourceStrings.StringLookup.GetString(-538573206 ^ -538530616)));
                return ip;
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Requests a looked-up address built around ip and cuts the answer between looked-up
        /// markers. Any failure along the chain returns a looked-up fallback string.
        /// </summary>
        public string QueryPageValue(string ip)
        {
            string url = ResourceStrings.StringLookup.GetString(1698760291 ^ 1698802899) + ip + ResourceStrings.StringLookup.GetString(95330035 ^ 95289645);
            string city = "";
            // Each Substring depends on the previous IndexOf finding its marker. A missing marker
            // throws and lands in the catch.
            try
            {
                city = DownloadPageText(url, ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282135365));
                city = city.Replace(ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725526430), "");
                city = city.Substring(city.IndexOf(ResourceStrings.StringLookup.GetString(781496420 ^ 781458054)));
                // The cut starts four characters after the start of this marker.
                city = city.Substring(city.IndexOf(ResourceStrings.StringLookup.GetString(1485480013 << 1 ^ -1323963508)) + 4);
                city = city.Substring(0, city.IndexOf(ResourceStrings.StringLookup.GetString(826729175 ^ 826690037)));
            }
            catch { city = ResourceStrings.StringLookup.GetString(-843589129 >> 4 ^ -52701521); }
            return city;
        }
        /// <summary>
        /// Shows the input dialog modally with message. The entered text is not read back here.
        /// </summary>
        public void ShowInputDialog(string message)
        {
            Talranor.UI.InputText inputText = new Talranor.UI.InputText();
            inputText.Message_ = message;
            inputText.ShowDialog();
        }

        /// <summary>
        /// Launches a program under the startup folder, hidden and without a shell, passing url
        /// after a looked-up argument prefix. Waits for exit and ignores every failure.
        /// </summary>
        public void RunProcessHidden(string url)
        {
            try
            {
                using (System.Diagnostics.Process pro = new Process())
                {
                    // When url is shorter than nine characters or does not start with a
                    // nine-character looked-up prefix, a looked-up prefix is put in front. The
                    // length check keeps Substring(0, 9) from throwing.
                    if (url.Length < 9 || url.Substring(0, 9) != ResourceStrings.StringLookup.GetString(~-1725528795 ^ 1725527574)) { url = ResourceStrings.StringLookup.GetString(unchecked(778015568 + -1595833200) ^ -817816830) + url; }
                    pro.StartInfo.FileName = Application.StartupPath+ResourceStrings.StringLookup.GetString(1232114486 ^ 1232091254);
                    pro.StartInfo.Arguments = ResourceStrings.StringLookup.GetString(-660824440 ^ -660827252) + url;
                    pro.StartInfo.UseShellExecute = false;
                    pro.StartInfo.RedirectStandardInput = false;
                    pro.StartInfo.RedirectStandardOutput = false;
                    pro.StartInfo.RedirectStandardError = false;
                    pro.StartInfo.CreateNoWindow = true;
                    pro.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    pro.Start();
                    // The caller is blocked until the launched program exits.
                    pro.WaitForExit();
                    pro.Close();
                    pro.Dispose();
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Reads a date header from a looked-up web address and parses it with a looked-up format
        /// and culture. On any failure it falls back to the local clock.
        /// </summary>
        public DateTime GetNetworkTime()
        {
            try
            {
                // Redirects are not followed, so the header comes from the first response even
                // when it is a redirect.
                HttpWebRequest _httpRq = (HttpWebRequest)WebRequest.Create(ResourceStrings.StringLookup.GetString(-1897745286 ^ -1897783536));
                _httpRq.Method = ResourceStrings.StringLookup.GetString(unchecked(1901393228 + 159111818) ^ 2060477518);//仅仅包含头部信息 
                _httpRq.AllowAutoRedirect = false;
                HttpWebResponse _httpRp = (HttpWebResponse)_httpRq.GetResponse();
                // A missing header gives an empty string; TryParseExact then fails and the local
                // time is returned.
                string timeStr = _httpRp.GetResponseHeader(ResourceStrings.StringLookup.GetString(1888676943 ^ 1888634859));   //获取头部信息 
                _httpRp.Close();
                DateTime nowtimes = DateTime.Now;
                CultureInfo cul = new CultureInfo(ResourceStrings.StringLookup.GetString(unchecked(-1170216127 + 888040294) ^ -282177073));
                bool bResult = DateTime.TryParseExact(timeStr, ResourceStrings.StringLookup.GetString(~-202139236 ^ 202142487), cul, DateTimeStyles.None, out nowtimes);//解析服务器时间 将之赋值给nowtimes 
                // A successful parse is shifted by eight hours. A failed parse or a request
                // exception gives DateTime.Now, so callers cannot tell network time from local
                // time.
                if (bResult)
                { return nowtimes.AddHours(8); }
                else
                { return System.DateTime.Now; }
            }
            catch
            {
                return System.DateTime.Now;
            }
        }

        /// <summary>
        /// 线性渐变色演变
        /// </summary>
        /// <param name="startColor">起始颜色</param>
        /// <param name="endColor">结束颜色</param>
        /// <param name="steps">步数</param>
        public Color[] CreateColorGradient(Color startColor, Color endColor, int steps)
        {
            // The local names do not match the channels they hold: startA holds red, startR green
            // and startG blue, and the same goes for the end colour. FromArgb with three arguments
            // reads them as red, green, blue with alpha 255.
            int startA = startColor.R;
            int startR = startColor.G;
            int startG = startColor.B;
            int endA = endColor.R;
            int endR = endColor.G;
            int endG = endColor.B;

            Color[] result = new Color[steps];

            for (int i = 0; i < steps; i++)
            {
                // The fraction is i/steps, so the end colour itself is not produced. From (0,0,0)
                // to (200,100,0) in 4 steps, red goes 0, 50, 100, 150. A steps of 0 returns an
                // empty array, and a negative one makes the array allocation throw
                // OverflowException.
                int currentA = Interpolate(startA, endA, (double)i / (double)steps);
                int currentR = Interpolate(startR, endR, (double)i / (double)steps);
                int currentG = Interpolate(startG, endG, (double)i / (double)steps);

                result[i] = Color.FromArgb(currentA, currentR, currentG);
            }

            return result;
        }


        /// <summary>
        /// Linear blend truncated toward zero: start 10, end 20 and step 0.25 give 12.5, returned
        /// as 12.
        /// </summary>
        private static int Interpolate(int start, int end, double step)
        {
            return (int)((1 - step) * start + step * end);
        }

        /// <summary>
        /// 判断是不是汉字
        /// </summary>
        public bool IsChineseCharacter(char c)
        {
            // Checks the UTF-16 code unit against the fixed range. '中' (U+4E2D) lies inside it,
            // while ASCII letters and characters beyond the basic plane do not.
            int unicodeValue = (int)c;
            int lowerBound = 0x4e00; // 汉字的 Unicode 编码范围的起始值
            int upperBound = 0x9FA5; // 汉字的 Unicode 编码范围的结束值

            return unicodeValue >= lowerBound 
                && unicodeValue <= upperBound;
        }

  /// <summary>
        /// 计算某个符号在字符串中出现的次数
        /// </summary>
        /// <param name="text">对应的源字符串</param>
        /// <param name="symbol">需要检查的符号</param>
        public int CountChar(string text, char symbol) {
        // Counts exact char matches; 'a' and 'A' are different.
        return text.Count(c => c == symbol);
    }
    /// <summary>
    /// 计算某个子字符串在字符串中出现的次数
    /// </summary>
    public int CountSubstring(string text, string part) {
        // Removing every occurrence and dividing the length lost by the part length gives the
        // count of non-overlapping occurrences: "abab" with "ab" gives (4-0)/2 = 2. An empty part
        // makes Replace throw ArgumentException.
        string empty = text.Replace(part, "");
        return (text.Length - empty.Length) / part.Length;
    }


        /// <summary>
        /// 可已把一组标记的对儿取出来进行筛选
        /// </summary>
        /// <param name="str">被选的内容</param>
        /// <param name="st">标记符</param>
        /// <param name="et">标记符</param>
        public string RemoveBetweenMarkers(string str,string st,string et) {

           // Removes up to 100 marker pairs, each pass cutting from the first st through the first
           // et. "a[x]b[y]c" with "[" and "]" becomes "ab[y]c" and then "abc".
           string proStr = "";
           for (int i = 0; i < 100; i++)
           {
               int start = str.IndexOf(st);
               int end = str.IndexOf(et);
               // The pass stops as soon as either marker is missing or the first et comes before
               // the first st, so the rest of the text is left as it is.
               if (start >= 0 && end >= 0 && end > start)
               {
                   proStr = str.Substring(0, start);
                   proStr += str.Substring(end + et.Length);
                   str = proStr;
               }
               else { break; }

           }
           // proStr stays "" when nothing was removed, and also when the removal left nothing.
           // Both cases return str.
           if (proStr != "") { return proStr; } else { return str; }
            
        }

        /// <summary>
        /// 用图片制作gif动图
        /// </summary>
        /// <param name="filePath">gif文件路径</param>
        /// <param name="imgFiles">图片文件</param>
        public void CreateGifFromImages(string filePath, string[] imgFiles) { 
               
            // Creates or overwrites filePath, then adds each image in imgFiles as a frame in array
            // order. The using blocks close the encoder before the stream.
            using (var gifStream = new FileStream(filePath, FileMode.Create))
            {
                using (var gif = new Talranor.BLL.GifEncoder(gifStream, null, null, null))
                {
                    for (var i = 0; i < imgFiles.Length; i++)
                    {
                        // Each frame image is loaded from disk and passed to the encoder; the
                        // loaded images are not disposed here.
                        var image = System.Drawing.Image.FromFile(imgFiles[i]);
                        gif.AddFrame(image, 0, 0, null);
                       // The 200 ms pause per frame makes the call take at least 0.2 seconds per
                       // image.
                       System.Threading.Thread.Sleep(200);
                    }
                }
            }

        }

        /// <summary>
        /// 屏幕快照
        /// </summary>
        private Bitmap CaptureFormRegion(Form controlForm, int controlLeft, int controlTop,
            int controlWidth, int controlHeight)
        {
            // Grabs the whole form's screen area into a bitmap, then clones the requested
            // rectangle. controlLeft and controlTop are relative to the form's client area.
            Bitmap b = new Bitmap(controlForm.Width,
                controlForm.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            try
            {
                using (Graphics bg = System.Drawing.Graphics.FromImage(b))
                {
                    // CopyFromScreen copies what is on screen at the form's location, so
                    // overlapping windows appear in the capture.
                    bg.CopyFromScreen(controlForm.Location, Point.Empty, controlForm.Size);
                }
                //必须加上这个才能得到原始位置
                controlTop += (controlForm.Height - controlForm.ClientRectangle.Height);

                // The top is moved down by the non-client height so client coordinates map onto
                // the full-window capture. A rectangle outside the bitmap makes Clone throw
                // OutOfMemoryException.
                return b.Clone(new Rectangle(controlLeft, controlTop,
                    controlWidth, controlHeight), b.PixelFormat);
            }
            finally
            {
                // Clone returns a separate bitmap, so the full capture can be disposed here while
                // the returned copy stays valid.
                b.Dispose();
            }
        }

        /// <summary>
        /// 去除图片背景
        /// </summary>
        /// <param name="filePath">源图片</param>
        /// <param name="saveFilePath">保存路径</param>
        public void ConvertToTransparentGif(string filePath,string saveFilePath)
        {
            // The top-left pixel is taken as the background colour, so this only works for images
            // whose corner shows the background.
            Bitmap bmp = new Bitmap(filePath);
            Color realColor = bmp.GetPixel(0, 0);

            // MakeTransparent clears every pixel of that exact colour, including any inside the
            // subject.
            bmp.MakeTransparent(realColor);

            bmp.Save(saveFilePath, System.Drawing.Imaging.ImageFormat.Gif);
            bmp.Dispose();
        }

        /// <summary>
        /// 去除图片背景-普适型
        /// </summary>
        /// <param name="filePath">源图片</param>
        /// <param name="saveFilePath">保存路径</param>
        /// <param name="bgColor">背景色</param>
        public void MakeColorTransparent(string filePath, string saveFilePath,Color bgColor)
        {
            // realColor is the top-left pixel of the source image. It is used as the background
            // when bgColor is Color.Transparent.
            Bitmap bmp = new Bitmap(filePath);
            Color realColor = bmp.GetPixel(0, 0);
            
            using (Image image = Image.FromFile(filePath))
            {
                using (Bitmap bitmap = new Bitmap(image.Width, image.Height, PixelFormat.Format32bppArgb))
                {
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        // 透明化背景
                        graphics.Clear(Color.Transparent);

                        // 将原图片绘制到透明画布上
                        graphics.DrawImage(image, 0, 0);

                        // 将背景色设置为透明
                        for (int y = 0; y < image.Height; y++)
                        {
                            for (int x = 0; x < image.Width; x++)
                            {
                                // Pixels are read back from the redrawn 32-bit copy, so colours
                                // are compared after drawing, not in the file's original format.
                                Color pixelColor = bitmap.GetPixel(x, y);

                                // Color.Transparent as bgColor selects the automatic corner
                                // colour; any other value is matched directly against each pixel.
                                if (bgColor == Color.Transparent)
                                {
                                    if (pixelColor == realColor)
                                    {
                                        bitmap.SetPixel(x, y, Color.Transparent);
                                    }
                                }
                                else
                                {
                                    if (pixelColor == bgColor)
                                    {
                                        bitmap.SetPixel(x, y, Color.Transparent);
                                    }
                                }
                            }
                        }

                        // 保存无背景的图片
                        bitmap.Save(saveFilePath, ImageFormat.Png);
                        bitmap.Dispose();
                        graphics.Dispose();
                    }

                    image.Dispose();
                }


            }
            bmp.Dispose();
        }
    }
}
