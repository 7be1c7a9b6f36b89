/*
 * Shows search results as a grid beside a detail pane that holds a strip of preview entries, a
 * title box and a read-only text view. Picking a preview, either by clicking it or by pressing one
 * of two keys on the grid, shows that preview's details panel. It also loads the preview's title
 * and the text stored under its hash code, then marks every match of the highlight pattern.
 * Double-clicking the first grid column, or pressing one chosen key on it, hands a row value to
 * the open callback. Clicks on previews move focus back to the grid, so the grid's key handlers
 * keep driving navigation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class SearchResultsControl : UserControl
{
    /// <summary>
    /// Preview text keyed by each preview control's GetHashCode, so lookups only work for the same
    /// control instances.
    /// </summary>
    private Dictionary<int, string> entryTexts;

    /// <summary>
    /// Receives the value read from a grid row when the user opens a result.
    /// </summary>
    private Action<string> openItem;

    /// <summary>
    /// When null, SelectEntry shows the text without any highlighting.
    /// </summary>
    private Regex highlightPattern;

    private bool selectionRequested;

    private IContainer components;

    private DataGridView resultsGrid;

    private DataGridViewTextBoxColumn textColumn;

    private DataGridViewTextBoxColumn infoColumn;

    private Label messageLabel;

    private Panel titlePanel;

    private TextBox titleTextBox;

    private SplitContainer splitContainer;

    private RichTextBox contentTextBox;

    private Panel entriesPanel;

    private TextBox detailsTextBox;

    private DataGridViewImageColumn imageColumn;

    public SearchResultsControl()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Empties the stored texts, grid rows, preview strip and all three text boxes.
    /// </summary>
    public void ClearAll()
    {
        entryTexts.Clear();
        resultsGrid.Rows.Clear();
        this.entriesPanel.Controls.Clear();
        titleTextBox.Text = "";
        this.contentTextBox.Text = "";
        this.detailsTextBox.Text = "";
    }

    private void Entry_Click(object sender, EventArgs e)
    {
        // Called first to move focus to the grid; its returned preview is ignored in favour of the
        // clicked sender.
        this.GetSelectedEntry();
        ImagePreviewControl entry = sender as ImagePreviewControl;
        this.SelectEntry(entry);
    }

    private void SelectEntry(ImagePreviewControl entry)
    {
        if (entry == null)
        {
            return;
        }
        // Collapses every preview's details panel first, so at most one shows it after this call.
        this.entriesPanel.Controls.OfType<ImagePreviewControl>().ToList().ForEach(item => item.HideDetailsPanel());
        entry.ShowDetailsPanel();
        titleTextBox.Text = entry.GetTitle();
        string text = "";
        // A preview with no stored text leaves text at TryGetValue's default.
        entryTexts.TryGetValue(entry.GetHashCode(), out text);
        this.contentTextBox.Text = text;
        if (highlightPattern == null)
        {
            return;
        }
        // Paints all text in the base colours before marking matches, so only the current matches
        // stand out.
        this.contentTextBox.SelectAll();
        this.contentTextBox.SelectionBackColor = Color.White;
        this.contentTextBox.SelectionColor = Color.Black;
        foreach (Match match in highlightPattern.Matches(this.contentTextBox.Text))
        {
            this.contentTextBox.Select(match.Index, match.Length);
            this.contentTextBox.SelectionBackColor = Color.DarkRed;
            this.contentTextBox.SelectionColor = Color.WhiteSmoke;
        }
        // Collapses the selection and resets the colours so later selections use the base colours,
        // not the match colours.
        this.contentTextBox.Select(IntConstants.fl(0), IntConstants.fl(0));
        this.contentTextBox.SelectionBackColor = Color.White;
        this.contentTextBox.SelectionColor = Color.Black;
    }

    private void Grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
    {
        // Acts only on the first column; the value passed on is read from a named column of the
        // same row.
        if (e.ColumnIndex != 0 || e.RowIndex < IntConstants.fl(0))
        {
            return;
        }
        string value = (sender as DataGridView)[StringTable.fh(7547), e.RowIndex].Value.ToString();
        openItem.Invoke(value);
    }

    private void Grid_KeyUp(object sender, KeyEventArgs e)
    {
        // Opens the current row with this key; Grid_KeyDown marks the same key handled, which
        // suppresses the grid's own reaction to it.
        if ((int)e.KeyCode == IntConstants.fl(21))
        {
            DataGridView grid = sender as DataGridView;
            if (grid.CurrentCell == null || grid.CurrentCell.ColumnIndex != 0 || grid.CurrentCell.RowIndex < IntConstants.fl(0))
            {
                return;
            }
            string value = grid[StringTable.fh(6795), grid.CurrentRow.Index].Value.ToString();
            openItem.Invoke(value);
        }
    }

    private void Grid_KeyDown(object sender, KeyEventArgs e)
    {
        // These two keys step through the previews and wrap around at each end. Stepping back from
        // the lowest index goes to the last entry, and stepping forward from the last entry goes
        // back to the first.
        if ((int)e.KeyCode == IntConstants.fl(152) || (int)e.KeyCode == IntConstants.fl(83))
        {
            List<ImagePreviewControl> entries = this.entriesPanel.Controls.OfType<ImagePreviewControl>().ToList();
            if (entries.Count <= IntConstants.fl(1))
            {
                return;
            }
            ImagePreviewControl selected = entries.Where(item => item.IsDetailsVisible()).FirstOrDefault();
            // With no preview showing details, stepping starts from the fallback index.
            int index = selected == null ? IntConstants.fl(0) : selected.GetIndex();
            if ((int)e.KeyCode == IntConstants.fl(152))
            {
                if (index > IntConstants.fl(0))
                {
                    index = index - IntConstants.fl(1);
                }
                else
                {
                    index = entries.Count - IntConstants.fl(1);
                }
            }
            else if (index < entries.Count - IntConstants.fl(1))
            {
                index = index + IntConstants.fl(1);
            }
            else
            {
                index = IntConstants.fl(0);
            }
            ImagePreviewControl target = entries.Where(item => item.GetIndex() == index).FirstOrDefault();
            this.SelectEntry(target);
            if (this.entriesPanel.HorizontalScroll != null)
            {
                int position = target.GetIndex();
                // Spacing per preview is the first preview's width plus a margin. The strip is
                // scrolled to that spacing times the index, less a fraction of one spacing, so the
                // target is not flush against the edge.
                int width = entries[IntConstants.fl(0)].Width + IntConstants.fl(17);
                this.entriesPanel.AutoScrollPosition = new Point(position * width - width / IntConstants.fl(4), IntConstants.fl(0));
            }
        }
        else if ((int)e.KeyCode == IntConstants.fl(21))
        {
            e.Handled = IntConstants.fl(1) != 0;
        }
    }

    private void EntriesPanel_MouseClick(object sender, MouseEventArgs e)
    {
        // Re-selects the preview whose details are already shown, after focus has moved to the
        // grid.
        ImagePreviewControl entry = this.GetSelectedEntry();
        this.SelectEntry(entry);
    }

    private ImagePreviewControl GetSelectedEntry()
    {
        // Focusing the grid keeps Grid_KeyDown receiving the navigation keys after a mouse click.
        // The method returns the preview whose details are visible, or the one at the fallback
        // index.
        this.selectionRequested = IntConstants.fl(1) != 0;
        ImagePreviewControl selected = this.entriesPanel.Controls.OfType<ImagePreviewControl>().Where(item => item.IsDetailsVisible()).FirstOrDefault();
        int index = selected == null ? IntConstants.fl(0) : selected.GetIndex();
        resultsGrid.Select();
        return this.entriesPanel.Controls.OfType<ImagePreviewControl>().Where(item => item.GetIndex() == index).FirstOrDefault();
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
    /// Builds the layout with layout suspended until the end. The grid and message label go in
    /// Panel1, and the text view, title panel, preview strip and hidden details box go in Panel2.
    /// It also wires the grid and strip events.
    /// </summary>
    private void InitializeComponent()
    {
        DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
        resultsGrid = new DataGridView();
        textColumn = new DataGridViewTextBoxColumn();
        infoColumn = new DataGridViewTextBoxColumn();
        messageLabel = new Label();
        titlePanel = new Panel();
        titleTextBox = new TextBox();
        splitContainer = new SplitContainer();
        this.contentTextBox = new RichTextBox();
        this.entriesPanel = new Panel();
        this.detailsTextBox = new TextBox();
        this.imageColumn = new DataGridViewImageColumn();
        ((ISupportInitialize)resultsGrid).BeginInit();
        titlePanel.SuspendLayout();
        splitContainer.Panel1.SuspendLayout();
        splitContainer.Panel2.SuspendLayout();
        splitContainer.SuspendLayout();
        this.SuspendLayout();
        resultsGrid.AllowUserToAddRows = IntConstants.fl(0) != 0;
        resultsGrid.AllowUserToDeleteRows = IntConstants.fl(0) != 0;
        resultsGrid.AllowUserToResizeRows = IntConstants.fl(0) != 0;
        resultsGrid.BackgroundColor = Color.White;
        resultsGrid.BorderStyle = (BorderStyle)IntConstants.fl(0);
        resultsGrid.CausesValidation = IntConstants.fl(0) != 0;
        DataGridViewColumn[] columns = new DataGridViewColumn[IntConstants.fl(4)];
        columns[IntConstants.fl(0)] = textColumn;
        columns[IntConstants.fl(1)] = infoColumn;
        resultsGrid.Columns.AddRange(columns);
        cellStyle.Alignment = (DataGridViewContentAlignment)IntConstants.fl(16);
        cellStyle.BackColor = SystemColors.Window;
        cellStyle.Font = new Font(StringTable.fh(6811), IntConstants.fn(4), (FontStyle)IntConstants.fl(0), (GraphicsUnit)IntConstants.fl(18), (byte)IntConstants.fl(50));
        cellStyle.ForeColor = SystemColors.ControlText;
        cellStyle.SelectionBackColor = SystemColors.Highlight;
        cellStyle.SelectionForeColor = SystemColors.HighlightText;
        cellStyle.WrapMode = (DataGridViewTriState)IntConstants.fl(4);
        resultsGrid.DefaultCellStyle = cellStyle;
        resultsGrid.Dock = (DockStyle)IntConstants.fl(17);
        resultsGrid.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
        resultsGrid.MultiSelect = IntConstants.fl(0) != 0;
        resultsGrid.Name = StringTable.fh(6830);
        resultsGrid.ReadOnly = IntConstants.fl(1) != 0;
        resultsGrid.RowHeadersVisible = IntConstants.fl(0) != 0;
        resultsGrid.RowTemplate.DefaultCellStyle.Font = new Font(StringTable.fh(6811), IntConstants.fn(4), (FontStyle)IntConstants.fl(0), (GraphicsUnit)IntConstants.fl(18), (byte)IntConstants.fl(50));
        resultsGrid.SelectionMode = (DataGridViewSelectionMode)IntConstants.fl(1);
        resultsGrid.Size = new Size(IntConstants.fl(292), IntConstants.fl(293));
        resultsGrid.TabIndex = IntConstants.fl(4);
        resultsGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.Grid_CellDoubleClick);
        resultsGrid.RowEnter += new DataGridViewCellEventHandler(this.Grid_RowEnter);
        resultsGrid.KeyDown += new KeyEventHandler(this.Grid_KeyDown);
        resultsGrid.KeyUp += new KeyEventHandler(this.Grid_KeyUp);
        textColumn.AutoSizeMode = (DataGridViewAutoSizeColumnMode)IntConstants.fl(16);
        textColumn.HeaderText = StringTable.fh(6846);
        textColumn.Name = StringTable.fh(6864);
        textColumn.ReadOnly = IntConstants.fl(1) != 0;
        infoColumn.AutoSizeMode = (DataGridViewAutoSizeColumnMode)IntConstants.fl(33);
        infoColumn.HeaderText = StringTable.fh(6880);
        infoColumn.Name = StringTable.fh(6893);
        infoColumn.ReadOnly = IntConstants.fl(1) != 0;
        infoColumn.Width = IntConstants.fl(70);
        messageLabel.BackColor = Color.White;
        messageLabel.Dock = (DockStyle)IntConstants.fl(4);
        messageLabel.Font = new Font(StringTable.fh(6811), IntConstants.fn(11), (FontStyle)IntConstants.fl(1), (GraphicsUnit)IntConstants.fl(18), (byte)IntConstants.fl(50));
        messageLabel.ForeColor = Color.DarkRed;
        messageLabel.Location = new Point(IntConstants.fl(0), IntConstants.fl(293));
        messageLabel.Name = StringTable.fh(6907);
        messageLabel.Size = new Size(IntConstants.fl(292), IntConstants.fl(119));
        messageLabel.TabIndex = IntConstants.fl(18);
        messageLabel.Text = StringTable.fh(6908);
        messageLabel.TextAlign = (ContentAlignment)IntConstants.fl(32);
        titlePanel.BackColor = Color.Black;
        titlePanel.Controls.Add(titleTextBox);
        titlePanel.Dock = (DockStyle)IntConstants.fl(1);
        titlePanel.Location = new Point(IntConstants.fl(0), IntConstants.fl(294));
        titlePanel.Name = StringTable.fh(6698);
        titlePanel.Size = new Size(IntConstants.fl(295), IntConstants.fl(83));
        titlePanel.TabIndex = IntConstants.fl(46);
        titleTextBox.Anchor = (AnchorStyles)IntConstants.fl(20);
        titleTextBox.BackColor = SystemColors.Window;
        titleTextBox.BorderStyle = (BorderStyle)IntConstants.fl(0);
        titleTextBox.Font = new Font(StringTable.fh(6811), IntConstants.fn(11), (FontStyle)IntConstants.fl(1), (GraphicsUnit)IntConstants.fl(18), (byte)IntConstants.fl(50));
        titleTextBox.ForeColor = Color.FromArgb(IntConstants.fl(0), IntConstants.fl(102), IntConstants.fl(103));
        titleTextBox.Location = new Point(IntConstants.fl(0), IntConstants.fl(1));
        titleTextBox.Multiline = IntConstants.fl(1) != 0;
        titleTextBox.Name = StringTable.fh(6707);
        titleTextBox.ReadOnly = IntConstants.fl(1) != 0;
        titleTextBox.Size = new Size(IntConstants.fl(295), IntConstants.fl(152));
        titleTextBox.TabIndex = IntConstants.fl(87);
        titleTextBox.TextAlign = (HorizontalAlignment)IntConstants.fl(4);
        splitContainer.BorderStyle = (BorderStyle)IntConstants.fl(1);
        splitContainer.Dock = (DockStyle)IntConstants.fl(17);
        splitContainer.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
        splitContainer.Name = StringTable.fh(6719);
        splitContainer.Panel1.Controls.Add(resultsGrid);
        splitContainer.Panel1.Controls.Add(messageLabel);
        splitContainer.Panel2.BackColor = Color.OldLace;
        splitContainer.Panel2.Controls.Add(this.contentTextBox);
        splitContainer.Panel2.Controls.Add(titlePanel);
        splitContainer.Panel2.Controls.Add(this.entriesPanel);
        splitContainer.Panel2.Controls.Add(this.detailsTextBox);
        splitContainer.Size = new Size(IntConstants.fl(296), IntConstants.fl(297));
        splitContainer.SplitterDistance = IntConstants.fl(298);
        splitContainer.TabIndex = IntConstants.fl(31);
        this.contentTextBox.BackColor = SystemColors.Window;
        this.contentTextBox.BorderStyle = (BorderStyle)IntConstants.fl(0);
        this.contentTextBox.Dock = (DockStyle)IntConstants.fl(17);
        this.contentTextBox.Font = new Font(StringTable.fh(6735), IntConstants.fn(5), (FontStyle)IntConstants.fl(0), (GraphicsUnit)IntConstants.fl(18), (byte)IntConstants.fl(50));
        this.contentTextBox.Location = new Point(IntConstants.fl(0), IntConstants.fl(115));
        this.contentTextBox.Name = StringTable.fh(6747);
        this.contentTextBox.ReadOnly = IntConstants.fl(1) != 0;
        this.contentTextBox.Size = new Size(IntConstants.fl(295), IntConstants.fl(299));
        this.contentTextBox.TabIndex = IntConstants.fl(97);
        this.contentTextBox.Text = "";
        this.contentTextBox.WordWrap = IntConstants.fl(0) != 0;
        this.entriesPanel.AutoScroll = IntConstants.fl(1) != 0;
        this.entriesPanel.BackColor = Color.LightGray;
        this.entriesPanel.Dock = (DockStyle)IntConstants.fl(1);
        this.entriesPanel.Location = new Point(IntConstants.fl(0), IntConstants.fl(0));
        this.entriesPanel.Name = StringTable.fh(6765);
        this.entriesPanel.Size = new Size(IntConstants.fl(295), IntConstants.fl(294));
        this.entriesPanel.TabIndex = IntConstants.fl(38);
        this.entriesPanel.MouseClick += new MouseEventHandler(this.EntriesPanel_MouseClick);
        this.detailsTextBox.Anchor = (AnchorStyles)IntConstants.fl(20);
        this.detailsTextBox.BackColor = SystemColors.Window;
        this.detailsTextBox.Location = new Point(IntConstants.fl(0), IntConstants.fl(115));
        this.detailsTextBox.Multiline = IntConstants.fl(1) != 0;
        this.detailsTextBox.Name = StringTable.fh(7043);
        this.detailsTextBox.ScrollBars = (ScrollBars)IntConstants.fl(18);
        this.detailsTextBox.Size = new Size(IntConstants.fl(295), IntConstants.fl(299));
        this.detailsTextBox.TabIndex = IntConstants.fl(31);
        this.detailsTextBox.Visible = IntConstants.fl(0) != 0;
        this.imageColumn.HeaderText = "";
        this.imageColumn.ImageLayout = (DataGridViewImageCellLayout)IntConstants.fl(18);
        this.imageColumn.Name = StringTable.fh(7050);
        this.imageColumn.ReadOnly = IntConstants.fl(1) != 0;
        this.imageColumn.Resizable = (DataGridViewTriState)IntConstants.fl(4);
        this.imageColumn.ToolTipText = StringTable.fh(7073);
        this.imageColumn.Width = IntConstants.fl(31);
        this.AutoScaleDimensions = new SizeF(IntConstants.fn(2), IntConstants.fn(3));
        this.AutoScaleMode = (AutoScaleMode)IntConstants.fl(1);
        this.Controls.Add(splitContainer);
        this.Name = StringTable.fh(7099);
        this.Size = new Size(IntConstants.fl(296), IntConstants.fl(297));
        ((ISupportInitialize)resultsGrid).EndInit();
        titlePanel.ResumeLayout(IntConstants.fl(0) != 0);
        titlePanel.PerformLayout();
        splitContainer.Panel1.ResumeLayout(IntConstants.fl(0) != 0);
        splitContainer.Panel2.ResumeLayout(IntConstants.fl(0) != 0);
        splitContainer.Panel2.PerformLayout();
        splitContainer.ResumeLayout(IntConstants.fl(0) != 0);
        this.ResumeLayout(IntConstants.fl(0) != 0);
    }
}
