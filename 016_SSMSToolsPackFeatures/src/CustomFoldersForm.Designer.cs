using System.ComponentModel;
using System.Windows.Forms;

partial class CustomFoldersForm
{
    private IContainer components;
    Panel customFolderTemplatesPnlMnMr;
    TreeView customFolderTemplateTreeViewDD;
    CheckBox chkEnableCustomFolders;
    SplitContainer customFolderSplitter;
    Label lblTimeBucket;
    Label label19;
    Button saveCustomFoldersBtn;
    TextBox customFoldersNameTxtBx;
    Label label17;
    Button removeCustomFolderBtn;
    Label label4;
    DataGridView conditionsDgvMnMr;
    Button okCustomFoldersBtn;
    Button cancelCustomFoldersBtn;
    Button removeConditionRowBtnMnMr;
    Panel customFolderCndPnlMnMr;
    Panel panelExtended;
    Label label6;
    TextBox conditionOtherPropertyNameTxtBx;
    ComboBox conditionTypeCbMnMr;
    TextBox customFoldersConditionValueTxtBx;
    Button addNewConditionBtnMnMr;
    Label lblInstructions;
    GroupBox customFolderGroupBoxAdvSetOpt;
    Button newIconCustomFolderBtnAdvSetOpt;
    GroupBox conditionsGrpBoxAdvSetOpt;
    ComboBox iconsComboBoxAdvSetOpt;
    Label label14;
    Button changeIconCustomFolderBtnAdvSetOpt;
    Label label11;
    CheckBox chkLogicalFolderSystemAdvSetOpt;
    Label label16;
    ToolTip toolTip;
    Label lblError;
    NumericUpDown maxSubfoldersNmrcUpDwnMnMr;
    CheckBox chkShowFoldersFirstAdvSetOpt;

    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        DataGridViewCellStyle conditionsColumnHeaderDefaultCellStyle = new DataGridViewCellStyle();
        DataGridViewCellStyle conditionsDefaultCellStyle = new DataGridViewCellStyle();
        this.customFolderTemplatesPnlMnMr = new System.Windows.Forms.Panel();
        this.customFolderTemplateTreeViewDD = new System.Windows.Forms.TreeView();
        this.chkEnableCustomFolders = new System.Windows.Forms.CheckBox();
        this.customFolderSplitter = new System.Windows.Forms.SplitContainer();
        this.lblInstructions = new System.Windows.Forms.Label();
        this.chkShowFoldersFirstAdvSetOpt = new System.Windows.Forms.CheckBox();
        this.label14 = new System.Windows.Forms.Label();
        this.conditionsGrpBoxAdvSetOpt = new System.Windows.Forms.GroupBox();
        this.iconsComboBoxAdvSetOpt = new System.Windows.Forms.ComboBox();
        this.newIconCustomFolderBtnAdvSetOpt = new System.Windows.Forms.Button();
        this.customFolderGroupBoxAdvSetOpt = new System.Windows.Forms.GroupBox();
        this.maxSubfoldersNmrcUpDwnMnMr = new System.Windows.Forms.NumericUpDown();
        this.lblError = new System.Windows.Forms.Label();
        this.label16 = new System.Windows.Forms.Label();
        this.chkLogicalFolderSystemAdvSetOpt = new System.Windows.Forms.CheckBox();
        this.label11 = new System.Windows.Forms.Label();
        this.changeIconCustomFolderBtnAdvSetOpt = new System.Windows.Forms.Button();
        this.label17 = new System.Windows.Forms.Label();
        this.customFolderCndPnlMnMr = new System.Windows.Forms.Panel();
        this.customFoldersConditionValueTxtBx = new System.Windows.Forms.TextBox();
        this.panelExtended = new System.Windows.Forms.Panel();
        this.label6 = new System.Windows.Forms.Label();
        this.conditionOtherPropertyNameTxtBx = new System.Windows.Forms.TextBox();
        this.conditionTypeCbMnMr = new System.Windows.Forms.ComboBox();
        this.addNewConditionBtnMnMr = new System.Windows.Forms.Button();
        this.lblTimeBucket = new System.Windows.Forms.Label();
        this.customFoldersNameTxtBx = new System.Windows.Forms.TextBox();
        this.conditionsDgvMnMr = new System.Windows.Forms.DataGridView();
        this.label4 = new System.Windows.Forms.Label();
        this.removeCustomFolderBtn = new System.Windows.Forms.Button();
        this.removeConditionRowBtnMnMr = new System.Windows.Forms.Button();
        this.saveCustomFoldersBtn = new System.Windows.Forms.Button();
        this.cancelCustomFoldersBtn = new System.Windows.Forms.Button();
        this.okCustomFoldersBtn = new System.Windows.Forms.Button();
        this.label19 = new System.Windows.Forms.Label();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.customFolderSplitter)).BeginInit();
        this.customFolderSplitter.Panel1.SuspendLayout();
        this.customFolderSplitter.Panel2.SuspendLayout();
        this.customFolderSplitter.SuspendLayout();
        this.conditionsGrpBoxAdvSetOpt.SuspendLayout();
        this.customFolderGroupBoxAdvSetOpt.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.maxSubfoldersNmrcUpDwnMnMr)).BeginInit();
        this.customFolderCndPnlMnMr.SuspendLayout();
        this.panelExtended.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.conditionsDgvMnMr)).BeginInit();
        this.SuspendLayout();
        // 
        // customFolderTemplatesPnlMnMr
        // 
        this.customFolderTemplatesPnlMnMr.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(131)))), ((int)(((byte)(132)))));
        this.customFolderTemplatesPnlMnMr.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.customFolderTemplatesPnlMnMr.Location = new System.Drawing.Point(0, 603);
        this.customFolderTemplatesPnlMnMr.Name = "customFolderTemplatesPnlMnMr";
        this.customFolderTemplatesPnlMnMr.Size = new System.Drawing.Size(870, 5);
        this.customFolderTemplatesPnlMnMr.TabIndex = 4;
        // 
        // customFolderTemplateTreeViewDD
        // 
        this.customFolderTemplateTreeViewDD.AllowDrop = true;
        this.customFolderTemplateTreeViewDD.Dock = System.Windows.Forms.DockStyle.Fill;
        this.customFolderTemplateTreeViewDD.HideSelection = false;
        this.customFolderTemplateTreeViewDD.Location = new System.Drawing.Point(0, 102);
        this.customFolderTemplateTreeViewDD.Name = "customFolderTemplateTreeViewDD";
        this.customFolderTemplateTreeViewDD.Size = new System.Drawing.Size(341, 441);
        this.customFolderTemplateTreeViewDD.TabIndex = 1;
        this.customFolderTemplateTreeViewDD.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeViewDragDropAreaOnItemDrag);
        this.customFolderTemplateTreeViewDD.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TemplatesTreeViewAfterSelectMnMr);
        this.customFolderTemplateTreeViewDD.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.TemplatesTreeViewNodeMouseClickMnMr);
        this.customFolderTemplateTreeViewDD.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeViewDragDropAreaOnDragDrop);
        this.customFolderTemplateTreeViewDD.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeViewDragDropAreaOnDragEnter);
        this.customFolderTemplateTreeViewDD.DragOver += new System.Windows.Forms.DragEventHandler(this.TreeViewDragDropAreaOnDragOver);
        // 
        // chkEnableCustomFolders
        // 
        this.chkEnableCustomFolders.AutoSize = true;
        this.chkEnableCustomFolders.Location = new System.Drawing.Point(6, 5);
        this.chkEnableCustomFolders.Name = "chkEnableCustomFolders";
        this.chkEnableCustomFolders.Size = new System.Drawing.Size(59, 17);
        this.chkEnableCustomFolders.TabIndex = 2;
        this.chkEnableCustomFolders.Text = "Enable";
        this.chkEnableCustomFolders.UseVisualStyleBackColor = true;
        this.chkEnableCustomFolders.CheckedChanged += new System.EventHandler(this.ChkOptionsCheckedChanged);
        // 
        // customFolderSplitter
        // 
        this.customFolderSplitter.Dock = System.Windows.Forms.DockStyle.Fill;
        this.customFolderSplitter.Location = new System.Drawing.Point(0, 60);
        this.customFolderSplitter.Name = "customFolderSplitter";
        // 
        // customFolderSplitter.Panel1
        // 
        this.customFolderSplitter.Panel1.Controls.Add(this.customFolderTemplateTreeViewDD);
        this.customFolderSplitter.Panel1.Controls.Add(this.lblInstructions);
        // 
        // customFolderSplitter.Panel2
        // 
        this.customFolderSplitter.Panel2.Controls.Add(this.label14);
        this.customFolderSplitter.Panel2.Controls.Add(this.conditionsGrpBoxAdvSetOpt);
        this.customFolderSplitter.Panel2.Controls.Add(this.customFolderGroupBoxAdvSetOpt);
        this.customFolderSplitter.Panel2.Controls.Add(this.cancelCustomFoldersBtn);
        this.customFolderSplitter.Panel2.Controls.Add(this.okCustomFoldersBtn);
        this.customFolderSplitter.Panel2.Controls.Add(this.chkEnableCustomFolders);
        this.customFolderSplitter.Size = new System.Drawing.Size(870, 543);
        this.customFolderSplitter.SplitterDistance = 341;
        this.customFolderSplitter.TabIndex = 0;
        // 
        // lblInstructions
        // 
        this.lblInstructions.BackColor = System.Drawing.SystemColors.Window;
        this.lblInstructions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblInstructions.Dock = System.Windows.Forms.DockStyle.Top;
        this.lblInstructions.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblInstructions.Location = new System.Drawing.Point(0, 0);
        this.lblInstructions.Name = "lblInstructions";
        this.lblInstructions.Padding = new System.Windows.Forms.Padding(40, 0, 0, 0);
        this.lblInstructions.Size = new System.Drawing.Size(341, 102);
        this.lblInstructions.TabIndex = 358;
        this.lblInstructions.Text = "❶ Design new folder templates and custom folders\r\n❷ Drag templates to custom folders";
        this.lblInstructions.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // chkShowFoldersFirstAdvSetOpt
        // 
        this.chkShowFoldersFirstAdvSetOpt.AutoSize = true;
        this.chkShowFoldersFirstAdvSetOpt.Location = new System.Drawing.Point(10, 314);
        this.chkShowFoldersFirstAdvSetOpt.Name = "chkShowFoldersFirstAdvSetOpt";
        this.chkShowFoldersFirstAdvSetOpt.Size = new System.Drawing.Size(112, 17);
        this.chkShowFoldersFirstAdvSetOpt.TabIndex = 356;
        this.chkShowFoldersFirstAdvSetOpt.Text = "Show folders first";
        this.chkShowFoldersFirstAdvSetOpt.UseVisualStyleBackColor = true;
        // 
        // label14
        // 
        this.label14.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.label14.BackColor = System.Drawing.SystemColors.Control;
        this.label14.ForeColor = System.Drawing.Color.DarkGreen;
        this.label14.Location = new System.Drawing.Point(6, 412);
        this.label14.Name = "label14";
        this.label14.Size = new System.Drawing.Size(513, 16);
        this.label14.TabIndex = 185;
        this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // conditionsGrpBoxAdvSetOpt
        // 
        this.conditionsGrpBoxAdvSetOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.conditionsGrpBoxAdvSetOpt.Controls.Add(this.iconsComboBoxAdvSetOpt);
        this.conditionsGrpBoxAdvSetOpt.Controls.Add(this.newIconCustomFolderBtnAdvSetOpt);
        this.conditionsGrpBoxAdvSetOpt.Location = new System.Drawing.Point(6, 430);
        this.conditionsGrpBoxAdvSetOpt.Name = "conditionsGrpBoxAdvSetOpt";
        this.conditionsGrpBoxAdvSetOpt.Size = new System.Drawing.Size(513, 62);
        this.conditionsGrpBoxAdvSetOpt.TabIndex = 186;
        this.conditionsGrpBoxAdvSetOpt.TabStop = false;
        this.conditionsGrpBoxAdvSetOpt.Text = "Icons";
        // 
        // iconsComboBoxAdvSetOpt
        // 
        this.iconsComboBoxAdvSetOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.iconsComboBoxAdvSetOpt.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.iconsComboBoxAdvSetOpt.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.iconsComboBoxAdvSetOpt.DropDownHeight = 345;
        this.iconsComboBoxAdvSetOpt.FormattingEnabled = true;
        this.iconsComboBoxAdvSetOpt.IntegralHeight = false;
        this.iconsComboBoxAdvSetOpt.Location = new System.Drawing.Point(9, 23);
        this.iconsComboBoxAdvSetOpt.Name = "iconsComboBoxAdvSetOpt";
        this.iconsComboBoxAdvSetOpt.Size = new System.Drawing.Size(330, 21);
        this.iconsComboBoxAdvSetOpt.TabIndex = 44;
        // 
        // newIconCustomFolderBtnAdvSetOpt
        // 
        this.newIconCustomFolderBtnAdvSetOpt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.newIconCustomFolderBtnAdvSetOpt.Location = new System.Drawing.Point(348, 22);
        this.newIconCustomFolderBtnAdvSetOpt.Name = "newIconCustomFolderBtnAdvSetOpt";
        this.newIconCustomFolderBtnAdvSetOpt.Size = new System.Drawing.Size(75, 23);
        this.newIconCustomFolderBtnAdvSetOpt.TabIndex = 41;
        this.newIconCustomFolderBtnAdvSetOpt.Text = "New icon...";
        this.newIconCustomFolderBtnAdvSetOpt.UseVisualStyleBackColor = true;
        this.newIconCustomFolderBtnAdvSetOpt.Click += new System.EventHandler(this.IconCustomFolderBtnAdvSetOptOnClick);
        // 
        // customFolderGroupBoxAdvSetOpt
        // 
        this.customFolderGroupBoxAdvSetOpt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.chkShowFoldersFirstAdvSetOpt);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.maxSubfoldersNmrcUpDwnMnMr);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.lblError);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.label16);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.chkLogicalFolderSystemAdvSetOpt);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.label11);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.changeIconCustomFolderBtnAdvSetOpt);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.label17);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.customFolderCndPnlMnMr);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.lblTimeBucket);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.customFoldersNameTxtBx);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.conditionsDgvMnMr);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.label4);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.removeCustomFolderBtn);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.removeConditionRowBtnMnMr);
        this.customFolderGroupBoxAdvSetOpt.Controls.Add(this.saveCustomFoldersBtn);
        this.customFolderGroupBoxAdvSetOpt.Location = new System.Drawing.Point(6, 28);
        this.customFolderGroupBoxAdvSetOpt.Name = "customFolderGroupBoxAdvSetOpt";
        this.customFolderGroupBoxAdvSetOpt.Size = new System.Drawing.Size(513, 380);
        this.customFolderGroupBoxAdvSetOpt.TabIndex = 28;
        this.customFolderGroupBoxAdvSetOpt.TabStop = false;
        this.customFolderGroupBoxAdvSetOpt.Text = "Advanced options:";
        // 
        // maxSubfoldersNmrcUpDwnMnMr
        // 
        this.maxSubfoldersNmrcUpDwnMnMr.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.maxSubfoldersNmrcUpDwnMnMr.Location = new System.Drawing.Point(450, 314);
        this.maxSubfoldersNmrcUpDwnMnMr.Maximum = new decimal(new int[] {
        500,
        0,
        0,
        0});
        this.maxSubfoldersNmrcUpDwnMnMr.Name = "maxSubfoldersNmrcUpDwnMnMr";
        this.maxSubfoldersNmrcUpDwnMnMr.Size = new System.Drawing.Size(54, 20);
        this.maxSubfoldersNmrcUpDwnMnMr.TabIndex = 259;
        this.maxSubfoldersNmrcUpDwnMnMr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // lblError
        // 
        this.lblError.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lblError.BackColor = System.Drawing.Color.White;
        this.lblError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblError.ForeColor = System.Drawing.Color.DarkRed;
        this.lblError.Location = new System.Drawing.Point(9, 350);
        this.lblError.Name = "lblError";
        this.lblError.Size = new System.Drawing.Size(250, 21);
        this.lblError.TabIndex = 153;
        this.lblError.Text = "Custom folder not added; a folder with this name already exists";
        this.lblError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lblError.Visible = false;
        // 
        // label16
        // 
        this.label16.AutoSize = true;
        this.label16.Location = new System.Drawing.Point(140, 316);
        this.label16.Name = "label16";
        this.label16.Size = new System.Drawing.Size(306, 13);
        this.label16.TabIndex = 348;
        this.label16.Text = "Keep track of unused folders; notify when older than (in days):";
        // 
        // chkLogicalFolderSystemAdvSetOpt
        // 
        this.chkLogicalFolderSystemAdvSetOpt.AutoSize = true;
        this.chkLogicalFolderSystemAdvSetOpt.Location = new System.Drawing.Point(10, 337);
        this.chkLogicalFolderSystemAdvSetOpt.Name = "chkLogicalFolderSystemAdvSetOpt";
        this.chkLogicalFolderSystemAdvSetOpt.Size = new System.Drawing.Size(127, 17);
        this.chkLogicalFolderSystemAdvSetOpt.TabIndex = 177;
        this.chkLogicalFolderSystemAdvSetOpt.Text = "Logical folder system";
        this.chkLogicalFolderSystemAdvSetOpt.UseVisualStyleBackColor = true;
        // 
        // label11
        // 
        this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.label11.AutoSize = true;
        this.label11.Location = new System.Drawing.Point(315, 44);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(150, 13);
        this.label11.TabIndex = 42;
        this.label11.Text = "Vector image size (16x16 pixels):";
        // 
        // changeIconCustomFolderBtnAdvSetOpt
        // 
        this.changeIconCustomFolderBtnAdvSetOpt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.changeIconCustomFolderBtnAdvSetOpt.BackgroundImage = SSMSToolsPackFeatures.Properties.Resources.r();
        this.changeIconCustomFolderBtnAdvSetOpt.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.changeIconCustomFolderBtnAdvSetOpt.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.changeIconCustomFolderBtnAdvSetOpt.Location = new System.Drawing.Point(470, 38);
        this.changeIconCustomFolderBtnAdvSetOpt.Name = "changeIconCustomFolderBtnAdvSetOpt";
        this.changeIconCustomFolderBtnAdvSetOpt.Size = new System.Drawing.Size(24, 24);
        this.changeIconCustomFolderBtnAdvSetOpt.TabIndex = 40;
        this.changeIconCustomFolderBtnAdvSetOpt.UseVisualStyleBackColor = true;
        this.changeIconCustomFolderBtnAdvSetOpt.Click += new System.EventHandler(this.HandleReloadIconListMnMr);
        // 
        // label17
        // 
        this.label17.AutoSize = true;
        this.label17.Location = new System.Drawing.Point(6, 22);
        this.label17.Name = "label17";
        this.label17.Size = new System.Drawing.Size(100, 13);
        this.label17.TabIndex = 56;
        this.label17.Text = "New folder template";
        // 
        // customFolderCndPnlMnMr
        // 
        this.customFolderCndPnlMnMr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.customFolderCndPnlMnMr.BackColor = System.Drawing.Color.Transparent;
        this.customFolderCndPnlMnMr.Controls.Add(this.customFoldersConditionValueTxtBx);
        this.customFolderCndPnlMnMr.Controls.Add(this.panelExtended);
        this.customFolderCndPnlMnMr.Controls.Add(this.conditionTypeCbMnMr);
        this.customFolderCndPnlMnMr.Controls.Add(this.addNewConditionBtnMnMr);
        this.customFolderCndPnlMnMr.Location = new System.Drawing.Point(6, 66);
        this.customFolderCndPnlMnMr.Name = "customFolderCndPnlMnMr";
        this.customFolderCndPnlMnMr.Size = new System.Drawing.Size(501, 28);
        this.customFolderCndPnlMnMr.TabIndex = 22;
        // 
        // customFoldersConditionValueTxtBx
        // 
        this.customFoldersConditionValueTxtBx.Location = new System.Drawing.Point(128, 3);
        this.customFoldersConditionValueTxtBx.Name = "customFoldersConditionValueTxtBx";
        this.customFoldersConditionValueTxtBx.Size = new System.Drawing.Size(334, 20);
        this.customFoldersConditionValueTxtBx.TabIndex = 46;
        // 
        // panelExtended
        // 
        this.panelExtended.BackColor = System.Drawing.Color.Transparent;
        this.panelExtended.Controls.Add(this.label6);
        this.panelExtended.Controls.Add(this.conditionOtherPropertyNameTxtBx);
        this.panelExtended.Location = new System.Drawing.Point(128, 3);
        this.panelExtended.Name = "panelExtended";
        this.panelExtended.Size = new System.Drawing.Size(334, 23);
        this.panelExtended.TabIndex = 38;
        this.panelExtended.Visible = false;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.Location = new System.Drawing.Point(136, 4);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(10, 13);
        this.label6.TabIndex = 84;
        this.label6.Text = ".";
        // 
        // conditionOtherPropertyNameTxtBx
        // 
        this.conditionOtherPropertyNameTxtBx.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.conditionOtherPropertyNameTxtBx.Location = new System.Drawing.Point(200, 0);
        this.conditionOtherPropertyNameTxtBx.Name = "conditionOtherPropertyNameTxtBx";
        this.conditionOtherPropertyNameTxtBx.Size = new System.Drawing.Size(134, 20);
        this.conditionOtherPropertyNameTxtBx.TabIndex = 38;
        // 
        // conditionTypeCbMnMr
        // 
        this.conditionTypeCbMnMr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.conditionTypeCbMnMr.DropDownWidth = 121;
        this.conditionTypeCbMnMr.FormattingEnabled = true;
        this.conditionTypeCbMnMr.Location = new System.Drawing.Point(1, 3);
        this.conditionTypeCbMnMr.Name = "conditionTypeCbMnMr";
        this.conditionTypeCbMnMr.Size = new System.Drawing.Size(121, 21);
        this.conditionTypeCbMnMr.TabIndex = 45;
        this.conditionTypeCbMnMr.SelectionChangeCommitted += new System.EventHandler(this.ConditionTypeCbMnMrOnSelectionChangeCommitted);
        // 
        // addNewConditionBtnMnMr
        // 
        this.addNewConditionBtnMnMr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.addNewConditionBtnMnMr.Location = new System.Drawing.Point(468, 2);
        this.addNewConditionBtnMnMr.Name = "addNewConditionBtnMnMr";
        this.addNewConditionBtnMnMr.Size = new System.Drawing.Size(30, 23);
        this.addNewConditionBtnMnMr.TabIndex = 54;
        this.addNewConditionBtnMnMr.Text = "+";
        this.addNewConditionBtnMnMr.UseVisualStyleBackColor = true;
        this.addNewConditionBtnMnMr.Click += new System.EventHandler(this.NewConditionBtnMnMrOnClick);
        // 
        // lblTimeBucket
        // 
        this.lblTimeBucket.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.lblTimeBucket.Location = new System.Drawing.Point(9, 292);
        this.lblTimeBucket.Name = "lblTimeBucket";
        this.lblTimeBucket.Size = new System.Drawing.Size(495, 16);
        this.lblTimeBucket.TabIndex = 260;
        this.lblTimeBucket.Text = "Time buckets used in conditions cannot be removed from UI";
        this.lblTimeBucket.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // customFoldersNameTxtBx
        // 
        this.customFoldersNameTxtBx.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.customFoldersNameTxtBx.Location = new System.Drawing.Point(9, 40);
        this.customFoldersNameTxtBx.Name = "customFoldersNameTxtBx";
        this.customFoldersNameTxtBx.Size = new System.Drawing.Size(300, 20);
        this.customFoldersNameTxtBx.TabIndex = 16;
        // 
        // conditionsDgvMnMr
        // 
        this.conditionsDgvMnMr.AllowDrop = true;
        this.conditionsDgvMnMr.AllowUserToAddRows = false;
        this.conditionsDgvMnMr.AllowUserToDeleteRows = false;
        this.conditionsDgvMnMr.AllowUserToResizeRows = false;
        this.conditionsDgvMnMr.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.conditionsDgvMnMr.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
        this.conditionsDgvMnMr.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
        this.conditionsDgvMnMr.BackgroundColor = System.Drawing.Color.White;
        this.conditionsDgvMnMr.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        conditionsColumnHeaderDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        conditionsColumnHeaderDefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
        conditionsColumnHeaderDefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        conditionsColumnHeaderDefaultCellStyle.ForeColor = System.Drawing.SystemColors.WindowText;
        conditionsColumnHeaderDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Control;
        conditionsColumnHeaderDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        conditionsColumnHeaderDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.conditionsDgvMnMr.ColumnHeadersDefaultCellStyle = conditionsColumnHeaderDefaultCellStyle;
        this.conditionsDgvMnMr.ColumnHeadersHeight = 26;
        this.conditionsDgvMnMr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        conditionsDefaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        conditionsDefaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
        conditionsDefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        conditionsDefaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
        conditionsDefaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        conditionsDefaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        conditionsDefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.conditionsDgvMnMr.DefaultCellStyle = conditionsDefaultCellStyle;
        this.conditionsDgvMnMr.EnableHeadersVisualStyles = false;
        this.conditionsDgvMnMr.GridColor = System.Drawing.SystemColors.Control;
        this.conditionsDgvMnMr.Location = new System.Drawing.Point(9, 116);
        this.conditionsDgvMnMr.MultiSelect = false;
        this.conditionsDgvMnMr.Name = "conditionsDgvMnMr";
        this.conditionsDgvMnMr.ReadOnly = true;
        this.conditionsDgvMnMr.RowHeadersVisible = false;
        this.conditionsDgvMnMr.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.conditionsDgvMnMr.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.conditionsDgvMnMr.Size = new System.Drawing.Size(495, 170);
        this.conditionsDgvMnMr.TabIndex = 40;
        this.conditionsDgvMnMr.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.ConditionsDgvOnCellContentClick);
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.Location = new System.Drawing.Point(6, 100);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(452, 13);
        this.label4.TabIndex = 80;
        this.label4.Text = "Select at least one condition that needs to be evaluated _before_ evaluating the" +
