/*
 * A WinForms panel that shows histogram controls for one result-grid column and lets the user show
 * or hide them by colour group. BindGrid records the grid, labels the header and passes the grid's
 * storage column indexes to PopulateValue; ResetFilter undoes this and clears the histograms.
 * Colour checkboxes show or hide histograms whose Series.Kind matches. The All checkbox drives all
 * five colour checkboxes. The shared m_startup flag stops the All checkbox and the colour
 * checkboxes from re-triggering each other's handlers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Drawing.Drawing2D;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.Properties;

[System.Runtime.InteropServices.ComVisible(true)]
public partial class ColumnFilterPanel : UserControl
{

    /// <summary>
    /// Holds the bound grid without keeping it alive for the garbage collector; BindGrid sets it
    /// and ResetFilter sets it back to null.
    /// </summary>
    private WeakReference m_gridWeakRef;
    /// <summary>
    /// Set to true while the code changes checkbox states, so the CheckedChanged handlers can tell
    /// those changes apart from user clicks.
    /// </summary>
    private bool m_startup;
    private ToolTip tt_Main;
    private IContainer components;
    private FlowLayoutPanel flp_Goofy;
    private Panel pnl_Bottom;
    private CheckBox chk_Violet;
    private Panel pnl_Violet;
    private Panel pnl_Orange;
    private CheckBox chk_Orange;
    private Panel pnl_Blue;
    private CheckBox chk_Blue;
    private Panel pnl_Green;
    private CheckBox chk_Green;
    private Panel pnl_Red;
    private CheckBox chk_Red;
    private Panel pnl_All;
    private CheckBox chk_All;
    private FlowLayoutPanel flp_AddRow;
    private Panel pnl_Separator;
    private Panel pnl_Header;
    private Label lbl_ColColor;
    private Panel pnl_Column;
    private Panel pnl_BlueColor;
    private Panel pnl_AllColor;
    private Panel pnl_RedColor;
    private Panel pnl_GreenColor;
    private Panel pnl_OrangeColor;
    private Panel pnl_VioletColor;

    #region Initialization/Cleanup Code

    /// <summary>
    /// Panel title, read from the localized resource strings.
    /// </summary>
    public static string DisplayName
    {
        get
        {
            return Strings.ResultRowsHighlightingTitle;
        }
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ColumnFilterPanel()
    {
        InitializeComponent();
        // The tooltip is created after InitializeComponent, so it is not tied to the designer's
        // components container.
        tt_Main = new ToolTip();
        // 32767 ms keeps a tooltip up for about 33 seconds, and the zero delays show it at once on
        // hover.
        tt_Main.AutoPopDelay = 32767;
        tt_Main.InitialDelay = 0;
        tt_Main.ReshowDelay = 0;

    }

    /// <summary>
    /// Reset the panel to its initial state
    /// </summary>
    public void ResetFilter()
    {
        // Removes overlay controls by name, including the no-results label that InitControl adds.
        Controls.RemoveByKey(Strings.OverrideKey);
        Controls.RemoveByKey(Strings.ErrorLink);
        pnl_Column.BackColor = SystemColors.Control;
        m_selected = null;
        flp_Goofy.Show();
        m_gridWeakRef = null;
        tt_Main.RemoveAll();
        lbl_ColColor.Text = "";
        flp_AddRow.Show();
        m_startup = false;
        // Clearing the histograms last leaves the panel empty and ready for the next BindGrid.
        flp_Goofy.Controls.Clear();

    }

    /// <summary>
    /// Bind the panel to a result column
    /// </summary>
    /// <param name="i">color column</param>
    /// <param name="s">color column tooltip</param>
    /// <param name="gc">grid</param>
    /// <param name="nc">color to set color panel</param>
    public void BindGrid(int i, string s, GridControl gc, Color nc)
    {
        tt_Main.SetToolTip(pnl_Column, s);
        m_gridWeakRef = new WeakReference(gc);
        lbl_ColColor.Text = string.Format(Strings.ColumnMatchingResultColumn, i);
        tt_Main.SetToolTip(lbl_ColColor, s);
        pnl_Column.BackColor = nc;
        int iColumnsNumber = gc.ColumnsNumber;
        List<int> colsToAdd = new List<int>();
        // Starts at UI index 1, so UI column 0 is skipped; with ColumnsNumber 4, UI indexes 1, 2
        // and 3 are mapped to their storage indexes.
        for (int columnIndex = 1; columnIndex < iColumnsNumber; columnIndex++)
        {
            colsToAdd.Add(gc.GetStorageColumnIndexByUIIndex(columnIndex));
        }
        PopulateValue(i, gc, colsToAdd);
    }

    /// <summary>
    /// Show the no results message
    /// </summary>
    private void InitControl()
    {
        // Replaces the checkbox row and histograms with a large dark-red message that fills the
        // control; ResetFilter removes it by name and shows both panels again.
        Label errorLink = default(Label);

        flp_AddRow.Hide();
        errorLink = new Label();
        errorLink.Dock = DockStyle.Fill;
        errorLink.Name = Strings.ErrorLink;
        errorLink.Text = string.Concat(
            Strings.ResultRowsHighlightNoResultsNational,
            Environment.NewLine,
            Strings.ResultRowsHighlightAddRow);
        errorLink.Font = new Font(errorLink.Font.FontFamily, 16);
        errorLink.ForeColor = Color.DarkRed;
        flp_Goofy.Hide();
        errorLink.BackColor = Color.White;
        errorLink.TextAlign = ContentAlignment.MiddleCenter;
        this.Controls.Add(errorLink);
    }

    #endregion
    #region Events

    private void histogram_SelectionChanged(object sender, EventArgs e)
    {
        SelectHistogram(sender as HistogramControl);
    }

    /// <summary>
    /// Each control's checked change pass thru
    /// </summary>
    /// <param name="sender">Object source</param>
    private void chk_Blue_CheckedChanged(object sender, EventArgs e)
    {
        // Each colour handler shows or hides its group first, then clears the All checkbox if a
        // user made the change, since the groups may no longer all match.
        DoCheckedProc(((CheckBox)sender).Checked, FilterKind.Blue);
        if (!m_startup)
        {
            KillFlp();
        }
    }

    private void chk_Red_CheckedChanged(object sender, EventArgs e)
    {
        DoCheckedProc(((CheckBox)sender).Checked, FilterKind.Red);
        if (!m_startup)
        {
            KillFlp();
        }
    }

    private void chk_Green_CheckedChanged(object sender, EventArgs e)
    {
        DoCheckedProc(((CheckBox)sender).Checked, FilterKind.Green);
        if (!m_startup)
        {
            KillFlp();
        }
    }

    private void chk_Orange_CheckedChanged(object sender, EventArgs e)
    {
        DoCheckedProc(((CheckBox)sender).Checked, FilterKind.Orange);
        if (!m_startup)
        {
            KillFlp();
        }
    }

    private void chk_Violet_CheckedChanged(object sender, EventArgs e)
    {
        DoCheckedProc(((CheckBox)sender).Checked, FilterKind.Violet);
        if (!m_startup)
        {
            KillFlp();
        }

    }

    /// <summary>
    /// Sets every color checkbox to the state of the all checkbox
    /// </summary>
    /// <param name="sender">Object source</param>
    private void chk_All_CheckedChanged(object sender, EventArgs e)
    {
        // Returning here stops re-entry when KillFlp or CheckAllSilently set chk_All.
        if (m_startup)
        {
            return;
        }

        // Stops each colour handler from calling KillFlp, which would immediately uncheck All
        // again.
        m_startup = true;
        bool isChecked = ((CheckBox)sender).Checked;
        chk_Blue.Checked = isChecked;
        chk_Red.Checked = isChecked;
        chk_Green.Checked = isChecked;
        chk_Orange.Checked = isChecked;
        chk_Violet.Checked = isChecked;
        m_startup = false;
    }

    /// <summary>
    /// Uncheck the all checkbox without changing the color checkboxes
    /// </summary>
    private void KillFlp()
    {
        // The flag makes chk_All_CheckedChanged return early, so unchecking All changes no colour
        // checkbox or histogram.
        m_startup = true;
        chk_All.Checked = false;
        m_startup = false;
    }

    /// <summary>
    /// Check the all checkbox without changing the color checkboxes
    /// </summary>
    private void CheckAllSilently()
    {
        // Same guard as KillFlp, used to show All as checked without cascading.
        m_startup = true;
        chk_All.Checked = true;
        m_startup = false;
    }

    #endregion

    #region "Support Code"

    /// <summary>
    /// Dispose of the component.
    /// </summary>
    /// <param name="disposing">true if being called by the component container during disposal</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Proc to set visibilty for a group boolean condition
    /// </summary>
    /// <param name="ch">Boolean value of the checkbox</param>
    /// <param name="pt">group of the charts</param>
    private void DoCheckedProc(
        bool ch,
        FilterKind pt)
    {
        // Only HistogramControl children are affected, and only those whose Series.Kind equals the
        // given group.
        foreach (HistogramControl ctrlSub in flp_Goofy.Controls.OfType<HistogramControl>().Where(a => a.Series.Kind == pt))
        {
            ctrlSub.Visible = ch;
        }
    }

    /// <summary>
    /// Builds the layout. Docked controls are laid out from the end of the Controls collection, so
    /// pnl_Bottom takes the bottom, then flp_AddRow and pnl_Separator stack at the top, and
    /// flp_Goofy fills what is left. Each colour panel pairs a thin swatch with its checkbox and
    /// wires that checkbox's CheckedChanged handler.
    /// </summary>
    private void InitializeComponent()
    {
        this.pnl_Red = new Panel();
        this.pnl_RedColor = new Panel();
        this.chk_Red = new CheckBox();
        this.pnl_Blue = new Panel();
        this.pnl_BlueColor = new Panel();
        this.chk_Blue = new CheckBox();
        this.pnl_Green = new Panel();
        this.pnl_GreenColor = new Panel();
        this.chk_Green = new CheckBox();
        this.pnl_Orange = new Panel();
        this.pnl_OrangeColor = new Panel();
        this.chk_Orange = new CheckBox();
        this.pnl_Violet = new Panel();
        this.pnl_VioletColor = new Panel();
        this.chk_Violet = new CheckBox();
        this.flp_Goofy = new FlowLayoutPanel();
        this.pnl_Bottom = new Panel();
        this.pnl_All = new Panel();
        this.pnl_AllColor = new Panel();
        this.chk_All = new CheckBox();
        this.flp_AddRow = new FlowLayoutPanel();
        this.pnl_Header = new Panel();
        this.lbl_ColColor = new Label();
        this.pnl_Column = new Panel();
        this.pnl_Separator = new Panel();
        this.pnl_Red.SuspendLayout();
        this.pnl_Blue.SuspendLayout();
        this.pnl_Green.SuspendLayout();
        this.pnl_Orange.SuspendLayout();
        this.pnl_Violet.SuspendLayout();
        this.pnl_All.SuspendLayout();
        this.flp_AddRow.SuspendLayout();
        this.pnl_Header.SuspendLayout();
        this.SuspendLayout();
        // 
        // pnl_Red
        // 
        this.pnl_Red.BackColor = Color.Gainsboro;
        this.pnl_Red.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_Red.Controls.Add(this.pnl_RedColor);
        this.pnl_Red.Controls.Add(this.chk_Red);
        this.pnl_Red.Dock = DockStyle.Top;
        this.pnl_Red.Location = new Point(322, 4);
        this.pnl_Red.Margin = new Padding(8, 4, 0, 4);
        this.pnl_Red.Name = "pnl_Red";
        this.pnl_Red.Size = new Size(90, 23);
        this.pnl_Red.TabIndex = 7;
        // 
        // pnl_RedColor
        // 
        this.pnl_RedColor.BackColor = Color.DarkRed;
        this.pnl_RedColor.Dock = DockStyle.Left;
        this.pnl_RedColor.Location = new Point(0, 0);
        this.pnl_RedColor.Name = "pnl_RedColor";
        this.pnl_RedColor.Size = new Size(4, 21);
        this.pnl_RedColor.TabIndex = 21;
        // 
        // chk_Red
        // 
        this.chk_Red.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.chk_Red.BackColor = Color.Gainsboro;
        this.chk_Red.Location = new Point(6, 0);
        this.chk_Red.Name = "chk_Red";
        this.chk_Red.Size = new Size(82, 23);
        this.chk_Red.TabIndex = 4;
        this.chk_Red.Text = Strings.ColumnFilterRed;
        this.chk_Red.UseVisualStyleBackColor = false;
        this.chk_Red.CheckedChanged += new EventHandler(this.chk_Red_CheckedChanged);
        // 
        // pnl_Blue
        // 
        this.pnl_Blue.BackColor = Color.Gainsboro;
        this.pnl_Blue.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_Blue.Controls.Add(this.pnl_BlueColor);
        this.pnl_Blue.Controls.Add(this.chk_Blue);
        this.pnl_Blue.Dock = DockStyle.Top;
        this.pnl_Blue.Location = new Point(224, 4);
        this.pnl_Blue.Margin = new Padding(8, 4, 0, 4);
        this.pnl_Blue.Name = "pnl_Blue";
        this.pnl_Blue.Size = new Size(90, 23);
        this.pnl_Blue.TabIndex = 7;
        // 
        // pnl_BlueColor
        // 
        this.pnl_BlueColor.BackColor = Color.FromArgb(0, 122, 204);
        this.pnl_BlueColor.Dock = DockStyle.Left;
        this.pnl_BlueColor.Location = new Point(0, 0);
        this.pnl_BlueColor.Name = "pnl_BlueColor";
        this.pnl_BlueColor.Size = new Size(4, 21);
        this.pnl_BlueColor.TabIndex = 17;
        // 
        // chk_Blue
        // 
        this.chk_Blue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.chk_Blue.BackColor = Color.Gainsboro;
        this.chk_Blue.ForeColor = SystemColors.ControlText;
        this.chk_Blue.Location = new Point(6, 0);
        this.chk_Blue.Name = "chk_Blue";
        this.chk_Blue.Size = new Size(84, 23);
        this.chk_Blue.TabIndex = 3;
        this.chk_Blue.Text = Strings.ColumnFilterBlue;
        this.chk_Blue.UseVisualStyleBackColor = false;
        this.chk_Blue.CheckedChanged += new EventHandler(this.chk_Blue_CheckedChanged);
        // 
        // pnl_Green
        // 
        this.pnl_Green.BackColor = Color.Gainsboro;
        this.pnl_Green.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_Green.Controls.Add(this.pnl_GreenColor);
        this.pnl_Green.Controls.Add(this.chk_Green);
        this.pnl_Green.Dock = DockStyle.Top;
        this.pnl_Green.Location = new Point(420, 4);
        this.pnl_Green.Margin = new Padding(8, 4, 0, 4);
        this.pnl_Green.Name = "pnl_Green";
        this.pnl_Green.Size = new Size(90, 23);
        this.pnl_Green.TabIndex = 7;
        // 
        // pnl_GreenColor
        // 
        this.pnl_GreenColor.BackColor = Color.MediumSeaGreen;
        this.pnl_GreenColor.Dock = DockStyle.Left;
        this.pnl_GreenColor.Location = new Point(0, 0);
        this.pnl_GreenColor.Name = "pnl_GreenColor";
        this.pnl_GreenColor.Size = new Size(4, 21);
        this.pnl_GreenColor.TabIndex = 15;
        // 
        // chk_Green
        // 
        this.chk_Green.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.chk_Green.BackColor = Color.Gainsboro;
        this.chk_Green.Location = new Point(6, 0);
        this.chk_Green.Name = "chk_Green";
        this.chk_Green.Size = new Size(82, 23);
        this.chk_Green.TabIndex = 5;
        this.chk_Green.Text = Strings.ColumnFilterGreen;
        this.chk_Green.UseVisualStyleBackColor = false;
        this.chk_Green.CheckedChanged += new EventHandler(this.chk_Green_CheckedChanged);
        // 
        // pnl_Orange
        // 
        this.pnl_Orange.BackColor = Color.Gainsboro;
        this.pnl_Orange.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_Orange.Controls.Add(this.pnl_OrangeColor);
        this.pnl_Orange.Controls.Add(this.chk_Orange);
        this.pnl_Orange.Dock = DockStyle.Top;
        this.pnl_Orange.Location = new Point(518, 4);
        this.pnl_Orange.Margin = new Padding(8, 4, 0, 4);
        this.pnl_Orange.Name = "pnl_Orange";
        this.pnl_Orange.Size = new Size(90, 23);
        this.pnl_Orange.TabIndex = 10;
        // 
        // pnl_OrangeColor
        // 
        this.pnl_OrangeColor.BackColor = Color.Orange;
        this.pnl_OrangeColor.Dock = DockStyle.Left;
        this.pnl_OrangeColor.Location = new Point(0, 0);
        this.pnl_OrangeColor.Name = "pnl_OrangeColor";
        this.pnl_OrangeColor.Size = new Size(4, 21);
        this.pnl_OrangeColor.TabIndex = 23;
        // 
        // chk_Orange
        // 
        this.chk_Orange.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.chk_Orange.BackColor = Color.Gainsboro;
        this.chk_Orange.Location = new Point(6, 0);
        this.chk_Orange.Name = "chk_Orange";
        this.chk_Orange.Size = new Size(81, 23);
        this.chk_Orange.TabIndex = 16;
        this.chk_Orange.Text = Strings.ColumnFilterOrange;
        this.chk_Orange.UseVisualStyleBackColor = false;
        this.chk_Orange.CheckedChanged += new EventHandler(this.chk_Orange_CheckedChanged);
        // 
        // pnl_Violet
        // 
        this.pnl_Violet.BackColor = Color.Gainsboro;
        this.pnl_Violet.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_Violet.Controls.Add(this.pnl_VioletColor);
        this.pnl_Violet.Controls.Add(this.chk_Violet);
        this.pnl_Violet.Dock = DockStyle.Top;
        this.pnl_Violet.Location = new Point(616, 4);
        this.pnl_Violet.Margin = new Padding(8, 4, 0, 4);
        this.pnl_Violet.Name = "pnl_Violet";
        this.pnl_Violet.Size = new Size(90, 23);
        this.pnl_Violet.TabIndex = 9;
        // 
        // pnl_VioletColor
        // 
        this.pnl_VioletColor.BackColor = Color.Violet;
        this.pnl_VioletColor.Dock = DockStyle.Left;
        this.pnl_VioletColor.Location = new Point(0, 0);
        this.pnl_VioletColor.Name = "pnl_VioletColor";
        this.pnl_VioletColor.Size = new Size(4, 21);
        this.pnl_VioletColor.TabIndex = 18;
        // 
        // chk_Violet
        // 
        this.chk_Violet.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.chk_Violet.BackColor = Color.Gainsboro;
        this.chk_Violet.Location = new Point(6, 0);
        this.chk_Violet.Name = "chk_Violet";
        this.chk_Violet.Size = new Size(80, 23);
        this.chk_Violet.TabIndex = 8;
        this.chk_Violet.Text = Strings.ColumnFilterViolet;
        this.chk_Violet.UseVisualStyleBackColor = false;
        this.chk_Violet.CheckedChanged += new EventHandler(this.chk_Violet_CheckedChanged);
        // 
        // flp_Goofy
        // 
        this.flp_Goofy.AutoScroll = true;
        this.flp_Goofy.BackColor = SystemColors.Control;
        this.flp_Goofy.Dock = DockStyle.Fill;
        this.flp_Goofy.Location = new Point(0, 32);
        this.flp_Goofy.Name = "flp_Goofy";
        this.flp_Goofy.Padding = new Padding(0, 8, 0, 10);
        this.flp_Goofy.Size = new Size(720, 192);
        this.flp_Goofy.TabIndex = 0;
        // 
        // pnl_Bottom
        // 
        this.pnl_Bottom.BackColor = Color.FromArgb(0, 122, 204);
        this.pnl_Bottom.Dock = DockStyle.Bottom;
        this.pnl_Bottom.Location = new Point(0, 224);
        this.pnl_Bottom.Name = "pnl_Bottom";
        this.pnl_Bottom.Size = new Size(720, 5);
        this.pnl_Bottom.TabIndex = 3;
        // 
        // pnl_All
        // 
        this.pnl_All.BackColor = Color.Gainsboro;
        this.pnl_All.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_All.Controls.Add(this.pnl_AllColor);
        this.pnl_All.Controls.Add(this.chk_All);
        this.pnl_All.Dock = DockStyle.Top;
        this.pnl_All.Location = new Point(126, 4);
        this.pnl_All.Margin = new Padding(8, 4, 0, 4);
        this.pnl_All.Name = "pnl_All";
        this.pnl_All.Size = new Size(90, 23);
        this.pnl_All.TabIndex = 11;
        // 
        // pnl_AllColor
        // 
        this.pnl_AllColor.BackColor = Color.White;
        this.pnl_AllColor.Dock = DockStyle.Left;
        this.pnl_AllColor.Location = new Point(0, 0);
        this.pnl_AllColor.Name = "pnl_AllColor";
        this.pnl_AllColor.Size = new Size(4, 21);
        this.pnl_AllColor.TabIndex = 24;
        // 
        // chk_All
        // 
        this.chk_All.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
        this.chk_All.BackColor = Color.Gainsboro;
        this.chk_All.Location = new Point(6, 0);
        this.chk_All.Name = "chk_All";
        this.chk_All.Size = new Size(82, 23);
        this.chk_All.TabIndex = 2;
        this.chk_All.Text = Strings.ColumnFilterAll;
        this.chk_All.UseVisualStyleBackColor = false;
        this.chk_All.CheckedChanged += new EventHandler(this.chk_All_CheckedChanged);
        // 
        // flp_AddRow
        // 
        this.flp_AddRow.AutoSize = true;
        this.flp_AddRow.Controls.Add(this.pnl_Header);
        this.flp_AddRow.Controls.Add(this.pnl_All);
        this.flp_AddRow.Controls.Add(this.pnl_Blue);
        this.flp_AddRow.Controls.Add(this.pnl_Red);
        this.flp_AddRow.Controls.Add(this.pnl_Green);
        this.flp_AddRow.Controls.Add(this.pnl_Orange);
        this.flp_AddRow.Controls.Add(this.pnl_Violet);
        this.flp_AddRow.Dock = DockStyle.Top;
        this.flp_AddRow.Location = new Point(0, 0);
        this.flp_AddRow.Name = "flp_AddRow";
        this.flp_AddRow.Size = new Size(720, 31);
        this.flp_AddRow.TabIndex = 19;
        // 
        // pnl_Header
        // 
        this.pnl_Header.BorderStyle = BorderStyle.FixedSingle;
        this.pnl_Header.Controls.Add(this.lbl_ColColor);
        this.pnl_Header.Controls.Add(this.pnl_Column);
        this.pnl_Header.Location = new Point(8, 4);
        this.pnl_Header.Margin = new Padding(8, 4, 20, 3);
        this.pnl_Header.Name = "pnl_Header";
        this.pnl_Header.Size = new Size(90, 23);
        this.pnl_Header.TabIndex = 19;
        // 
        // lbl_ColColor
        // 
        this.lbl_ColColor.BackColor = Color.White;
        this.lbl_ColColor.Dock = DockStyle.Fill;
        this.lbl_ColColor.Font = new Font(Strings.ColumnFilterFontName, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.lbl_ColColor.ForeColor = SystemColors.ControlText;
        this.lbl_ColColor.Location = new Point(6, 0);
        this.lbl_ColColor.Margin = new Padding(3);
        this.lbl_ColColor.Name = "lbl_ColColor";
        this.lbl_ColColor.Size = new Size(82, 21);
        this.lbl_ColColor.TabIndex = 24;
        this.lbl_ColColor.Text = Strings.ColumnFilterColumn;
        this.lbl_ColColor.TextAlign = ContentAlignment.MiddleCenter;
        // 
        // pnl_Column
        // 
        this.pnl_Column.BackColor = SystemColors.Control;
        this.pnl_Column.Dock = DockStyle.Left;
        this.pnl_Column.Location = new Point(0, 0);
        this.pnl_Column.Name = "pnl_Column";
        this.pnl_Column.Size = new Size(6, 21);
        this.pnl_Column.TabIndex = 25;
        // 
        // pnl_Separator
        // 
        this.pnl_Separator.BackColor = Color.Black;
        this.pnl_Separator.Dock = DockStyle.Top;
        this.pnl_Separator.Location = new Point(0, 31);
        this.pnl_Separator.Name = "pnl_Separator";
        this.pnl_Separator.Size = new Size(720, 1);
        this.pnl_Separator.TabIndex = 0;
        // 
        // ColumnFilterPanel
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BorderStyle = BorderStyle.FixedSingle;
        this.Controls.Add(this.flp_Goofy);
        this.Controls.Add(this.pnl_Separator);
        this.Controls.Add(this.flp_AddRow);
        this.Controls.Add(this.pnl_Bottom);
        this.Name = "ColumnFilterPanel";
        this.Size = new Size(720, 229);
        this.pnl_Red.ResumeLayout(false);
        this.pnl_Blue.ResumeLayout(false);
        this.pnl_Green.ResumeLayout(false);
        this.pnl_Orange.ResumeLayout(false);
        this.pnl_Violet.ResumeLayout(false);
        this.pnl_All.ResumeLayout(false);
        this.flp_AddRow.ResumeLayout(false);
        this.pnl_Header.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
