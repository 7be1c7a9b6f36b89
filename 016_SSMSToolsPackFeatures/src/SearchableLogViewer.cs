/*
 * A Windows Forms control pairs a list of entries with a preview pane, which holds a strip of
 * PreviewControl tiles above a read-only body text box. A tile is picked by clicking the strip or
 * by pressing Left or Right in the grid. Picking hides every other tile's footer and shows the
 * tile's caption and its stored body, with every match of searchPattern highlighted. The one
 * visible footer is the shared state that marks the current tile. Double-click or Enter in the
 * grid passes the row's second-column value to viewSearchHandler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class SearchableLogViewer : UserControl
{
    /// <summary>
    /// Body text keyed by each tile's GetHashCode(); SetPageText reads it and ResetViews clears it.
    /// </summary>
    readonly Dictionary<int, string> titleUrlMap = new Dictionary<int, string>();
    private Action<String> viewSearchHandler;
    private Regex searchPattern;
    /// <summary>
    /// True only while GetSelectedWebPanel moves focus to the grid.
    /// </summary>
    private bool addingInProgress = false;

    private IContainer components;
    private DataGridView dataGridView1;
    private DataGridViewTextBoxColumn titleColumn;
    private DataGridViewTextBoxColumn infoColumn;
    private Label emptyLabel;
    private Panel captionPanel;
    private TextBox searchTextBox;
    private SplitContainer splitContainer;
    private RichTextBox bodyTextBox;
    private Panel webBrowserPanel;
    private TextBox pageSearchBox;
    private DataGridViewImageColumn iconColumn;

    public SearchableLogViewer()
    {
        InitializeComponent();
    }

    public void ResetViews()
    {
        titleUrlMap.Clear();
        webBrowserPanel.Controls.Clear();
        searchTextBox.Text = "";
        bodyTextBox.Text = "";
        pageSearchBox.Text = "";
        dataGridView1.Rows.Clear();
    }

    /// <summary>
    /// GetSelectedWebPanel is called only to move focus to the grid; its result is discarded and
    /// the sender is shown instead.
    /// </summary>
    private void webPanel_Selected(object sender, EventArgs e)
    {
        GetSelectedWebPanel();
        var webPanel = sender as PreviewControl;
        SetPageText(webPanel);
    }

    void SetPageText(PreviewControl page)
    {
        if (page == null)
            return;

        // Every tile's footer is hidden and only the picked tile's is shown, so exactly one tile
        // has a visible footer at a time.
        webBrowserPanel.Controls.OfType<PreviewControl>()
            .ToList().ForEach(x => x.HideFooter());
        page.ShowFooter();

        searchTextBox.Text = page.GetCaption();
        var bodyText = "";
        // A tile with no entry leaves bodyText null.
        titleUrlMap.TryGetValue(page.GetHashCode(), out bodyText);
        bodyTextBox.Text = bodyText;

        if (searchPattern == null)
            return;

        // Colours are reset over the whole text first, so highlights from the previous tile or
        // pattern do not remain.
        bodyTextBox.SelectAll();
        bodyTextBox.SelectionBackColor = Color.White;
        bodyTextBox.SelectionColor = Color.Black;
        foreach (Match match in searchPattern.Matches(bodyTextBox.Text))
        {
            bodyTextBox.Select(match.Index, match.Length);
            bodyTextBox.SelectionBackColor = Color.DarkRed;
            bodyTextBox.SelectionColor = Color.WhiteSmoke;
        }
        // Collapsing the selection to the start keeps the last match from staying selected.
        bodyTextBox.Select(0, 0);
        bodyTextBox.SelectionBackColor = Color.White;
        bodyTextBox.SelectionColor = Color.Black;
    }

    private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex < 0)
            return;
        // Column 1 is infoColumn; a RowIndex of -1 is the header row.
        var link = ((DataGridView)sender)[1, e.RowIndex].Value.ToString();
        viewSearchHandler(link);
    }

    private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            var grid = sender as DataGridView;
            // Enter acts only when the current cell is in the first column.
            if (grid.CurrentCell == null
                 || grid.CurrentCell.ColumnIndex != 0
                 || grid.CurrentCell.RowIndex < 0)
                return;
            var link = grid[1, grid.CurrentRow.Index].Value.ToString();
            viewSearchHandler(link);
        }
    }

    private void dataGridView1_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
        {
            var webPanels = webBrowserPanel.Controls.OfType<PreviewControl>().ToList();
            if (webPanels.Count <= 1)
                return;

            var focusedPanel = webPanels.Where(x => x.IsFooterVisible()).FirstOrDefault();

            // With no visible footer, navigation starts from index 0. Left and Right wrap around:
            // with 3 tiles, Left from 0 gives 2 and Right from 2 gives 0.
            int firstTabIndex = focusedPanel == null ? 0 : focusedPanel.GetIndex();

            if (e.KeyCode == Keys.Left)
            {
                firstTabIndex = firstTabIndex > 0 ? firstTabIndex - 1 : webPanels.Count - 1;
            }
            else
            {
                firstTabIndex = firstTabIndex < webPanels.Count - 1 ? firstTabIndex + 1 : 0;
            }

            var newFocusedPanel = webPanels.Where(x => x.GetIndex() == firstTabIndex).FirstOrDefault();
            SetPageText(newFocusedPanel);

            if (this.webBrowserPanel.HorizontalScroll == null)
                return;
            var currIndex = newFocusedPanel.GetIndex();
            // Tiles are taken as equal width with a 5 px gap. Width 100 and index 3 scroll to
            // 3*105 - 52 = 263.
            var currPageWidth = webPanels[0].Width + 5;
            this.webBrowserPanel.AutoScrollPosition = new Point(currIndex * currPageWidth - currPageWidth / 2, 0);
        }
        else if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            // Marking Enter handled stops the grid's own Enter handling, so the current row is
            // still the one KeyUp reads.
            e.Handled = true;
        }
    }

    private void webBrowserPanel_MouseClick(object sender, MouseEventArgs e)
    {
        var pageSelected = GetSelectedWebPanel();
        SetPageText(pageSelected);
    }

    /// <summary>
    /// Returns the tile with a visible footer, or the tile at index 0 when none is visible. Focus
    /// moves to the grid so that arrow keys reach dataGridView1_KeyDown.
    /// </summary>
    private PreviewControl GetSelectedWebPanel()
    {
        addingInProgress = true;
        var activePage = webBrowserPanel.Controls.OfType<PreviewControl>()
            .Where(x => x.IsFooterVisible()).FirstOrDefault();
        var index = activePage == null ? 0 : activePage.GetIndex();

        dataGridView1.Select();
        addingInProgress = false;

        var selectedPage = webBrowserPanel.Controls.OfType<PreviewControl>()
            .Where(x => x.GetIndex() == index).FirstOrDefault();
        return selectedPage;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The grid shows the title and info columns with emptyLabel docked beneath it. The top-docked,
    /// auto-scrolling webBrowserPanel holds the tiles above bodyTextBox.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        this.dataGridView1 = new DataGridView();
        this.titleColumn = new DataGridViewTextBoxColumn();
        this.infoColumn = new DataGridViewTextBoxColumn();
        this.emptyLabel = new Label();
        this.captionPanel = new Panel();
        this.searchTextBox = new TextBox();
        this.splitContainer = new SplitContainer();
        this.bodyTextBox = new RichTextBox();
        this.webBrowserPanel = new Panel();
        this.pageSearchBox = new TextBox();
        this.iconColumn = new DataGridViewImageColumn();
        ((ISupportInitialize)(this.dataGridView1)).BeginInit();
        this.captionPanel.SuspendLayout();
        ((ISupportInitialize)(this.splitContainer)).BeginInit();
        this.splitContainer.Panel1.SuspendLayout();
        this.splitContainer.Panel2.SuspendLayout();
        this.splitContainer.SuspendLayout();
        this.SuspendLayout();
        // 
        // dataGridView1
        // 
        this.dataGridView1.AllowUserToAddRows = false;
        this.dataGridView1.AllowUserToDeleteRows = false;
        this.dataGridView1.AllowUserToResizeRows = false;
        this.dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
        this.dataGridView1.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
        this.dataGridView1.BackgroundColor = Color.White;
        this.dataGridView1.BorderStyle = BorderStyle.None;
        this.dataGridView1.CausesValidation = false;
        this.dataGridView1.ColumnHeadersHeight = 21;
        this.dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
            this.titleColumn,
            this.infoColumn});
        dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = SystemColors.Window;
        dataGridViewCellStyle1.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
        this.dataGridView1.DefaultCellStyle = dataGridViewCellStyle1;
        this.dataGridView1.Dock = DockStyle.Fill;
        this.dataGridView1.Location = new Point(0, 0);
        this.dataGridView1.MultiSelect = false;
        this.dataGridView1.Name = "dataGridView1";
        this.dataGridView1.ReadOnly = true;
        this.dataGridView1.RowHeadersVisible = false;
        this.dataGridView1.RowTemplate.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.dataGridView1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.dataGridView1.Size = new Size(300, 348);
        this.dataGridView1.TabIndex = 2;
        this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
        this.dataGridView1.RowEnter += new DataGridViewCellEventHandler(this.dataGridView1_RowEnter);
        this.dataGridView1.KeyDown += new KeyEventHandler(this.dataGridView1_KeyDown);
        this.dataGridView1.KeyUp += new KeyEventHandler(this.dataGridView1_KeyUp);
        // 
        // titleColumn
        // 
        this.titleColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        this.titleColumn.HeaderText = "Title";
        this.titleColumn.Name = "titleColumn";
        this.titleColumn.ReadOnly = true;
        // 
        // infoColumn
        // 
        this.infoColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
        this.infoColumn.HeaderText = "Info";
        this.infoColumn.Name = "infoColumn";
        this.infoColumn.ReadOnly = true;
        this.infoColumn.Width = 86;
        // 
        // emptyLabel
        // 
        this.emptyLabel.BackColor = Color.White;
        this.emptyLabel.Dock = DockStyle.Bottom;
        this.emptyLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.emptyLabel.ForeColor = Color.DarkRed;
        this.emptyLabel.Location = new Point(0, 348);
        this.emptyLabel.Name = "emptyLabel";
        this.emptyLabel.Size = new Size(300, 150);
        this.emptyLabel.TabIndex = 3;
        this.emptyLabel.Text = "No entries to show.";
        this.emptyLabel.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // captionPanel
        // 
        this.captionPanel.BackColor = Color.Black;
        this.captionPanel.Controls.Add(this.searchTextBox);
        this.captionPanel.Dock = DockStyle.Top;
        this.captionPanel.Location = new Point(0, 26);
        this.captionPanel.Name = "captionPanel";
        this.captionPanel.Size = new Size(492, 39);
        this.captionPanel.TabIndex = 21;
        // 
        // searchTextBox
        // 
        this.searchTextBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
        this.searchTextBox.BackColor = SystemColors.Window;
        this.searchTextBox.BorderStyle = BorderStyle.None;
        this.searchTextBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
        this.searchTextBox.ForeColor = Color.FromArgb(0, 102, 204);
        this.searchTextBox.Location = new Point(0, 1);
        this.searchTextBox.Multiline = true;
        this.searchTextBox.Name = "searchTextBox";
        this.searchTextBox.ReadOnly = true;
        this.searchTextBox.Size = new Size(492, 37);
        this.searchTextBox.TabIndex = 22;
        this.searchTextBox.TextAlign = HorizontalAlignment.Center;
        // 
        // splitContainer
        // 
        this.splitContainer.BorderStyle = BorderStyle.FixedSingle;
        this.splitContainer.Dock = DockStyle.Fill;
        this.splitContainer.Location = new Point(0, 0);
        this.splitContainer.Name = "splitContainer";
        // 
        // splitContainer.Panel1
        // 
        this.splitContainer.Panel1.Controls.Add(this.dataGridView1);
        this.splitContainer.Panel1.Controls.Add(this.emptyLabel);
        // 
        // splitContainer.Panel2
        // 
        this.splitContainer.Panel2.BackColor = Color.OldLace;
        this.splitContainer.Panel2.Controls.Add(this.bodyTextBox);
        this.splitContainer.Panel2.Controls.Add(this.captionPanel);
        this.splitContainer.Panel2.Controls.Add(this.webBrowserPanel);
        this.splitContainer.Panel2.Controls.Add(this.pageSearchBox);
        this.splitContainer.Size = new Size(800, 500);
        this.splitContainer.SplitterDistance = 302;
        this.splitContainer.TabIndex = 24;
        // 
        // bodyTextBox
        // 
        this.bodyTextBox.BackColor = SystemColors.Window;
        this.bodyTextBox.BorderStyle = BorderStyle.None;
        this.bodyTextBox.Dock = DockStyle.Fill;
        this.bodyTextBox.Font = new Font("Consolas", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
        this.bodyTextBox.Location = new Point(0, 65);
        this.bodyTextBox.Name = "bodyTextBox";
        this.bodyTextBox.ReadOnly = true;
        this.bodyTextBox.Size = new Size(492, 433);
        this.bodyTextBox.TabIndex = 23;
        this.bodyTextBox.Text = "";
        this.bodyTextBox.WordWrap = false;
        // 
        // webBrowserPanel
        // 
        this.webBrowserPanel.AutoScroll = true;
        this.webBrowserPanel.BackColor = Color.LightGray;
        this.webBrowserPanel.Dock = DockStyle.Top;
        this.webBrowserPanel.Location = new Point(0, 0);
        this.webBrowserPanel.Name = "webBrowserPanel";
        this.webBrowserPanel.Size = new Size(492, 26);
        this.webBrowserPanel.TabIndex = 20;
        this.webBrowserPanel.TabStop = true;
        this.webBrowserPanel.MouseClick += new MouseEventHandler(this.webBrowserPanel_MouseClick);
        // 
        // pageSearchBox
        // 
        this.pageSearchBox.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
            | AnchorStyles.Left)
            | AnchorStyles.Right)));
        this.pageSearchBox.BackColor = SystemColors.Window;
        this.pageSearchBox.Location = new Point(0, 65);
        this.pageSearchBox.Multiline = true;
        this.pageSearchBox.Name = "pageSearchBox";
        this.pageSearchBox.ScrollBars = ScrollBars.Both;
        this.pageSearchBox.Size = new Size(492, 433);
        this.pageSearchBox.TabIndex = 24;
        this.pageSearchBox.Visible = false;
        // 
        // iconColumn
        // 
        this.iconColumn.HeaderText = "";
        this.iconColumn.ImageLayout = DataGridViewImageCellLayout.Zoom;
        this.iconColumn.Name = "iconColumn";
        this.iconColumn.ReadOnly = true;
        this.iconColumn.Resizable = DataGridViewTriState.False;
        this.iconColumn.ToolTipText = "Preview";
        this.iconColumn.Width = 24;
        // 
        // SearchableLogViewer
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.Controls.Add(this.splitContainer);
        this.Name = "SearchableLogViewer";
        this.Size = new Size(800, 500);
        ((ISupportInitialize)(this.dataGridView1)).EndInit();
        this.captionPanel.ResumeLayout(false);
        this.captionPanel.PerformLayout();
        this.splitContainer.Panel1.ResumeLayout(false);
        this.splitContainer.Panel2.ResumeLayout(false);
        this.splitContainer.Panel2.PerformLayout();
        ((ISupportInitialize)(this.splitContainer)).EndInit();
        this.splitContainer.ResumeLayout(false);
        this.ResumeLayout(false);
    }
}
