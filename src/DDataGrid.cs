/*
 * Extends DataGridView with multi-layer column headers drawn from a TreeView, a footer grid that
 * shows totals or fixed text, row numbers in the row headers, and grid lines painted in the empty
 * area below the last row. For the headers, myNodeLevels walks the tree and stores its leaves in
 * myL so that leaf i stands for grid column i, then multiplies the header height by the layer
 * count; OnCellPainting then draws each header cell's leaf and that leaf's ancestors. For the
 * footer, SetFootStyle creates FootGrid as a sibling control in Parent, copies the column layout
 * and subscribes the handlers that keep its scroll offset, widths, visibility and size in step
 * with this grid. SetFoot stores the per-column markers in ColumnText and fills the footer
 * captions, and ReBind recomputes them from those markers, so SetFoot has to run before ReBind has
 * anything to show. FootSize places the footer at the bottom edge of the grid, and RepaintBlanks
 * calls it before drawing the blank area.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Collections;
using System.Windows.Forms;

public class DDataGrid : DataGridView
{
    /// <summary>
    /// Per-column footer markers saved by SetFoot and read again by ReBind: "(求和)" sums the column,
    /// an empty string leaves the caption alone, and any other text is shown as it is.
    /// </summary>
    private string[] ColumnText;
    private TreeView _myColHeaderTreeView;
    /// <summary>
    /// Zero means the layers have not been counted yet, so OnCellPainting runs myNodeLevels; one
    /// means a flat header, which is left to the default painting.
    /// </summary>
    private int _myColHeaderLayerCount = 0;
    /// <summary>
    /// Height of a single header layer, saved by myNodeLevels before it multiplies
    /// ColumnHeadersHeight.
    /// </summary>
    private int _myColHeaderHight;
    /// <summary>
    /// Leaf nodes in depth-first order; the position of a leaf in this list is the index of the
    /// grid column it labels.
    /// </summary>
    private IList<TreeNode> myL = new List<TreeNode>();
    /// <summary>
    /// Stays null until SetFootStyle runs; every footer method and handler checks for null, except
    /// FootRowHeadersVisible.
    /// </summary>
    public DataGridView FootGrid = null;
    /// <summary>
    /// Set while SendKeys.SendWait is sending Enter from ProcessCmdKey, so the Enter it sends does
    /// not start another SendWait if it comes back through ProcessCmdKey.
    /// </summary>
    private bool _sendingEnter;
    /// <summary>
    /// 表尾 可见性
    /// </summary>
    public bool FootVisible
    {
        get;
        set;
    }

    /// <summary>
    /// 多维列标题的树结构
    /// </summary>
    [Description("多維列標題的樹結構")]
    public TreeView myColHeaderTreeView
    {
        get { return _myColHeaderTreeView; }
        set
        {
            // Setting a new non-null tree leaves the old count and myL in place, so myNodeLevels
            // must be called again for a replacement tree.
            _myColHeaderTreeView = value;
            //重置count
            if (value == null)
            {
                this._myColHeaderLayerCount = 0;//恢复默认
                this._myColHeaderHight = 0;//恢复默认
            }                
        }
    }
    /// <summary>
    /// 递归计算列标题树的层数
    /// </summary>
    /// <param name="nodeCollection">.</param>
    /// <returns>返回层数</returns>
    private int getLeavesCount(TreeNodeCollection nodeCollection)
    {
        // Depth-first walk. It raises the layer count to the deepest Level + 1 and appends each
        // childless node to myL in visit order. For A(B, C) followed by D, B is at Level 1, so the
        // count becomes 2 and myL becomes [B, C, D].
        if (nodeCollection == null) return 0;
        foreach (TreeNode node in nodeCollection)
        {
            if (node.Level + 1 > _myColHeaderLayerCount)
            {
                _myColHeaderLayerCount = node.Level + 1;
            }
            if (node.Nodes.Count > 0)
                getLeavesCount(node.Nodes);
            else
                myL.Add(node);
        }
        // Returns the field, not a count local to this call, so the result covers every node
        // visited since the field was last reset.
        return _myColHeaderLayerCount;
    }
/// <summary>
/// 计算表头的层数与单元格的高度
/// </summary>
    public void myNodeLevels()
    {
        // Starting at 1 makes a tree with only root nodes come out as one layer. Clearing myL
        // keeps repeated calls from listing the same leaves twice.
        this._myColHeaderLayerCount = 1; // reset to the default value
        myL.Clear();
        int x = getLeavesCount(_myColHeaderTreeView.Nodes);
        // Each call multiplies the current height again, so a second call on a two-layer tree
        // turns 46 into 92 and saves 46 as the layer height.
        this._myColHeaderHight = this.ColumnHeadersHeight;
        this.ColumnHeadersHeight = this.ColumnHeadersHeight * x;
    }
    /// <summary>
    /// 一個給定節點下所有葉子所占有的寬度之和
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private int getHeaderWidth(TreeNode node)
    {
        int sum = 0;
        // A leaf returns the width of the grid column at its index in myL, so it must have been
        // collected by myNodeLevels.
        if (node.Nodes == null) return (this.Columns[searchIndexOfHeaderArray(node)].Width);
        else if (node.Nodes.Count == 0) return (this.Columns[searchIndexOfHeaderArray(node)].Width); //chek for children!!!
        else
        {
            // A parent spans all of its leaves. If A holds leaves in columns 80 and 60 pixels
            // wide, A is drawn 140 pixels wide.
            for (int i = 0; i <= node.Nodes.Count - 1; i++)
            {
                sum += getHeaderWidth(node.Nodes[i]);
            }
            return sum;
        }
    }
    /// <summary>
    /// 從節點的記錄中查找節點對應DataGridView的Column索引
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private int searchIndexOfHeaderArray(TreeNode node)
    {
        for (int i = 0; i <= myL.Count - 1; i++)
        {
            // Linear search; returns -1 when the node is not one of the collected leaves.
            if (myL[i].Equals(node)) return i;
        }
        return -1; //return -1 if no target node is found
    }

    /// <summary>
    /// 繪製自繪表頭
    /// </summary>
    /// <param name="node"></param>
    /// <param name="e"></param>
    public void PaintUnitHeader(TreeNode node, DataGridViewCellPaintingEventArgs e, int level)
    {
        // level starts at the layer count and drops by one for each ancestor drawn, which caps how
        // far the climb up the parent chain can go.
        if (level == 0) return;
        RectangleF rect;
        int widthx;
        SolidBrush brush = new SolidBrush(this.GridColor);
        SolidBrush brush2 = new SolidBrush(e.CellStyle.BackColor);
        Pen pen = new Pen(brush);
        StringFormat sf = new StringFormat();
        sf.Alignment = StringAlignment.Center;
        // The width covers every column under this node, so a parent drawn from its first child's
        // cell stretches to the right across its sibling columns.
        widthx = getHeaderWidth(node);
        if (node.Nodes.Count == 0)
        {
            // A leaf fills from its own layer down to the bottom of the header. With 23-pixel
            // layers, three layers and a leaf at Level 1, the rectangle starts 23 pixels below the
            // cell top and is 45 pixels high.
            rect = new Rectangle(e.CellBounds.Left, e.CellBounds.Top + node.Level * _myColHeaderHight, widthx - 1, _myColHeaderHight * (_myColHeaderLayerCount - node.Level) - 1);
        }
        else
        {
            // A node with children takes exactly one layer, placed Level layers down.
            rect = new Rectangle(e.CellBounds.Left, e.CellBounds.Top + node.Level * _myColHeaderHight, widthx - 1, _myColHeaderHight - 1);
        }
        // The background is filled before the bottom and right border lines are drawn on top of
        // it.
        e.Graphics.FillRectangle(brush2, rect); //rect默認與文本的左右有間隔，用這個好看點
        e.Graphics.DrawLine(pen, rect.Left, rect.Bottom, rect.Right, rect.Bottom);
        e.Graphics.DrawLine(pen, rect.Right, rect.Top, rect.Right, rect.Bottom);
        // Centres the text by hand from the measured string size: half the text width is taken
        // from the rectangle's middle (plus one more pixel), and half the text height likewise.
        e.Graphics.DrawString(node.Text, this.ColumnHeadersDefaultCellStyle.Font, Brushes.Black, (rect.Left + rect.Width / 2) - e.Graphics.MeasureString(node.Text, this.ColumnHeadersDefaultCellStyle.Font).Width / 2 - 1, (rect.Top + rect.Height / 2) - e.Graphics.MeasureString(node.Text, this.ColumnHeadersDefaultCellStyle.Font).Height / 2);
        // A parent is drawn only from the cell of its first child, where the rectangle's left edge
        // is that child's left edge. Later siblings skip it.
        if (node.PrevNode == null)
            if (node.Parent != null)
                PaintUnitHeader(node.Parent, e, level - 1);
    }
    protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
    {
        try
        {
            // Row-header cells, and headers with a single layer, get the default painting.
            if (e.ColumnIndex < 0)
            {
                base.OnCellPainting(e);
                return;
            }
            if (_myColHeaderLayerCount == 1)
            {
                base.OnCellPainting(e);
                return;
            }
            // Row index -1 is the column-header row; that cell is painted with leaf
            // myL[ColumnIndex] and then marked handled.
            if (e.RowIndex == -1)
            {
                if (_myColHeaderTreeView != null)
                {
                    if (_myColHeaderLayerCount==0)
                    { this.myNodeLevels(); }
                    this.PaintUnitHeader(this.myL[e.ColumnIndex], e, this._myColHeaderLayerCount);
                    e.Handled = true;
                }
                else
                    base.OnCellPainting(e);
            }
        }
        catch (Exception ex)
        {
            // Any failure while painting is shown to the user instead of being thrown.
            MessageBox.Show(this, ex.Message, "提示");
        }
        // These style settings are applied again after every painted cell.
        EnableHeadersVisualStyles = false;
        this.BackgroundColor = Color.White;
        this.ColumnHeadersDefaultCellStyle.BackColor = Color.FromKnownColor(KnownColor.Control);
        this.RowHeadersDefaultCellStyle.BackColor = Color.White;
    }

    /// <summary>
    /// Wires the grid's events to the handlers in this class and turns on full-row selection.
    /// </summary>
    private void InitializeComponent()
    {
        ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
        this.Tag = "";
        this.SuspendLayout();
        // 
        // dataGridView1
        // 
        this.RowHeadersWidth = 34;
        // 
        // RowTemplate
        // 
        this.RowTemplate.Height = 23;
        this.Scroll += new System.Windows.Forms.ScrollEventHandler(this.this_Scroll);
        this.SizeChanged += new System.EventHandler(this.DDataGrid_SizeChanged);
        this.Resize += new System.EventHandler(this.this_Resize);
        this.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.this_RowPostPaint);
        this.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.this_CellEndEdit);
        this.DataSourceChanged += new System.EventHandler(this.this_DataSourceChanged);
        this.LocationChanged += new System.EventHandler(this.this_LocationChanged);
        this.VisibleChanged += new System.EventHandler(this.this_VisibleChanged);
        this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.SelectionChanged += new System.EventHandler(this.this_SelectionChanged);
        ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
        this.ResumeLayout(false);
        this.AlternatingRowsDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
        this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
    }   
    /// <summary>
    /// 设置列宽
    /// </summary>
    public int ColumnsWidth
    {
        // Sum of the visible column widths plus the row header width, filled in by ColsWidth.
        // FootSize and RepaintBlanks compare it with Width.
        get;
        set;
    }
    /// <summary>
    /// ReBind sets this to 0, and this_SelectionChanged skips its work when the current row equals
    /// it.
    /// </summary>
    public int OldRow
    {
        get;
        set;
    } = -1;
    /// <summary>
    /// 表尾 位置
    /// </summary>
    public int FootTop
    {
        get;
        set;
    }
    /// <summary>
    /// 隐藏表尾
    /// </summary>
    public void HideFoot()
    {
        // Only hides the footer; it stays in the parent's controls.
        if (FootGrid == null)
        { return; }


        FootGrid.Visible = false;
    }
    /// <summary>
    /// 表尾显示
    /// </summary>

    public void ShowFoot()
    {
        if (FootGrid == null)
        { return; }
        FootGrid.Visible = true;
    }
    /// <summary>
    /// 计算表尾是否停止
    /// </summary>
    public bool StopFoot
    {
        get;
        set;
    }
    /// <summary>
    /// 允许排序,默认不排序
    /// </summary>
    public bool AllowSort
    {
        get;
        set;
    }
    /// <summary>
    /// 表尾高度跟随表高度变化
    /// </summary>
    public bool FootHeightResize
    {
        get;
        set;
    } = true;
    /// <summary>
    /// 从左冻结指定列
    /// </summary>
    /// <param name="col">列号</param>

    public void LockFoot(int col)
    {
        // Setting Frozen on a DataGridView column also freezes every column to its left. The index
        // must exist in FootGrid.Columns.
        if (FootGrid == null)
        { return; }

        FootGrid.Columns[col].Frozen = false;
        FootGrid.Columns[col].Frozen = true;
    }
    /// <summary>
    /// 清除脚部
    /// </summary>
    public void FootClear()
    {
        if (FootGrid == null)
        { return; }

        // Blanks every footer caption except those whose text is exactly "合計:".
        foreach (DataGridViewColumn col in FootGrid.Columns)
        {
            if (col.HeaderText != "合計:")
            { col.HeaderText = ""; }
        }
    }
    /// <summary>
    /// 关闭表尾
    /// </summary>

    public void FootClose()
    {
        if (FootGrid == null)
        { return; }

        // Only drops the reference. The control stays in Parent.Controls and the subscribed
        // handlers stay attached, but they return early from now on.
        FootGrid = null;
    }
    /// <summary>
    /// 设定表格各列的排列方式
    /// </summary>
    public void SetAlignment()
    {
        if (this.DataSource == null)
        { return; }

        // DataSource must be a DataTable. Grid columns are matched to table columns by position
        // (Ordinal), not by name.
        DataTable dt = (DataTable)this.DataSource;

        foreach (DataColumn column in dt.Columns)
        {
            try
            {
                // Int32, Int64 and Decimal columns are right-aligned and every other type is
                // left-aligned. An error on one column is ignored and the loop moves on.
                if (column.DataType.Name == "Int32" ||
                    column.DataType.Name == "Int64" ||
                    column.DataType.Name == "Decimal")
                { this.Columns[column.Ordinal].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight; }
                else
                { this.Columns[column.Ordinal].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft; }
            }
            catch
            { }
        }
        this.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

        // AllowSort turns automatic sorting on or off for every column at once.
        if (this.AllowSort)
        {
            foreach (DataGridViewColumn column in this.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }
        }
        else
        {
            foreach (DataGridViewColumn column in this.Columns)
            {
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
            }
        }
    }
    /// <summary>
    /// 绘制行头序号
    /// </summary>
    public void ShowIndex()
    {
        // Each call adds one more subscription of the row-number handler. Row-header selection
        // colours are copied from the row template so that selected rows keep their number
        // readable.
        RowPostPaint += new DataGridViewRowPostPaintEventHandler(this_RowPostPaint);
        RowHeadersDefaultCellStyle.SelectionForeColor = RowTemplate.DefaultCellStyle.SelectionForeColor;
        RowHeadersDefaultCellStyle.SelectionBackColor = RowTemplate.DefaultCellStyle.SelectionBackColor;

    }
    /// <summary>
    /// 处理表格的tab key
    /// </summary>
    public bool IsTabKey
    {
        get;
        set;
    } = true;
    protected override void OnEnter(EventArgs e)
    {
        base.OnEnter(e);
        // FirstOrDefault yields null when the first row has no visible cell, and then no cell
        // becomes current.
        if (this.CurrentCell == null && this.Rows.Count > 0) // as on Windows, the grid taking the focus makes its first cell current; Mono's leaves none
            this.CurrentCell = this.Rows[0].Cells.Cast<DataGridViewCell>().FirstOrDefault(c => c.Visible);
    }
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // An empty grid skips the Enter handling, which reads CurrentCell.
        if (this.Rows.Count == 0)
        {
            return base.ProcessCmdKey(ref msg, keyData);
        }

        if (keyData == Keys.Return)
        {
            // On the last row, Enter sends one more Enter synchronously before the base class
            // handles the original key.
            if (this.CurrentCell.RowIndex == this.Rows.Count - 1)
            {
                if (!_sendingEnter)
                {
                    _sendingEnter = true;
                    try { SendKeys.SendWait("{ENTER}"); }
                    finally { _sendingEnter = false; }
                }
                return base.ProcessCmdKey(ref msg, keyData);
            }
            else
            {
                // On other rows, when IsTabKey is set, Right and then Home (or Shift+Home when not
                // editing) are queued by SendKeys.Send. The base class still processes the
                // original Return.
                if (this.IsCurrentCellInEditMode)
                {
                    if (this.IsTabKey)
                    {
                        SendKeys.Send("{RIGHT}");
                        SendKeys.Send("{HOME}");
                    }
                }
                else
                {
                    if (this.IsTabKey)
                    {
                        SendKeys.Send("{RIGHT}");
                        SendKeys.Send("+{HOME}");
                    }
                }
            }


        }


        return base.ProcessCmdKey(ref msg, keyData);
    }
    /// <summary>
    /// 表尾显示行头
    /// </summary>
    public void FootRowHeadersVisible()
    {
        // No null check here: the footer must already exist.
        FootGrid.RowHeadersVisible = RowHeadersVisible;
    }
    /// <summary>
    /// 表尾数据最后行
    /// </summary>
    public void SetFootValue()
    {
        // Returns before creating a footer when there are no rows, unlike SetFoot.
        if (RowCount == 0)
        { return; }

        if (FootGrid == null)
        { SetFootStyle(); }
        foreach (DataGridViewColumn col in FootGrid.Columns)
        {
            // Each footer caption becomes the trimmed text of the same column in the last row.
            // Null values come out as empty captions, which are centred.
            col.HeaderText = Convert.ToString(Rows[Rows.Count - 1].Cells[col.Index].Value).Trim();
            if (col.HeaderText.ToString().Trim() == "")
            { col.HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter; }
        }
    }
    /// <summary>
    /// 表尾数据
    /// </summary>
    /// <param name="columnText">数据数组 计算项数据</param>

    public void SetFoot(string[] columnText)
    {
        // The footer is created before the row check, so calling this with no rows still builds an
        // empty footer.
        if (FootGrid == null)
        { SetFootStyle(); }
        if (Rows.Count == 0) return;
        this.ColumnText = columnText;
        try
        {
            // columnText needs at least FootGrid.ColumnCount entries. An IndexOutOfRangeException,
            // like any other failure, ends up in the message box.
            for (int x = 0; x < FootGrid.ColumnCount; x++)
            {
                if (columnText[x] != "")
                {
                    // For "(求和)" the column is summed with DataTable.Compute, so the grid column's
                    // Name must match a table column. With values 10.5 and 4.5 and format "N2",
                    // the caption becomes "15.00".
                    FootGrid.Columns[x].HeaderText = RowCount == 0 ? (columnText[x] == "(求和)" ? "没有数据" : columnText[x] + "") : (columnText[x] == "(求和)" ? Convert.ToDecimal((DataSource as DataTable).Compute("SUM(" + Columns[x].Name + ")", "")).ToString(Columns[x].DefaultCellStyle.Format) : columnText[x]);
                }

                if (FootGrid.Columns[x].HeaderText.ToString().Trim() == "")
                {
                    FootGrid.Columns[x].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                }
            }
        }

        catch (Exception ex)
        { MessageBox.Show(ex.Message); }
    }
    /// <summary>
    /// 表尾格式设置
    /// </summary>

    public void SetFootStyle()
    {
        // Each call builds a new footer grid and adds it to Parent, which must be non-null. The
        // handlers below are subscribed again on every call.
        FootGrid = new DataGridView();
        FootGrid.AllowUserToAddRows = false;       
        FootGrid.AllowUserToDeleteRows = false;
        FootGrid.AllowUserToResizeRows = false;
        FootGrid.AllowUserToResizeColumns = false;
        FootGrid.BackgroundColor = BackgroundColor;
        FootGrid.Anchor = Anchor;
        FootGrid.BorderStyle = BorderStyle;
        FootGrid.GridColor = GridColor;
        FootGrid.MultiSelect = false;
        FootGrid.ReadOnly = true;
        FootGrid.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        FootGrid.AllowUserToResizeRows = false;
        FootGrid.ColumnHeadersHeight = ColumnHeadersHeight;

        FootGrid.ScrollBars = ScrollBars.Horizontal;

        FootGrid.ShowCellErrors = false;
        FootGrid.ShowEditingIcon = false;
        FootGrid.ShowRowErrors = false;

        FootGrid.RowHeadersDefaultCellStyle.ForeColor = RowHeadersDefaultCellStyle.ForeColor;
        FootGrid.RowHeadersDefaultCellStyle.BackColor = RowHeadersDefaultCellStyle.BackColor;
        // Added to the same parent, so this grid's Location and Top can be used directly when
        // placing the footer.
        Parent.Controls.Add(FootGrid);
        FootGrid.BringToFront();
        // A top-docked grid gets a top-docked footer, an undocked grid an undocked one, and any
        // other dock style puts the footer at the bottom.
        switch (Dock)
        {
            case DockStyle.Top:
                FootGrid.Dock = DockStyle.Top;
                break;
            case DockStyle.None:
                FootGrid.Dock = DockStyle.None;
                break;
            default:
                FootGrid.Dock = DockStyle.Bottom;
                break;
        }
        FootVisible = true;
        // The two Scroll handlers mirror the horizontal offset in both directions.
        FootGrid.Scroll += new ScrollEventHandler(sgrid_Scroll);
        ColumnWidthChanged += new DataGridViewColumnEventHandler(this_ColumnWidthChanged);
        DataSourceChanged += new EventHandler(this_DataSourceChanged);
        CellEndEdit += new DataGridViewCellEventHandler(this_CellEndEdit);
        SizeChanged += new EventHandler(DDataGrid_SizeChanged);
        Scroll += new ScrollEventHandler(this_Scroll);
        RowPostPaint += new DataGridViewRowPostPaintEventHandler(this_RowPostPaint);
        RowHeadersWidthChanged += new EventHandler(this_RowHeadersWidthChanged);
        SelectionChanged += new EventHandler(this_SelectionChanged);

        VisibleChanged += new EventHandler(this_VisibleChanged);
        LocationChanged += new EventHandler(this_LocationChanged);
        Resize += new EventHandler(this_Resize);
        FootGrid.DoubleClick += new EventHandler(FootGrid_DoubleClick);
        SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        FootGrid.RowHeadersVisible = true;
        FootGrid.RowHeadersWidth = RowHeadersWidth;
        FootGrid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        FootGrid.EnableHeadersVisualStyles = false;
        FootGrid.ColumnHeadersDefaultCellStyle.BackColor = Color.White;
        FootGrid.ColumnHeadersDefaultCellStyle.Font = new Font("SimHei", 9, FontStyle.Regular, GraphicsUnit.Point,
  ((byte)(134)));
        FootGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;

        FootGrid.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        // The footer gets one column per grid column, copying visibility, width and frozen state.
        // Header alignment follows the body alignment so totals line up with the values above
        // them.
        FootGrid.ColumnCount = ColumnCount;
        for (int x = 0; x < FootGrid.ColumnCount; x++)
        {
            FootGrid.Columns[x].Visible = Columns[x].Visible;
            FootGrid.Columns[x].Width = Columns[x].Width;
            FootGrid.Columns[x].SortMode = DataGridViewColumnSortMode.NotSortable;
            if (Columns[x].Frozen)
            {
                FootGrid.Columns[x].Frozen = Columns[x].Frozen;
            }
            FootGrid.Columns[x].HeaderCell.Style.Alignment = Columns[x].DefaultCellStyle.Alignment;
        }
        FootGrid.RowHeadersVisible = RowHeadersVisible;
        // ColumnsWidth is needed before FootSize positions the footer.
        ColsWidth();
        FootSize();
    }
    /// <summary>
    /// 重新绑定表尾绘制
    /// </summary>

    public void ReBind()
    {
        // Returns quietly when there is no source, no footer or no rows.
        if (this.DataSource == null || FootGrid == null)  { return; }
        if (RowCount == 0)
        {  return;  }
        if (FootGrid.ColumnCount != ColumnCount)
        { FootGrid.ColumnCount = ColumnCount; }

        if (FootGrid.Visible && FootGrid.ColumnCount > 0)
        {
            try
            {
                // The offset is reset before the captions are rewritten.
                FootGrid.HorizontalScrollingOffset = 0;
                // ColumnText comes from SetFoot and needs at least ColumnCount entries. Any
                // failure, including a missing ColumnText, is ignored.
                decimal[] sum = new decimal[ColumnText.Length];
                for (int x = 0; x < ColumnCount; x++)
                {
                    if (ColumnText[x] != string.Empty)
                    {
                        if (ColumnText[x] == "(求和)")
                        {
                            for (int y = 0; y < RowCount; y++)
                            {
                                // Sums the grid's own cells rather than calling DataTable.Compute,
                                // with DBNull counted as 0. Values 3, DBNull and 7 give 10.
                                sum[x] += Convert.ToDecimal(this[x, y].Value == DBNull.Value ? 0 : this[x, y].Value);
                            }
                            FootGrid.Columns[x].HeaderText = sum[x].ToString(Columns[x].DefaultCellStyle.Format);
                        }
                        else
                        {
                            FootGrid.Columns[x].HeaderText = ColumnText[x];
                        }
                    }
                }
            }
            catch
            { }
        }
        FootSize();
        // Resets the marker that this_SelectionChanged compares with the current row.
        OldRow = 0;
    }
    /// <summary>
    /// 表尾右移
    /// </summary>

    private void sgrid_Scroll(object sender, ScrollEventArgs e)
    {
        if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
        {
            // Double buffering is on only while the body is moved to follow the footer's
            // horizontal scroll.
            DoubleBuffered = true;
            HorizontalScrollingOffset = e.NewValue;
            DoubleBuffered = false;
        }
    }
    /// <summary>
    /// 表体右移
    /// </summary>

    private void this_Scroll(object sender, ScrollEventArgs e)
    {
        if (FootGrid != null && e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
        {
            // A horizontal scroll of the body moves the footer by the same offset.
            FootGrid.HorizontalScrollingOffset = HorizontalScrollingOffset;
        }
    }
    private void this_DataSourceChanged(object sender, EventArgs e)
    {
        // A new data source triggers a recalculation of the footer totals.
        ReBind();
    }
    private void this_RowHeadersWidthChanged(object sender, EventArgs e)
    {
        if (FootGrid == null)
        { return; }
        // Keeps the footer's row header exactly as wide as the body's, so the footer columns stay
        // aligned.
        FootGrid.RowHeadersWidth = RowHeadersWidth;
        FootSize();
    }

    private void DDataGrid_SizeChanged(object sender, EventArgs e)
    {
        if (FootGrid == null || this == null)
        { return; }
        FootSize();
    }

    private void this_Resize(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Showing the footer again rebuilds its markers from the DataTable through
    /// Gradients.DataHelper.BuildColumnMarkers, passing the name of grid column 1, so the grid
    /// needs at least two columns.
    /// </summary>
    private void FootGrid_DoubleClick(object sender, EventArgs e)
    {
        FootGrid.Visible = true;
        //表尾
        string[] sumColText;
        sumColText = new Gradients.DataHelper().BuildColumnMarkers((DataTable)DataSource, Columns[1].Name);
        SetFoot(sumColText);
        FootSize();
    }

    private void this_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
    {
        // Copies the resized width to the footer column with the same index, then recomputes the
        // total width and the footer's place.
        if (FootGrid != null && FootGrid.Visible && FootGrid.ColumnCount > 0)
        {
            FootGrid.HorizontalScrollingOffset = HorizontalScrollingOffset;
            FootGrid.Columns[e.Column.Index].Width = e.Column.Width;
            ColsWidth();
            FootSize();
        }
    }

    private void this_CellEndEdit(object sender, DataGridViewCellEventArgs e)
    {

    }

    public void ColsWidth()
    {
        // Example: visible columns of 100 and 80 and a 34-pixel row header give 214. Hidden
        // columns are not counted.
        int ColsWidth = 0;
        for (int i = 0; i < Columns.Count; i++)
        {
            if (Columns[i].Visible)
            {
                ColsWidth = ColsWidth + Columns[i].Width;
            }
        }
        if (RowHeadersVisible)
        { ColsWidth = ColsWidth + RowHeadersWidth; }

        ColumnsWidth = ColsWidth;
    }

    public void FootSize()
    {
        try
        {
            if (FootGrid == null || this == null)
            { return; }
            // A hidden footer is left where it is.
            if (!FootGrid.Visible) { return; }
            ColsWidth();

            FootGrid.ColumnHeadersHeight = RowTemplate.Height;
            int height = RowTemplate.Height;

            int mod = (Height - ColumnHeadersHeight) % height;

            if (FootHeightResize)
            {
                if (Rows.Count > 0)
                { height = Rows[0].Height; }
                if (ColumnsWidth > Width)
                {
                    // With FootHeightResize, the footer takes one row height plus the pixels left
                    // over after whole rows. Height 300, header 23 and rows of 23 give 23 + 277 %
                    // 23 = 24. When the columns are wider than the grid, 16 more pixels are set
                    // aside first: 23 + 261 % 23 = 31.
                    FootGrid.ColumnHeadersHeight = height + (Height - ColumnHeadersHeight - 16) % height;
                }
                else
                {
                    FootGrid.ColumnHeadersHeight = height + (Height - ColumnHeadersHeight) % height;
                }

            }
            FootGrid.Height = FootGrid.ColumnHeadersHeight;

            // The footer is made 2 pixels narrower than the grid when every row is displayed, and
            // 17 narrower otherwise.
            if (DisplayedRowCount(false) == RowCount)
            { FootGrid.Width = Width - 2; }
            else
            { FootGrid.Width = Width - 17; }

            // The footer sits on the grid's bottom edge, raised by the same 16 pixels when the
            // columns are wider than the grid.
            if (ColumnsWidth > Width)
            {
                FootGrid.Location = new Point(Location.X + 1, Top + Height - FootGrid.Height - 16);
            }
            else
            {
                FootGrid.Location = new Point(Location.X + 1, Top + Height - FootGrid.Height);
            }

        }
        catch
        { }
    }
    /// <summary>
    /// 表体选择行改变
    /// </summary>
    void this_SelectionChanged(object sender, EventArgs e)
    {
        if (FootGrid != null)
        {
            // StopFoot keeps the footer shown and skips the scroll-position check.
            if (StopFoot)
            {
                FootGrid.Visible = true;
                return;
            }
            if (RowCount == 0)
            { return; }
            if (OldRow == CurrentCell.RowIndex)
            { return; }
            // The footer is hidden once the last row is in view. With 50 rows, 10 displayed and 40
            // as the first displayed row, the sum is 50, so the footer hides.
            if (DisplayedRowCount(false) + FirstDisplayedCell.RowIndex == RowCount)
            {
                FootGrid.Visible = false;
            }
            else
            {
                FootGrid.Visible = true;
            }
        }
    }

    private void this_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
    {
        // The number is right-aligned in a box 4 pixels narrower than the row header, and the text
        // is blank when row headers are hidden.
        Rectangle rectangle = new Rectangle(e.RowBounds.Location.X,
              e.RowBounds.Location.Y,
              RowHeadersWidth - 4,
              e.RowBounds.Height);

        // Rows are numbered from 1, so row index 0 shows "1".
        TextRenderer.DrawText(e.Graphics,
                        (RowHeadersVisible ? (e.RowIndex + 1).ToString() : ""),
                        RowHeadersDefaultCellStyle.Font, rectangle, RowHeadersDefaultCellStyle.ForeColor,
                        TextFormatFlags.Right | TextFormatFlags.VerticalCenter);

        // The row colours and full-row selection are applied again on every row paint.
        this.AlternatingRowsDefaultCellStyle.BackColor = Color.FromArgb(188, 240, 209);
        this.DefaultCellStyle.SelectionBackColor = Color.FromArgb(255, 255, 192);
        this.DefaultCellStyle.SelectionForeColor = Color.FromArgb(0, 0, 0);
        this.RowsDefaultCellStyle.BackColor = Color.FromArgb(255, 255, 255);
        SelectionMode = DataGridViewSelectionMode.FullRowSelect;
    }

    /// <summary>
    /// 表格的位置改变
    /// </summary>
    private void this_LocationChanged(object sender, EventArgs e)
    {
    }
    /// <summary>
    /// 表格的可见性改变
    /// </summary>

    private void this_VisibleChanged(object sender, EventArgs e)
    {
        if (FootGrid != null)
        {
            // The footer is shown and hidden together with the grid.
            FootGrid.Visible = Visible;
            FootSize();
        }
    }
    /// <summary>
    /// 表格的滚动
    /// </summary>
    /// <param name="e"></param>
    protected override void OnScroll(ScrollEventArgs e)
    {
        base.OnScroll(e);
        if (e.ScrollOrientation == ScrollOrientation.HorizontalScroll)
        {
            // A horizontal scroll only repaints the blank area, using a Graphics made from the
            // window handle, and leaves the footer as it is.
            RepaintBlanks(null);
            return;
        }
        if (FootGrid == null)
        {
            return;
        }
        // The footer is hidden when NewValue plus the number of fully displayed rows reaches the
        // row count, and shown otherwise.
        if (e.NewValue + DisplayedRowCount(false) == Rows.Count)
        {
            FootGrid.Visible = false;
        }
        else
        {
            FootGrid.Visible = true;
        }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);
        RepaintBlanks(e);
    }

    private void RepaintBlanks(PaintEventArgs e)
    {
        if (FootGrid != null)
        {
            // A footer at least two template rows high is run through FootSize again before the
            // blank area is drawn.
            if (FootGrid.Height >= RowTemplate.Height * 2)
            {
                FootSize();//重绘空白
            }
        }
        // Nothing is drawn when the rows already fill the control, checked first with the template
        // height and then with the last row's height.
        if (Rows.Count * RowTemplate.Height + ColumnHeadersHeight >= Height)
        {
            return;
        }

        int height = RowTemplate.Height;
        if (Rows.Count > 0)
        {
            height = Rows[Rows.Count - 1].Height;
        }

        if (Rows.Count * height + ColumnHeadersHeight > Height)
        {
            return;
        }

        Graphics g;

        if (e == null)
        {
            // Without PaintEventArgs, a Graphics is made from the handle and disposed at the end.
            g = Graphics.FromHwnd(Handle);
        }
        else
        {
            g = e.Graphics;
        }

        int y = ColumnHeadersHeight;
        if (RowCount > 0)
        {
            // Drawing starts just below the last row, or just below the header when there are no
            // rows.
            y = GetRowDisplayRectangle(Rows.Count - 1, true).Location.Y + Rows[Rows.Count - 1].Height;
        }
        int FrozenWidth = 0;
        int VisibleWidth = 0;
        foreach (DataGridViewColumn col in Columns)
        {
            if (col.Frozen)
            { FrozenWidth += col.Width; }
            if (col.Visible)
            { VisibleWidth += col.Width; }
        }
        SolidBrush brush = new SolidBrush(GridColor);

        Pen pen = new Pen(brush);
        //define first point of line
        Point x1 = new Point(4, y);
        //define second point of line
        Point x2 = new Point(4 + Width, y);

        // Number of whole rows that fit in the remaining space. Height 300, header 23 and five
        // 23-pixel rows give (300 - 23 - 115) / 23 = 7, so eight lines are drawn, one for each row
        // value from 0 to 7.
        int rowCountX = (Height - ColumnHeadersHeight) / height;
        if (RowCount > 0)
        { rowCountX = (Height - ColumnHeadersHeight - Rows.Count * height) / height; }
        g.FillRectangle(Brushes.White, new Rectangle(4, (y), Width - RowHeadersWidth, (y + rowCountX * height)));

        int x = rowCountX;

        for (int row = 0; row <= x; row++)
        {
            x1 = new Point(0, y + row * height);
            x2 = new Point(VisibleWidth + RowHeadersWidth, y + row * height);
            if (FootGrid != null)
            {
                // Horizontal lines stop before they would reach the footer's top edge.
                if (y + row * height > FootGrid.Top)
                {
                    break;
                }
            }

            g.DrawLine(pen, x1, x2);
        }

        int colLeft = 0;
        int heightScrollbar = 0;
        if (ColumnsWidth > this.Width)
        { heightScrollbar = 16; }
        int rows = y + rowCountX * height - heightScrollbar;

        // Vertical lines run down to the grid's bottom, less the 16 pixels kept when the columns
        // are wider than the grid.
        rows = this.Height - heightScrollbar;

        for (int col = 0; col < Columns.Count; col++)
        {
            colLeft = GetColumnDisplayRectangle(col, true).Location.X - 1;
            if (Columns[col].Displayed)
            {
                if (Columns[col].Frozen)
                {
                    x1 = new Point(colLeft, y);
                    x2 = new Point(colLeft, rows);
                }
                else
                {
                    // Lines for scrolled columns are placed only to the right of the frozen area
                    // and the row header.
                    if (colLeft >= FrozenWidth + RowHeadersWidth)
                    {
                        x1 = new Point(colLeft, y);
                        x2 = new Point(colLeft, rows);
                    }
                }
                g.DrawLine(pen, x1, x2);
            }
        }
        // The closing line is drawn at the right end of the visible columns, moved right by the
        // row header width when the row header is shown.
        if (RowHeadersVisible)
        {
            x1 = new Point(VisibleWidth + RowHeadersWidth, y);
            x2 = new Point(VisibleWidth + RowHeadersWidth, rows);
        }
        else
        {
            x1 = new Point(VisibleWidth, y);
            x2 = new Point(VisibleWidth, rows);
        }
        g.DrawLine(pen, x1, x2);
        pen.Dispose();
        brush.Dispose();
        if (e == null)
        {
            g.Dispose();
        }

    }

}
