using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;

public partial class CustomFoldersForm
{
   /// <summary> 
   /// Required designer variable.
   /// </summary>
   private IContainer components;

   /// <summary> 
   /// Clean up any resources being used.
   /// </summary>
   /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
   protected override void Dispose(bool disposing)
   {
      if (disposing == true && this.components != null)
      {
         this.components.Dispose();
      }
      base.Dispose(disposing);
   }

   #region Windows Form Designer generated code

   /// <summary>
   /// Required method for Designer support - do not modify
   /// the contents of this method with the code editor.
   /// </summary>
   private void InitializeComponent()
   {
     this.components = new global::System.ComponentModel.Container();
      DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
      DataGridViewCellStyle cellStyle2 = new DataGridViewCellStyle();
     this.panel1 = new Panel();
     this.treeview = new TreeView();
     this.checkBox1 = new CheckBox();
     this.splitContainer1 = new SplitContainer();
     this.label8 = new Label();
     this.cbShowSystemObjects = new CheckBox();
     this.label7 = new Label();
     this.groupBoxPresets = new GroupBox();
     this.cboxPresets = new ComboBox();
     this.btnPresetApply = new Button();
     this.groupBoxOperations = new GroupBox();
     this.cboxMaxCount = new NumericUpDown();
     this.lbNodeFullPathText = new Label();
     this.label3 = new Label();
     this.checkBoxExpanded = new CheckBox();
     this.lblIcon = new Label();
     this.btnIconSelect = new Button();
     this.lblFolderForNodes = new Label();
     this.panelTableName = new Panel();
     this.txtColumnName = new TextBox();
     this.panelTextField = new Panel();
     this.label6 = new Label();
     this.txtColumnDefinition = new TextBox();
     this.cboxColumnDataType = new ComboBox();
     this.btnConditionAdd = new Button();
     this.lbNodeCaption = new Label();
     this.txtFolderName = new TextBox();
     this.dataGridViewOperations = new DataGridView();
     this.label4 = new Label();
     this.btnFolderDelete = new Button();
     this.btnFolderUpdate = new Button();
     this.btnFolderAdd = new Button();
     this.btnCancel = new Button();
     this.btnOk = new Button();
     this.lblInfo = new Label();
     this.toolTip1 = new ToolTip(this.components);
      ((ISupportInitialize) (this.splitContainer1)).BeginInit();
      this.splitContainer1.Panel1.SuspendLayout();
      this.splitContainer1.Panel2.SuspendLayout();
      this.splitContainer1.SuspendLayout();
      this.groupBoxPresets.SuspendLayout();
      this.groupBoxOperations.SuspendLayout();
      ((ISupportInitialize) (this.cboxMaxCount)).BeginInit();
      this.panelTableName.SuspendLayout();
      this.panelTextField.SuspendLayout();
      ((ISupportInitialize) (this.dataGridViewOperations)).BeginInit();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.FromArgb(((int) (((byte) (0)))), ((int) (((byte) (127)))), ((int) (((byte) (128)))));
      this.panel1.Dock = DockStyle.Bottom;
      this.panel1.Location = new System.Drawing.Point(0, 571);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(800, 5);
      this.panel1.TabIndex = 4;
      // 
      // treeview
      // 
      this.treeview.AllowDrop = true;
      this.treeview.Dock = DockStyle.Fill;
      this.treeview.HideSelection = false;
      this.treeview.Location = new System.Drawing.Point(0, 23);
      this.treeview.Name = "treeview";
      this.treeview.Size = new System.Drawing.Size(380, 505);
      this.treeview.TabIndex = 1;
      this.treeview.ItemDrag += new ItemDragEventHandler(this.treeview_ItemDrag);
      this.treeview.AfterSelect += new TreeViewEventHandler(this.treeview_AfterSelect);
      this.treeview.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeview_NodeMouseClick);
      this.treeview.DragDrop += new DragEventHandler(this.treeview_DragDrop);
      this.treeview.DragEnter += new DragEventHandler(this.treeview_DragEnter);
      this.treeview.DragOver += new DragEventHandler(this.treeview_DragOver);
      // 
      // checkBox1
      // 
      this.checkBox1.AutoSize = true;
      this.checkBox1.Location = new System.Drawing.Point(7, 5);
      this.checkBox1.Name = "checkBox1";
      this.checkBox1.Size = new System.Drawing.Size(193, 21);
      this.checkBox1.TabIndex = 2;
      this.checkBox1.Text = "Display Icons on Columns";
      this.checkBox1.UseVisualStyleBackColor = true;
      this.checkBox1.CheckedChanged += new System.EventHandler(this.UpdateTrigger);
      // 
      // splitContainer1
      // 
      this.splitContainer1.Dock = DockStyle.Fill;
      this.splitContainer1.Location = new System.Drawing.Point(0, 43);
      this.splitContainer1.Name = "splitContainer1";
      // 
      // splitContainer1.Panel1
      // 
      this.splitContainer1.Panel1.Controls.Add(this.treeview);
      this.splitContainer1.Panel1.Controls.Add(this.label8);
      // 
      // splitContainer1.Panel2
      // 
      this.splitContainer1.Panel2.Controls.Add(this.label7);
      this.splitContainer1.Panel2.Controls.Add(this.groupBoxPresets);
      this.splitContainer1.Panel2.Controls.Add(this.groupBoxOperations);
      this.splitContainer1.Panel2.Controls.Add(this.btnCancel);
      this.splitContainer1.Panel2.Controls.Add(this.btnOk);
      this.splitContainer1.Panel2.Controls.Add(this.checkBox1);
      this.splitContainer1.Size = new System.Drawing.Size(800, 528);
      this.splitContainer1.SplitterDistance = 380;
      this.splitContainer1.TabIndex = 0;
      // 
      // label8
      // 
      this.label8.BackColor = SystemColors.Window;
      this.label8.BorderStyle = BorderStyle.FixedSingle;
      this.label8.Dock = DockStyle.Top;
      this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
      this.label8.Location = new System.Drawing.Point(0, 0);
      this.label8.Name = "label8";
      this.label8.Padding = new Padding(10, 0, 0, 0);
      this.label8.Size = new System.Drawing.Size(380, 23);
      this.label8.TabIndex = 354;
      this.label8.Text = "folders:";
      this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // cbShowSystemObjects
      // 
      this.cbShowSystemObjects.AutoSize = true;
      this.cbShowSystemObjects.Location = new System.Drawing.Point(10, 278);
      this.cbShowSystemObjects.Name = "cbShowSystemObjects";
      this.cbShowSystemObjects.Size = new System.Drawing.Size(186, 21);
      this.cbShowSystemObjects.TabIndex = 344;
      this.cbShowSystemObjects.Text = "Show System Objects";
      this.cbShowSystemObjects.UseVisualStyleBackColor = true;
      // 
      // label7
      // 
      this.label7.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.label7.BackColor = SystemColors.Control;
      this.label7.ForeColor = System.Drawing.Color.DarkGreen;
      this.label7.Location = new System.Drawing.Point(7, 392);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(400, 30);
      this.label7.TabIndex = 181;
      this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // groupBoxPresets
      // 
      this.groupBoxPresets.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxPresets.Controls.Add(this.cboxPresets);
      this.groupBoxPresets.Controls.Add(this.btnPresetApply);
      this.groupBoxPresets.Location = new System.Drawing.Point(7, 425);
      this.groupBoxPresets.Name = "groupBoxPresets";
      this.groupBoxPresets.Size = new System.Drawing.Size(400, 60);
      this.groupBoxPresets.TabIndex = 181;
      this.groupBoxPresets.TabStop = false;
      this.groupBoxPresets.Text = "";
      // 
      // cboxPresets
      // 
      this.cboxPresets.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.cboxPresets.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
      this.cboxPresets.AutoCompleteSource = AutoCompleteSource.ListItems;
      this.cboxPresets.DropDownHeight = 300;
      this.cboxPresets.FormattingEnabled = true;
      this.cboxPresets.IntegralHeight = false;
      this.cboxPresets.Location = new System.Drawing.Point(9, 25);
      this.cboxPresets.Name = "cboxPresets";
      this.cboxPresets.Size = new System.Drawing.Size(250, 24);
      this.cboxPresets.TabIndex = 57;
      // 
      // btnPresetApply
      // 
      this.btnPresetApply.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnPresetApply.Location = new System.Drawing.Point(266, 24);
      this.btnPresetApply.Name = "btnPresetApply";
      this.btnPresetApply.Size = new System.Drawing.Size(60, 25);
      this.btnPresetApply.TabIndex = 60;
      this.btnPresetApply.Text = "";
      this.btnPresetApply.UseVisualStyleBackColor = true;
      this.btnPresetApply.Click += new System.EventHandler(this.btnPresetApply_Click);
      // 
      // groupBoxOperations
      // 
      this.groupBoxOperations.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.groupBoxOperations.Controls.Add(this.cbShowSystemObjects);
      this.groupBoxOperations.Controls.Add(this.cboxMaxCount);
      this.groupBoxOperations.Controls.Add(this.lbNodeFullPathText);
      this.groupBoxOperations.Controls.Add(this.label3);
      this.groupBoxOperations.Controls.Add(this.checkBoxExpanded);
      this.groupBoxOperations.Controls.Add(this.lblIcon);
      this.groupBoxOperations.Controls.Add(this.btnIconSelect);
      this.groupBoxOperations.Controls.Add(this.lblFolderForNodes);
      this.groupBoxOperations.Controls.Add(this.panelTableName);
      this.groupBoxOperations.Controls.Add(this.lbNodeCaption);
      this.groupBoxOperations.Controls.Add(this.txtFolderName);
      this.groupBoxOperations.Controls.Add(this.dataGridViewOperations);
      this.groupBoxOperations.Controls.Add(this.label4);
      this.groupBoxOperations.Controls.Add(this.btnFolderDelete);
      this.groupBoxOperations.Controls.Add(this.btnFolderUpdate);
      this.groupBoxOperations.Controls.Add(this.btnFolderAdd);
      this.groupBoxOperations.Location = new System.Drawing.Point(7, 30);
      this.groupBoxOperations.Name = "groupBoxOperations";
      this.groupBoxOperations.Size = new System.Drawing.Size(400, 360);
      this.groupBoxOperations.TabIndex = 3;
      this.groupBoxOperations.TabStop = false;
      this.groupBoxOperations.Text = "Folder:";
      // 
      // cboxMaxCount
      // 
      this.cboxMaxCount.BorderStyle = BorderStyle.FixedSingle;
      this.cboxMaxCount.Location = new System.Drawing.Point(150, 250);
      this.cboxMaxCount.Maximum = new decimal(new int[] {
         200,
         0,
         0,
         0});
      this.cboxMaxCount.Name = "cboxMaxCount";
      this.cboxMaxCount.Size = new System.Drawing.Size(56, 22);
      this.cboxMaxCount.TabIndex = 260;
      this.cboxMaxCount.TextAlign = HorizontalAlignment.Center;
      // 
      // lbNodeFullPathText
      // 
      this.lbNodeFullPathText.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lbNodeFullPathText.BackColor = Color.White;
      this.lbNodeFullPathText.BorderStyle = BorderStyle.FixedSingle;
      this.lbNodeFullPathText.ForeColor = System.Drawing.Color.DarkRed;
      this.lbNodeFullPathText.Location = new System.Drawing.Point(9, 328);
      this.lbNodeFullPathText.Name = "lbNodeFullPathText";
      this.lbNodeFullPathText.Size = new System.Drawing.Size(180, 24);
      this.lbNodeFullPathText.TabIndex = 148;
      this.lbNodeFullPathText.Text = "Visible";
      this.lbNodeFullPathText.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.lbNodeFullPathText.Visible = false;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.Location = new System.Drawing.Point(212, 252);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(17, 14);
      this.label3.TabIndex = 243;
      this.label3.Text = "0";
      // 
      // checkBoxExpanded
      // 
      this.checkBoxExpanded.AutoSize = true;
      this.checkBoxExpanded.Location = new System.Drawing.Point(10, 300);
      this.checkBoxExpanded.Name = "checkBoxExpanded";
      this.checkBoxExpanded.Size = new System.Drawing.Size(209, 21);
      this.checkBoxExpanded.TabIndex = 172;
      this.checkBoxExpanded.Text = "Optionally use Caption ( path )";
      this.checkBoxExpanded.UseVisualStyleBackColor = true;
      // 
      // lblIcon
      // 
      this.lblIcon.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.lblIcon.AutoSize = true;
      this.lblIcon.Location = new System.Drawing.Point(280, 20);
      this.lblIcon.Name = "lblIcon";
      this.lblIcon.Size = new System.Drawing.Size(60, 14);
      this.lblIcon.TabIndex = 60;
      this.lblIcon.Text = "";
      // 
      // btnIconSelect
      // 
      this.btnIconSelect.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnIconSelect.BackgroundImage = Resources.FolderIcon();
      this.btnIconSelect.BackgroundImageLayout = ImageLayout.Center;
      this.btnIconSelect.FlatStyle = FlatStyle.Flat;
      this.btnIconSelect.Location = new System.Drawing.Point(330, 33);
      this.btnIconSelect.Name = "btnIconSelect";
      this.btnIconSelect.Size = new System.Drawing.Size(53, 29);
      this.btnIconSelect.TabIndex = 35;
      this.btnIconSelect.UseVisualStyleBackColor = true;
      this.btnIconSelect.Click += new System.EventHandler(this.button1_Click);
      // 
      // lblFolderForNodes
      // 
      this.lblFolderForNodes.AutoSize = true;
      this.lblFolderForNodes.Location = new System.Drawing.Point(6, 20);
      this.lblFolderForNodes.Name = "lblFolderForNodes";
      this.lblFolderForNodes.Size = new System.Drawing.Size(158, 14);
      this.lblFolderForNodes.TabIndex = 54;
      this.lblFolderForNodes.Text = "Folder for matched nodes";
      // 
      // panelTableName
      // 
      this.panelTableName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.panelTableName.BackColor = System.Drawing.Color.Transparent;
      this.panelTableName.Controls.Add(this.txtColumnName);
      this.panelTableName.Controls.Add(this.panelTextField);
      this.panelTableName.Controls.Add(this.cboxColumnDataType);
      this.panelTableName.Controls.Add(this.btnConditionAdd);
      this.panelTableName.Location = new System.Drawing.Point(6, 98);
      this.panelTableName.Name = "panelTableName";
      this.panelTableName.Size = new System.Drawing.Size(388, 40);
      this.panelTableName.TabIndex = 5;
      // 
      // txtColumnName
      // 
      this.txtColumnName.Location = new System.Drawing.Point(70, 8);
      this.txtColumnName.Name = "txtColumnName";
      this.txtColumnName.Size = new System.Drawing.Size(250, 22);
      this.txtColumnName.TabIndex = 7;
      // 
      // panelTextField
      // 
      this.panelTextField.BackColor = System.Drawing.Color.Transparent;
      this.panelTextField.Controls.Add(this.label6);
      this.panelTextField.Controls.Add(this.txtColumnDefinition);
      this.panelTextField.Location = new System.Drawing.Point(70, 8);
      this.panelTextField.Name = "panelTextField";
      this.panelTextField.Size = new System.Drawing.Size(250, 29);
      this.panelTextField.TabIndex = 33;
      this.panelTextField.Visible = false;
      // 
      // label6
      // 
      this.label6.AutoSize = true;
      this.label6.Location = new System.Drawing.Point(70, 4);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(54, 14);
      this.label6.TabIndex = 82;
      this.label6.Text = "Keyword";
      // 
      // txtColumnDefinition
      // 
      this.txtColumnDefinition.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.txtColumnDefinition.Location = new System.Drawing.Point(140, 0);
      this.txtColumnDefinition.Name = "txtColumnDefinition";
      this.txtColumnDefinition.Size = new System.Drawing.Size(65, 22);
      this.txtColumnDefinition.TabIndex = 33;
      // 
      // cboxColumnDataType
      // 
      this.cboxColumnDataType.DropDownStyle = ComboBoxStyle.DropDownList;
      this.cboxColumnDataType.DropDownWidth = 65;
      this.cboxColumnDataType.FormattingEnabled = true;
      this.cboxColumnDataType.Location = new System.Drawing.Point(1, 8);
      this.cboxColumnDataType.Name = "cboxColumnDataType";
      this.cboxColumnDataType.Size = new System.Drawing.Size(65, 24);
      this.cboxColumnDataType.TabIndex = 44;
      this.cboxColumnDataType.SelectionChangeCommitted += new System.EventHandler(this.controlValueSelected);
      // 
      // btnConditionAdd
      // 
      this.btnConditionAdd.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
      this.btnConditionAdd.Location = new System.Drawing.Point(325, 4);
      this.btnConditionAdd.Name = "btnConditionAdd";
      this.btnConditionAdd.Size = new System.Drawing.Size(59, 25);
      this.btnConditionAdd.TabIndex = 52;
      this.btnConditionAdd.Text = "Add";
      this.btnConditionAdd.UseVisualStyleBackColor = true;
      this.btnConditionAdd.Click += new System.EventHandler(this.btnConditionAdd_Click);
      // 
      // lbNodeCaption
      // 
      this.lbNodeCaption.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.lbNodeCaption.Location = new System.Drawing.Point(9, 68);
      this.lbNodeCaption.Name = "lbNodeCaption";
      this.lbNodeCaption.Size = new System.Drawing.Size(385, 30);
      this.lbNodeCaption.TabIndex = 261;
      this.lbNodeCaption.Text = "Caption:";
      this.lbNodeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // txtFolderName
      // 
      this.txtFolderName.Anchor = ((System.Windows.Forms.AnchorStyles) (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.txtFolderName.Location = new System.Drawing.Point(6, 38);
      this.txtFolderName.Name = "txtFolderName";
      this.txtFolderName.Size = new System.Drawing.Size(260, 22);
      this.txtFolderName.TabIndex = 4;
      // 
      // dataGridViewOperations
      // 
      this.dataGridViewOperations.AllowDrop = true;
      this.dataGridViewOperations.AllowUserToAddRows = false;
      this.dataGridViewOperations.AllowUserToDeleteRows = false;
      this.dataGridViewOperations.AllowUserToResizeRows = false;
      this.dataGridViewOperations.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.dataGridViewOperations.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
      this.dataGridViewOperations.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
      this.dataGridViewOperations.BackgroundColor = Color.White;
      this.dataGridViewOperations.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
      cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
      cellStyle.BackColor = SystemColors.Control;
      cellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
      cellStyle.ForeColor = SystemColors.WindowText;
      cellStyle.SelectionBackColor = SystemColors.Control;
      cellStyle.SelectionForeColor = SystemColors.ControlText;
      cellStyle.WrapMode = DataGridViewTriState.True;
      this.dataGridViewOperations.ColumnHeadersDefaultCellStyle = cellStyle;
      this.dataGridViewOperations.ColumnHeadersHeight = 22;
      this.dataGridViewOperations.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
      cellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
      cellStyle2.BackColor = SystemColors.Window;
      cellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte) (0)));
      cellStyle2.ForeColor = SystemColors.ControlText;
      cellStyle2.SelectionBackColor = SystemColors.Highlight;
      cellStyle2.SelectionForeColor = SystemColors.HighlightText;
      cellStyle2.WrapMode = DataGridViewTriState.False;
      this.dataGridViewOperations.DefaultCellStyle = cellStyle2;
      this.dataGridViewOperations.EnableHeadersVisualStyles = false;
      this.dataGridViewOperations.GridColor = SystemColors.Control;
      this.dataGridViewOperations.Location = new System.Drawing.Point(9, 142);
      this.dataGridViewOperations.MultiSelect = false;
      this.dataGridViewOperations.Name = "dataGridViewOperations";
      this.dataGridViewOperations.ReadOnly = true;
      this.dataGridViewOperations.RowHeadersVisible = false;
      this.dataGridViewOperations.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
      this.dataGridViewOperations.SelectionMode = DataGridViewSelectionMode.CellSelect;
      this.dataGridViewOperations.Size = new System.Drawing.Size(385, 100);
      this.dataGridViewOperations.TabIndex = 35;
      this.dataGridViewOperations.CellClick += new DataGridViewCellEventHandler(this.dataGridView1_CellClick);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.Location = new System.Drawing.Point(6, 252);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(130, 14);
      this.label4.TabIndex = 78;
      this.label4.Text = "Return Maximum Rows";
      // 
      // btnFolderDelete
      // 
      this.btnFolderDelete.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnFolderDelete.Location = new System.Drawing.Point(196, 328);
      this.btnFolderDelete.Name = "btnFolderDelete";
      this.btnFolderDelete.Size = new System.Drawing.Size(60, 25);
      this.btnFolderDelete.TabIndex = 80;
      this.btnFolderDelete.Text = "Delete";
      this.btnFolderDelete.UseVisualStyleBackColor = true;
      this.btnFolderDelete.Click += new System.EventHandler(this.btnFolderDelete_Click);
      // 
      // btnFolderUpdate
      // 
      this.btnFolderUpdate.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnFolderUpdate.Location = new System.Drawing.Point(266, 328);
      this.btnFolderUpdate.Name = "btnFolderUpdate";
      this.btnFolderUpdate.Size = new System.Drawing.Size(60, 25);
      this.btnFolderUpdate.TabIndex = 47;
      this.btnFolderUpdate.Text = "";
      this.btnFolderUpdate.UseVisualStyleBackColor = true;
      this.btnFolderUpdate.Click += new System.EventHandler(this.btnFolderUpdate_Click);
      // 
      // btnFolderAdd
      // 
      this.btnFolderAdd.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnFolderAdd.Location = new System.Drawing.Point(334, 328);
      this.btnFolderAdd.Name = "btnFolderAdd";
      this.btnFolderAdd.Size = new System.Drawing.Size(60, 25);
      this.btnFolderAdd.TabIndex = 14;
      this.btnFolderAdd.Text = "";
      this.btnFolderAdd.UseVisualStyleBackColor = true;
      this.btnFolderAdd.Click += new System.EventHandler(this.btnFolderAdd_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnCancel.DialogResult = DialogResult.Cancel;
      this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this.btnCancel.Location = new System.Drawing.Point(245, 492);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 28);
      this.btnCancel.TabIndex = 27;
      this.btnCancel.Text = "X";
      this.btnCancel.UseVisualStyleBackColor = false;
      // 
      // btnOk
      // 
      this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
      this.btnOk.Location = new System.Drawing.Point(326, 492);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(75, 28);
      this.btnOk.TabIndex = 50;
      this.btnOk.Text = "OK";
      this.btnOk.UseVisualStyleBackColor = false;
      this.btnOk.Click += new System.EventHandler(this.Save);
      // 
      // lblInfo
      // 
      this.lblInfo.BackColor = SystemColors.Control;
      this.lblInfo.Dock = DockStyle.Top;
      this.lblInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
      this.lblInfo.Location = new System.Drawing.Point(0, 0);
      this.lblInfo.Name = "lblInfo";
      this.lblInfo.Padding = new Padding(25, 0, 0, 0);
      this.lblInfo.Size = new System.Drawing.Size(800, 43);
      this.lblInfo.TabIndex = 396;
      this.lblInfo.Text = Resources.sep;
      this.lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // toolTip1
      // 
      this.toolTip1.AutomaticDelay = 65;
      // 
      // CustomFoldersForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(800, 576);
      this.Controls.Add(this.splitContainer1);
      this.Controls.Add(this.lblInfo);
      this.Controls.Add(this.panel1);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Custom Folder";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Custom Folder";
      this.Load += new System.EventHandler(this.frmOperationMaster_Load);
      this.splitContainer1.Panel1.ResumeLayout(false);
      this.splitContainer1.Panel2.ResumeLayout(false);
      this.splitContainer1.Panel2.PerformLayout();
      ((ISupportInitialize) (this.splitContainer1)).EndInit();
      this.splitContainer1.ResumeLayout(false);
      this.groupBoxPresets.ResumeLayout(false);
      this.groupBoxOperations.ResumeLayout(false);
      this.groupBoxOperations.PerformLayout();
      ((ISupportInitialize) (this.cboxMaxCount)).EndInit();
      this.panelTableName.ResumeLayout(false);
      this.panelTableName.PerformLayout();
      this.panelTextField.ResumeLayout(false);
      this.panelTextField.PerformLayout();
      ((ISupportInitialize) (this.dataGridViewOperations)).EndInit();
      this.ResumeLayout(false);

   }

   #endregion

   private Panel panel1;
   private TreeView treeview;
   private CheckBox checkBox1;
   private SplitContainer splitContainer1;
   private Label lbNodeCaption;
   private Label lblInfo;
   private Button btnFolderAdd;
   private TextBox txtFolderName;
   private Label lblFolderForNodes;
   private Button btnFolderDelete;
   private Label label4;
   private DataGridView dataGridViewOperations;
   private Button btnOk;
   private Button btnCancel;
   private Button btnFolderUpdate;
   private Panel panelTableName;
   private Panel panelTextField;
   private Label label6;
   private TextBox txtColumnDefinition;
   private ComboBox cboxColumnDataType;
   private TextBox txtColumnName;
   private Button btnConditionAdd;
   private Label label8;
   private GroupBox groupBoxOperations;
   private Button btnPresetApply;
   private GroupBox groupBoxPresets;
   private ComboBox cboxPresets;
   private Label label7;
   private Button btnIconSelect;
   private Label lblIcon;
   private CheckBox checkBoxExpanded;
   private Label label3;
   private ToolTip toolTip1;
   private Label lbNodeFullPathText;
   private NumericUpDown cboxMaxCount;
   private CheckBox cbShowSystemObjects;
}