"folder template.";
        // 
        // removeCustomFolderBtn
        // 
        this.removeCustomFolderBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.removeCustomFolderBtn.Location = new System.Drawing.Point(267, 350);
        this.removeCustomFolderBtn.Name = "removeCustomFolderBtn";
        this.removeCustomFolderBtn.Size = new System.Drawing.Size(75, 23);
        this.removeCustomFolderBtn.TabIndex = 82;
        this.removeCustomFolderBtn.Text = "Remove";
        this.removeCustomFolderBtn.UseVisualStyleBackColor = true;
        this.removeCustomFolderBtn.Click += new System.EventHandler(this.RemoveNodeBtnMnMrOnClick);
        // 
        // removeConditionRowBtnMnMr
        // 
        this.removeConditionRowBtnMnMr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.removeConditionRowBtnMnMr.Location = new System.Drawing.Point(348, 350);
        this.removeConditionRowBtnMnMr.Name = "removeConditionRowBtnMnMr";
        this.removeConditionRowBtnMnMr.Size = new System.Drawing.Size(75, 23);
        this.removeConditionRowBtnMnMr.TabIndex = 49;
        this.removeConditionRowBtnMnMr.Text = "-";
        this.removeConditionRowBtnMnMr.UseVisualStyleBackColor = true;
        this.removeConditionRowBtnMnMr.Click += new System.EventHandler(this.RemoveConditionRowBtnMnMrOnClick);
        // 
        // saveCustomFoldersBtn
        // 
        this.saveCustomFoldersBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.saveCustomFoldersBtn.Location = new System.Drawing.Point(429, 350);
        this.saveCustomFoldersBtn.Name = "saveCustomFoldersBtn";
        this.saveCustomFoldersBtn.Size = new System.Drawing.Size(75, 23);
        this.saveCustomFoldersBtn.TabIndex = 36;
        this.saveCustomFoldersBtn.Text = "Save";
        this.saveCustomFoldersBtn.UseVisualStyleBackColor = true;
        this.saveCustomFoldersBtn.Click += new System.EventHandler(this.SaveConfirmationFormClick);
        // 
        // cancelCustomFoldersBtn
        // 
        this.cancelCustomFoldersBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.cancelCustomFoldersBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelCustomFoldersBtn.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.cancelCustomFoldersBtn.Location = new System.Drawing.Point(444, 512);
        this.cancelCustomFoldersBtn.Name = "cancelCustomFoldersBtn";
        this.cancelCustomFoldersBtn.Size = new System.Drawing.Size(75, 23);
        this.cancelCustomFoldersBtn.TabIndex = 35;
        this.cancelCustomFoldersBtn.Text = "Cancel";
        this.cancelCustomFoldersBtn.UseVisualStyleBackColor = false;
        // 
        // okCustomFoldersBtn
        // 
        this.okCustomFoldersBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okCustomFoldersBtn.Location = new System.Drawing.Point(363, 512);
        this.okCustomFoldersBtn.Name = "okCustomFoldersBtn";
        this.okCustomFoldersBtn.Size = new System.Drawing.Size(75, 23);
        this.okCustomFoldersBtn.TabIndex = 34;
        this.okCustomFoldersBtn.Text = "OK";
        this.okCustomFoldersBtn.UseVisualStyleBackColor = false;
        this.okCustomFoldersBtn.Click += new System.EventHandler(this.OkBtnClickMnMr);
        // 
        // label19
        // 
        this.label19.BackColor = System.Drawing.SystemColors.Control;
        this.label19.Dock = System.Windows.Forms.DockStyle.Top;
        this.label19.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label19.Location = new System.Drawing.Point(0, 0);
        this.label19.Name = "label19";
        this.label19.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
        this.label19.Size = new System.Drawing.Size(870, 60);
        this.label19.TabIndex = 398;
        this.label19.Text = "Settings window for custom folders";
        this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // toolTip
        // 
        this.toolTip.AutomaticDelay = 750;
        // 
        // CustomFoldersForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.cancelCustomFoldersBtn;
        this.ClientSize = new System.Drawing.Size(870, 608);
        this.Controls.Add(this.customFolderSplitter);
        this.Controls.Add(this.label19);
        this.Controls.Add(this.customFolderTemplatesPnlMnMr);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "Settings";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Settings";
        this.Load += new System.EventHandler(this.CfSettingsOnLoad);
        this.customFolderSplitter.Panel1.ResumeLayout(false);
        this.customFolderSplitter.Panel2.ResumeLayout(false);
        this.customFolderSplitter.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.customFolderSplitter)).EndInit();
        this.customFolderSplitter.ResumeLayout(false);
        this.conditionsGrpBoxAdvSetOpt.ResumeLayout(false);
        this.customFolderGroupBoxAdvSetOpt.ResumeLayout(false);
        this.customFolderGroupBoxAdvSetOpt.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.maxSubfoldersNmrcUpDwnMnMr)).EndInit();
        this.customFolderCndPnlMnMr.ResumeLayout(false);
        this.customFolderCndPnlMnMr.PerformLayout();
        this.panelExtended.ResumeLayout(false);
        this.panelExtended.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.conditionsDgvMnMr)).EndInit();
        this.ResumeLayout(false);

    }
}
