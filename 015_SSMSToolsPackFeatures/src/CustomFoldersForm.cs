/*
 * Provides a dialog for editing custom folder definitions shown as a tree. Selecting the root node
 * starts a new, empty RecordSet, and selecting a DatabaseNode loads that node's RecordSet. Either
 * way the result is held in selectedFolder, which the grid, text boxes and buttons all edit.
 * Saving and deleting change the Workspace returned by rootNode.GetOwner(), then rebuild the tree
 * through CustomFoldersPanel. OK writes that workspace into the shared settings XML. Every handler
 * depends on rootNode and its owner, and InitializeConditionsGrid must run before the grid's cell
 * clicks are handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.OeCustomFolders;

public partial class CustomFoldersForm : Form
{
    /// <summary>
    /// Win32 scroll message sent to the tree while dragging; wParam 1 scrolls one line down and 0
    /// scrolls one line up.
    /// </summary>
    private const uint WM_VSCROLL = 0x115;

    /// <summary>
    /// Selecting this node starts a new folder, and the workspace returned by its GetOwner() holds
    /// all folders that save, delete and OK work on.
    /// </summary>
    private ExplorerNode rootNode;
    /// <summary>
    /// Passed unchanged to every CustomFoldersPanel rebuild of the tree.
    /// </summary>
    private List<TreeNode> nodes;
    /// <summary>
    /// Default width of txt_rename_value, restored whenever a non-Rename condition type is chosen.
    /// </summary>
    private int itemWidth;
    /// <summary>
    /// Index that Columns.Add returned for the checkbox column; cell clicks outside this column are
    /// ignored.
    /// </summary>
    private int conditionColumn;
    /// <summary>
    /// The folder being edited; every grid, save and delete handler reads or changes it.
    /// </summary>
    private RecordSet selectedFolder;
    private System.ComponentModel.IContainer components;

    public string SearchText
    {
        get;
        private set;
    }

    /// <summary>
    /// Builds every control and attaches every event handler used below; layout stays suspended
    /// until all properties are set, so it runs only once.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        this.pnl_show_description = new System.Windows.Forms.Panel();
        this.trvw_folders = new System.Windows.Forms.TreeView();
        this.chk_show_descriptions = new System.Windows.Forms.CheckBox();
        this.scont_folder_settings = new System.Windows.Forms.SplitContainer();
        this.lbl_folders_info = new System.Windows.Forms.Label();
        this.chk_display_folders_objects_count = new System.Windows.Forms.CheckBox();
        this.lbl_message = new System.Windows.Forms.Label();
        this.gbx_conditions = new System.Windows.Forms.GroupBox();
        this.cmb_condition_filters_clear_top_level_folder = new System.Windows.Forms.ComboBox();
        this.btn_clear_top_level_folder_conditions = new System.Windows.Forms.Button();
        this.gbx_conditions_config = new System.Windows.Forms.GroupBox();
        this.num_set_sort_level = new System.Windows.Forms.NumericUpDown();
        this.lbl_error = new System.Windows.Forms.Label();
        this.chk_apply_to_children = new System.Windows.Forms.CheckBox();
        this.lbl_how_to_use = new System.Windows.Forms.Label();
        this.lbl_folder_image = new System.Windows.Forms.Label();
        this.btn_folder_image = new System.Windows.Forms.Button();
        this.pnl_conditions = new System.Windows.Forms.Panel();
        this.txt_rename_value = new System.Windows.Forms.TextBox();
        this.pnl_selection_option = new System.Windows.Forms.Panel();
        this.lbl_to = new System.Windows.Forms.Label();
        this.txt_condition_to_value = new System.Windows.Forms.TextBox();
        this.cmb_condition_type = new System.Windows.Forms.ComboBox();
        this.btn_remove_all_conditions = new System.Windows.Forms.Button();
        this.lbl_selected_folder = new System.Windows.Forms.Label();
        this.txt_selected_folder = new System.Windows.Forms.TextBox();
        this.lbl_description = new System.Windows.Forms.Label();
        this.lbl_conditions = new System.Windows.Forms.Label();
        this.dgrd_conditions = new System.Windows.Forms.DataGridView();
        this.btn_remove_condition = new System.Windows.Forms.Button();
        this.btn_edit_condition = new System.Windows.Forms.Button();
        this.btn_add_condition = new System.Windows.Forms.Button();
        this.btn_ok = new System.Windows.Forms.Button();
        this.btn_cancel = new System.Windows.Forms.Button();
        this.lbl_top_label = new System.Windows.Forms.Label();
        this.tltp_tooltip = new System.Windows.Forms.ToolTip(this.components);
        ((System.ComponentModel.ISupportInitialize)(this.scont_folder_settings)).BeginInit();
        this.scont_folder_settings.Panel1.SuspendLayout();
        this.scont_folder_settings.Panel2.SuspendLayout();
        this.scont_folder_settings.SuspendLayout();
        this.gbx_conditions.SuspendLayout();
        this.gbx_conditions_config.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.num_set_sort_level)).BeginInit();
        this.pnl_conditions.SuspendLayout();
        this.pnl_selection_option.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgrd_conditions)).BeginInit();
        this.SuspendLayout();
        // 
        // pnl_show_description
        // 
        this.pnl_show_description.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(128)))));
        this.pnl_show_description.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnl_show_description.Location = new System.Drawing.Point(0, 421);
        this.pnl_show_description.Name = "pnl_show_description";
        this.pnl_show_description.Size = new System.Drawing.Size(422, 5);
        this.pnl_show_description.TabIndex = 4;
        // 
        // trvw_folders
        // 
        this.trvw_folders.AllowDrop = true;
        this.trvw_folders.Dock = System.Windows.Forms.DockStyle.Fill;
        this.trvw_folders.HideSelection = false;
        this.trvw_folders.Location = new System.Drawing.Point(0, 113);
        this.trvw_folders.Name = "trvw_folders";
        this.trvw_folders.Size = new System.Drawing.Size(423, 424);
        this.trvw_folders.TabIndex = 1;
        this.trvw_folders.ItemDrag += Trvw_folders_ItemDrag;
        this.trvw_folders.AfterSelect += Trvw_folders_AfterSelect;
        this.trvw_folders.NodeMouseClick += Trvw_folders_NodeMouseClick;
        this.trvw_folders.DragDrop += Trvw_folders_DragDrop;
        this.trvw_folders.DragEnter += Trvw_folders_DragEnter;
        this.trvw_folders.DragOver += Trvw_folders_DragOver;
        // 
        // chk_show_descriptions
        // 
        this.chk_show_descriptions.AutoSize = true;
        this.chk_show_descriptions.Location = new System.Drawing.Point(45, 25);
        this.chk_show_descriptions.Name = "chk_show_descriptions";
        this.chk_show_descriptions.Size = new System.Drawing.Size(425, 76);
        this.chk_show_descriptions.TabIndex = 2;
        this.chk_show_descriptions.Text = "Show folders description between folder that does not have a custom sorting conf" +
"iguration";
        this.chk_show_descriptions.UseVisualStyleBackColor = true;
        this.chk_show_descriptions.CheckedChanged += chk_show_descriptions_CheckedChanged;
        // 
        // scont_folder_settings
        // 
        this.scont_folder_settings.Dock = System.Windows.Forms.DockStyle.Fill;
        this.scont_folder_settings.Location = new System.Drawing.Point(0, 61);
        this.scont_folder_settings.Name = "scont_folder_settings";
        // 
        // scont_folder_settings.Panel1
        // 
        this.scont_folder_settings.Panel1.Controls.Add(this.trvw_folders);
        this.scont_folder_settings.Panel1.Controls.Add(this.lbl_folders_info);
        // 
        // scont_folder_settings.Panel2
        // 
        this.scont_folder_settings.Panel2.Controls.Add(this.lbl_message);
        this.scont_folder_settings.Panel2.Controls.Add(this.gbx_conditions);
        this.scont_folder_settings.Panel2.Controls.Add(this.gbx_conditions_config);
        this.scont_folder_settings.Panel2.Controls.Add(this.btn_cancel);
        this.scont_folder_settings.Panel2.Controls.Add(this.btn_ok);
        this.scont_folder_settings.Panel2.Controls.Add(this.chk_show_descriptions);
        this.scont_folder_settings.Size = new System.Drawing.Size(422, 360);
        this.scont_folder_settings.SplitterDistance = 423;
        this.scont_folder_settings.TabIndex = 0;
        // 
        // lbl_folders_info
        // 
        this.lbl_folders_info.BackColor = System.Drawing.SystemColors.Window;
        this.lbl_folders_info.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lbl_folders_info.Dock = System.Windows.Forms.DockStyle.Top;
        this.lbl_folders_info.Font = new System.Drawing.Font("Arial Narrow", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lbl_folders_info.Location = new System.Drawing.Point(0, 0);
        this.lbl_folders_info.Name = "lbl_folders_info";
        this.lbl_folders_info.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
        this.lbl_folders_info.Size = new System.Drawing.Size(423, 113);
        this.lbl_folders_info.TabIndex = 354;
        this.lbl_folders_info.Text = "";
        this.lbl_folders_info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // chk_display_folders_objects_count
        // 
        this.chk_display_folders_objects_count.AutoSize = true;
        this.chk_display_folders_objects_count.Location = new System.Drawing.Point(45, 110);
        this.chk_display_folders_objects_count.Name = "chk_display_folders_objects_count";
        this.chk_display_folders_objects_count.Size = new System.Drawing.Size(1322, 76);
        this.chk_display_folders_objects_count.TabIndex = 13;
        this.chk_display_folders_objects_count.Text = "Show in trees view, how much objects are in the custom folder";
        this.chk_display_folders_objects_count.UseVisualStyleBackColor = true;
        // 
        // lbl_message
        // 
        this.lbl_message.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lbl_message.BackColor = System.Drawing.SystemColors.Control;
        this.lbl_message.ForeColor = System.Drawing.Color.DarkGreen;
        this.lbl_message.Location = new System.Drawing.Point(45, 389);
        this.lbl_message.Name = "lbl_message";
        this.lbl_message.Size = new System.Drawing.Size(400, 30);
        this.lbl_message.TabIndex = 181;
        this.lbl_message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // gbx_conditions
        // 
        this.gbx_conditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.gbx_conditions.Controls.Add(this.cmb_condition_filters_clear_top_level_folder);
        this.gbx_conditions.Controls.Add(this.btn_clear_top_level_folder_conditions);
        this.gbx_conditions.Location = new System.Drawing.Point(45, 405);
        this.gbx_conditions.Name = "gbx_conditions";
        this.gbx_conditions.Size = new System.Drawing.Size(400, 294);
        this.gbx_conditions.TabIndex = 181;
        this.gbx_conditions.TabStop = false;
        this.gbx_conditions.Text = "Folders conditions configurations";
        // 
        // cmb_condition_filters_clear_top_level_folder
        // 
        this.cmb_condition_filters_clear_top_level_folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.cmb_condition_filters_clear_top_level_folder.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
        this.cmb_condition_filters_clear_top_level_folder.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
        this.cmb_condition_filters_clear_top_level_folder.DropDownHeight = 341;
        this.cmb_condition_filters_clear_top_level_folder.FormattingEnabled = true;
        this.cmb_condition_filters_clear_top_level_folder.IntegralHeight = false;
        this.cmb_condition_filters_clear_top_level_folder.Location = new System.Drawing.Point(52, 87);
        this.cmb_condition_filters_clear_top_level_folder.Name = "cmb_condition_filters_clear_top_level_folder";
        this.cmb_condition_filters_clear_top_level_folder.Size = new System.Drawing.Size(427, 56);
        this.cmb_condition_filters_clear_top_level_folder.TabIndex = 6;
        // 
        // btn_clear_top_level_folder_conditions
        // 
        this.btn_clear_top_level_folder_conditions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_clear_top_level_folder_conditions.Location = new System.Drawing.Point(295, 42);
        this.btn_clear_top_level_folder_conditions.Name = "btn_clear_top_level_folder_conditions";
        this.btn_clear_top_level_folder_conditions.Size = new System.Drawing.Size(209, 87);
        this.btn_clear_top_level_folder_conditions.TabIndex = 2;
        this.btn_clear_top_level_folder_conditions.Text = "Apply to all folders";
        this.btn_clear_top_level_folder_conditions.UseVisualStyleBackColor = true;
        this.btn_clear_top_level_folder_conditions.Click += Btn_clear_top_level_folder_conditions_Click;
        // 
        // gbx_conditions_config
        // 
        this.gbx_conditions_config.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.gbx_conditions_config.Controls.Add(this.chk_display_folders_objects_count);
        this.gbx_conditions_config.Controls.Add(this.num_set_sort_level);
        this.gbx_conditions_config.Controls.Add(this.lbl_error);
        this.gbx_conditions_config.Controls.Add(this.lbl_how_to_use);
        this.gbx_conditions_config.Controls.Add(this.chk_apply_to_children);
        this.gbx_conditions_config.Controls.Add(this.lbl_folder_image);
        this.gbx_conditions_config.Controls.Add(this.btn_folder_image);
        this.gbx_conditions_config.Controls.Add(this.lbl_selected_folder);
        this.gbx_conditions_config.Controls.Add(this.pnl_conditions);
        this.gbx_conditions_config.Controls.Add(this.lbl_description);
        this.gbx_conditions_config.Controls.Add(this.txt_selected_folder);
        this.gbx_conditions_config.Controls.Add(this.dgrd_conditions);
        this.gbx_conditions_config.Controls.Add(this.lbl_conditions);
        this.gbx_conditions_config.Controls.Add(this.btn_remove_condition);
        this.gbx_conditions_config.Controls.Add(this.btn_edit_condition);
        this.gbx_conditions_config.Controls.Add(this.btn_add_condition);
        this.gbx_conditions_config.Location = new System.Drawing.Point(45, 179);
        this.gbx_conditions_config.Name = "gbx_conditions_config";
        this.gbx_conditions_config.Size = new System.Drawing.Size(400, 349);
        this.gbx_conditions_config.TabIndex = 8;
        this.gbx_conditions_config.TabStop = false;
        this.gbx_conditions_config.Text = "Conditions";
        // 
        // num_set_sort_level
        // 
        this.num_set_sort_level.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.num_set_sort_level.Location = new System.Drawing.Point(428, 243);
        this.num_set_sort_level.Maximum = new decimal(new int[] {
        99999,
        0,
        0,
        0});
        this.num_set_sort_level.Name = "num_set_sort_level";
        this.num_set_sort_level.Size = new System.Drawing.Size(71, 22);
        this.num_set_sort_level.TabIndex = 260;
        this.num_set_sort_level.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // lbl_error
        // 
        this.lbl_error.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lbl_error.BackColor = System.Drawing.Color.White;
        this.lbl_error.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lbl_error.ForeColor = System.Drawing.Color.DarkRed;
        this.lbl_error.Location = new System.Drawing.Point(52, 429);
        this.lbl_error.Name = "lbl_error";
        this.lbl_error.Size = new System.Drawing.Size(430, 56);
        this.lbl_error.TabIndex = 148;
        this.lbl_error.Text = "Folder with name {0} already exists.";
        this.lbl_error.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.lbl_error.Visible = false;
        // 
        // chk_apply_to_children
        // 
        this.chk_apply_to_children.AutoSize = true;
        this.chk_apply_to_children.Location = new System.Drawing.Point(35, 344);
        this.chk_apply_to_children.Name = "chk_apply_to_children";
        this.chk_apply_to_children.Size = new System.Drawing.Size(95, 76);
        this.chk_apply_to_children.TabIndex = 172;
        this.chk_apply_to_children.Text = "Apply to children folders";
        this.chk_apply_to_children.UseVisualStyleBackColor = true;
        // 
        // lbl_how_to_use
        // 
        this.lbl_how_to_use.AutoSize = true;
        this.lbl_how_to_use.Location = new System.Drawing.Point(431, 190);
        this.lbl_how_to_use.Name = "lbl_how_to_use";
        this.lbl_how_to_use.Size = new System.Drawing.Size(70, 31);
        this.lbl_how_to_use.TabIndex = 243;
        this.lbl_how_to_use.Text = "Sort by";
        // 
        // lbl_folder_image
        // 
        this.lbl_folder_image.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.lbl_folder_image.AutoSize = true;
        this.lbl_folder_image.Location = new System.Drawing.Point(327, 43);
        this.lbl_folder_image.Name = "lbl_folder_image";
        this.lbl_folder_image.Size = new System.Drawing.Size(294, 31);
        this.lbl_folder_image.TabIndex = 294;
        this.lbl_folder_image.Text = "";
        // 
        // btn_folder_image
        // 
        this.btn_folder_image.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_folder_image.BackgroundImage = SSMSToolsPackFeatures.Properties.Resources.LoadBitmap18();
        this.btn_folder_image.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.btn_folder_image.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.btn_folder_image.Location = new System.Drawing.Point(405, 254);
        this.btn_folder_image.Name = "btn_folder_image";
        this.btn_folder_image.Size = new System.Drawing.Size(113, 42);
        this.btn_folder_image.TabIndex = 35;
        this.btn_folder_image.UseVisualStyleBackColor = true;
        this.btn_folder_image.Click += Btn_folder_image_Click;
        // 
        // pnl_conditions
        // 
        this.pnl_conditions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.pnl_conditions.BackColor = System.Drawing.Color.Transparent;
        this.pnl_conditions.Controls.Add(this.txt_rename_value);
        this.pnl_conditions.Controls.Add(this.pnl_selection_option);
        this.pnl_conditions.Controls.Add(this.cmb_condition_type);
        this.pnl_conditions.Controls.Add(this.btn_remove_all_conditions);
        this.pnl_conditions.Location = new System.Drawing.Point(33, 323);
        this.pnl_conditions.Name = "pnl_conditions";
        this.pnl_conditions.Size = new System.Drawing.Size(332, 146);
        this.pnl_conditions.TabIndex = 5;
        // 
        // txt_rename_value
        // 
        this.txt_rename_value.Location = new System.Drawing.Point(127, 8);
        this.txt_rename_value.Name = "txt_rename_value";
        this.txt_rename_value.Size = new System.Drawing.Size(432, 22);
        this.txt_rename_value.TabIndex = 45;
        // 
        // pnl_selection_option
        // 
        this.pnl_selection_option.BackColor = System.Drawing.Color.Transparent;
        this.pnl_selection_option.Controls.Add(this.lbl_to);
        this.pnl_selection_option.Controls.Add(this.txt_condition_to_value);
        this.pnl_selection_option.Location = new System.Drawing.Point(127, 8);
        this.pnl_selection_option.Name = "pnl_selection_option";
        this.pnl_selection_option.Size = new System.Drawing.Size(432, 42);
        this.pnl_selection_option.TabIndex = 33;
        this.pnl_selection_option.Visible = false;
        // 
        // lbl_to
        // 
        this.lbl_to.AutoSize = true;
        this.lbl_to.Location = new System.Drawing.Point(363, 7);
        this.lbl_to.Name = "lbl_to";
        this.lbl_to.Size = new System.Drawing.Size(243, 31);
        this.lbl_to.TabIndex = 82;
        this.lbl_to.Text = "To:";
        // 
        // txt_condition_to_value
        // 
        this.txt_condition_to_value.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.txt_condition_to_value.Location = new System.Drawing.Point(147, 0);
        this.txt_condition_to_value.Name = "txt_condition_to_value";
        this.txt_condition_to_value.Size = new System.Drawing.Size(66, 22);
        this.txt_condition_to_value.TabIndex = 33;
        // 
        // cmb_condition_type
        // 
        this.cmb_condition_type.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cmb_condition_type.DropDownWidth = 66;
        this.cmb_condition_type.FormattingEnabled = true;
        this.cmb_condition_type.Location = new System.Drawing.Point(1, 8);
        this.cmb_condition_type.Name = "cmb_condition_type";
        this.cmb_condition_type.Size = new System.Drawing.Size(66, 56);
        this.cmb_condition_type.TabIndex = 44;
        this.cmb_condition_type.SelectionChangeCommitted += Cmb_condition_type_SelectionChangeCommitted;
        // 
        // btn_remove_all_conditions
        // 
        this.btn_remove_all_conditions.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_remove_all_conditions.Location = new System.Drawing.Point(433, 4);
        this.btn_remove_all_conditions.Name = "btn_remove_all_conditions";
        this.btn_remove_all_conditions.Size = new System.Drawing.Size(59, 87);
        this.btn_remove_all_conditions.TabIndex = 52;
        this.btn_remove_all_conditions.Text = "Clear";
        this.btn_remove_all_conditions.UseVisualStyleBackColor = true;
        this.btn_remove_all_conditions.Click += Btn_remove_all_conditions_Click;
        // 
        // lbl_selected_folder
        // 
        this.lbl_selected_folder.AutoSize = true;
        this.lbl_selected_folder.Location = new System.Drawing.Point(44, 43);
        this.lbl_selected_folder.Name = "lbl_selected_folder";
        this.lbl_selected_folder.Size = new System.Drawing.Size(186, 31);
        this.lbl_selected_folder.TabIndex = 54;
        this.lbl_selected_folder.Text = "Selected folder:";
        // 
        // txt_selected_folder
        // 
        this.txt_selected_folder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.txt_selected_folder.Location = new System.Drawing.Point(240, 82);
        this.txt_selected_folder.Name = "txt_selected_folder";
        this.txt_selected_folder.Size = new System.Drawing.Size(112, 22);
        this.txt_selected_folder.TabIndex = 4;
        // 
        // lbl_description
        // 
        this.lbl_description.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lbl_description.Location = new System.Drawing.Point(52, 434);
        this.lbl_description.Name = "lbl_description";
        this.lbl_description.Size = new System.Drawing.Size(430, 30);
        this.lbl_description.TabIndex = 261;
        this.lbl_description.Text = "Apply sorting and set virtual folder to this folder.";
        this.lbl_description.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // lbl_conditions
        // 
        this.lbl_conditions.AutoSize = true;
        this.lbl_conditions.Location = new System.Drawing.Point(44, 374);
        this.lbl_conditions.Name = "lbl_conditions";
        this.lbl_conditions.Size = new System.Drawing.Size(438, 31);
        this.lbl_conditions.TabIndex = 78;
        this.lbl_conditions.Text = "Folder sorting types";
        // 
        // dgrd_conditions
        // 
        this.dgrd_conditions.AllowDrop = true;
        this.dgrd_conditions.AllowUserToAddRows = false;
        this.dgrd_conditions.AllowUserToDeleteRows = false;
        this.dgrd_conditions.AllowUserToResizeRows = false;
        this.dgrd_conditions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.dgrd_conditions.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
        this.dgrd_conditions.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        this.dgrd_conditions.BackgroundColor = System.Drawing.Color.White;
        this.dgrd_conditions.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial Narrow", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dgrd_conditions.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        this.dgrd_conditions.ColumnHeadersHeight = 22;
        this.dgrd_conditions.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle2.Font = new System.Drawing.Font("Arial Narrow", 9.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.dgrd_conditions.DefaultCellStyle = dataGridViewCellStyle2;
        this.dgrd_conditions.EnableHeadersVisualStyles = false;
        this.dgrd_conditions.GridColor = System.Drawing.SystemColors.Control;
        this.dgrd_conditions.Location = new System.Drawing.Point(52, 408);
        this.dgrd_conditions.MultiSelect = false;
        this.dgrd_conditions.Name = "dgrd_conditions";
        this.dgrd_conditions.ReadOnly = true;
        this.dgrd_conditions.RowHeadersVisible = false;
        this.dgrd_conditions.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.dgrd_conditions.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.dgrd_conditions.Size = new System.Drawing.Size(436, 437);
        this.dgrd_conditions.TabIndex = 35;
        this.dgrd_conditions.CellClick += Dgrd_conditions_CellClick;
        // 
        // btn_remove_condition
        // 
        this.btn_remove_condition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_remove_condition.Location = new System.Drawing.Point(154, 4);
        this.btn_remove_condition.Name = "btn_remove_condition";
        this.btn_remove_condition.Size = new System.Drawing.Size(142, 87);
        this.btn_remove_condition.TabIndex = 48;
        this.btn_remove_condition.Text = "Remove sorting type";
        this.btn_remove_condition.UseVisualStyleBackColor = true;
        this.btn_remove_condition.Click += Btn_delete_condition_Click;
        // 
        // btn_edit_condition
        // 
        this.btn_edit_condition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_edit_condition.Location = new System.Drawing.Point(304, 4);
        this.btn_edit_condition.Name = "btn_edit_condition";
        this.btn_edit_condition.Size = new System.Drawing.Size(128, 87);
        this.btn_edit_condition.TabIndex = 49;
        this.btn_edit_condition.Text = "Update sorting types";
        this.btn_edit_condition.UseVisualStyleBackColor = true;
        this.btn_edit_condition.Click += Btn_edit_condition_Click;
        // 
        // btn_add_condition
        // 
        this.btn_add_condition.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_add_condition.Location = new System.Drawing.Point(5, 4);
        this.btn_add_condition.Name = "btn_add_condition";
        this.btn_add_condition.Size = new System.Drawing.Size(143, 87);
        this.btn_add_condition.TabIndex = 47;
        this.btn_add_condition.Text = "Add sorting type";
        this.btn_add_condition.UseVisualStyleBackColor = true;
        this.btn_add_condition.Click += Btn_save_conditions_Click;
        // 
        // btn_ok
        // 
        this.btn_ok.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_ok.Location = new System.Drawing.Point(112, 441);
        this.btn_ok.Name = "btn_ok";
        this.btn_ok.Size = new System.Drawing.Size(58, 63);
        this.btn_ok.TabIndex = 50;
        this.btn_ok.Text = "OK";
        this.btn_ok.UseVisualStyleBackColor = false;
        this.btn_ok.Click += Btn_ok_Click;
        // 
        // btn_cancel
        // 
        this.btn_cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.btn_cancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.btn_cancel.Location = new System.Drawing.Point(440, 441);
        this.btn_cancel.Name = "btn_cancel";
        this.btn_cancel.Size = new System.Drawing.Size(58, 63);
        this.btn_cancel.TabIndex = 27;
        this.btn_cancel.Text = "Cancel";
        this.btn_cancel.UseVisualStyleBackColor = false;
        // 
        // lbl_top_label
        // 
        this.lbl_top_label.BackColor = System.Drawing.SystemColors.Control;
        this.lbl_top_label.Dock = System.Windows.Forms.DockStyle.Top;
        this.lbl_top_label.Font = new System.Drawing.Font("Arial Narrow", 9.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lbl_top_label.Location = new System.Drawing.Point(0, 0);
        this.lbl_top_label.Name = "lbl_top_label";
        this.lbl_top_label.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
        this.lbl_top_label.Size = new System.Drawing.Size(422, 61);
        this.lbl_top_label.TabIndex = 396;
        this.lbl_top_label.Text = "Folders";
        this.lbl_top_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // tltp_tooltip
        // 
        this.tltp_tooltip.AutomaticDelay = 66;
        // 
        // frm_folder_settings
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 8F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.CancelButton = this.btn_cancel;
        this.ClientSize = new System.Drawing.Size(422, 299);
        this.Controls.Add(this.scont_folder_settings);
        this.Controls.Add(this.lbl_top_label);
        this.Controls.Add(this.pnl_show_description);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "frm_folder_settings";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "frm_folder_settings";
        this.Load += Frm_folder_settings_Load;
        this.scont_folder_settings.Panel1.ResumeLayout(false);
        this.scont_folder_settings.Panel2.ResumeLayout(false);
        this.scont_folder_settings.Panel2.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.scont_folder_settings)).EndInit();
        this.scont_folder_settings.ResumeLayout(false);
        this.gbx_conditions.ResumeLayout(false);
        this.gbx_conditions_config.ResumeLayout(false);
        this.gbx_conditions_config.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.num_set_sort_level)).EndInit();
        this.pnl_conditions.ResumeLayout(false);
        this.pnl_conditions.PerformLayout();
        this.pnl_selection_option.ResumeLayout(false);
        this.pnl_selection_option.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgrd_conditions)).EndInit();
        this.ResumeLayout(false);

    }

    private void InitializeConditionsGrid()
    {
        // Read before any Rename resizing, so this is the box's design width.
        itemWidth = txt_rename_value.Width;
        cmb_condition_type.DataSource = Enum.GetValues(typeof(ConditionTypeEnum));
        // A single-line TextBox ignores Height while AutoSize is on, so AutoSize is turned off
        // before matching the combo's height.
        txt_rename_value.AutoSize = false;
        txt_condition_to_value.AutoSize = false;
        txt_rename_value.Height = cmb_condition_type.Height;
        txt_condition_to_value.Height = cmb_condition_type.Height;
        txt_rename_value.ResetText();
        txt_condition_to_value.ResetText();

        // Prevents a bound BindingList from adding columns of its own, so only the two columns
        // added here appear.
        dgrd_conditions.AutoGenerateColumns = false;

        DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
        textColumn.DataPropertyName = "";
        textColumn.HeaderText = "";
        textColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        textColumn.DefaultCellStyle = dgrd_conditions.DefaultCellStyle;
        dgrd_conditions.Columns.Add(textColumn);

        DataGridViewCheckBoxColumn checkColumn = new DataGridViewCheckBoxColumn();
        checkColumn.DataPropertyName = "";
        checkColumn.HeaderText = "";
        checkColumn.Name = "";
        checkColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        // With the text column added first, this index is 1.
        conditionColumn = dgrd_conditions.Columns.Add(checkColumn);
    }

    /// <summary>
    /// New-folder mode shows only the Add button; edit mode shows Remove and Edit instead. Both
    /// modes clear the condition inputs.
    /// </summary>
    private void SetNewFolderMode(bool isNewFolder)
    {
        cmb_condition_type.SelectedItem = null;
        btn_remove_condition.Visible = !isNewFolder;
        btn_add_condition.Visible = isNewFolder;
        btn_edit_condition.Visible = !isNewFolder;
        cmb_condition_type.ResetText();
        txt_rename_value.ResetText();
        txt_condition_to_value.ResetText();
        gbx_conditions_config.Text = isNewFolder ? "" : "";
    }

    private void CopyNodeImage(TreeNode source, TreeNode target)
    {
        // A node with no ImageKey falls back to its ImageIndex. The same image is used for the
        // selected state, so selecting the node keeps its icon.
        if (string.IsNullOrEmpty(source.ImageKey))
        {
            target.ImageIndex = source.ImageIndex;
            target.SelectedImageIndex = source.ImageIndex;
            return;
        }

        target.ImageKey = source.ImageKey;
        target.SelectedImageKey = source.ImageKey;
    }

    private void chk_show_descriptions_CheckedChanged(object sender, EventArgs e)
    {
        // Sets the owner's enabled flag from the checkbox, then rebuilds the tree so the change
        // shows.
        rootNode.GetOwner().SetEnabled((sender as CheckBox).Checked);
        CustomFoldersPanel.AddFolderNodes(rootNode, nodes, rootNode.GetOwner());
    }

    private void Trvw_folders_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        // TreeView does not select on right-click by default; this makes any button select the
        // node and raise AfterSelect.
        trvw_folders.SelectedNode = e.Node;
    }

    private void Trvw_folders_AfterSelect(object sender, TreeViewEventArgs e)
    {
        // Clears the error from an earlier failed save; the editor stays disabled unless one of
        // the two cases below enables it.
        lbl_error.Visible = false;
        gbx_conditions_config.Enabled = false;

        if (e.Node == rootNode)
        {
            selectedFolder = new RecordSet("");
            // Clearing the binding first drops the previous folder's rows before the new list is
            // bound.
            dgrd_conditions.DataSource = null;
            dgrd_conditions.DataSource = selectedFolder.GetItems();
            gbx_conditions_config.Enabled = true;
            SetNewFolderMode(true);
            DisplayFolder(selectedFolder);
            return;
        }

        // Only a DatabaseNode whose RefreshText returns a RecordSet can be edited; any other node
        // leaves the editor disabled.
        DatabaseNode node = e.Node as DatabaseNode;
        if (node != null && node.RefreshText() != null)
        {
            selectedFolder = node.RefreshText();
            dgrd_conditions.DataSource = selectedFolder.GetItems();
            SetNewFolderMode(false);
            DisplayFolder(selectedFolder);
            gbx_conditions_config.Enabled = true;
            return;
        }

        DisplayFolder(null);
    }

    private void Btn_save_conditions_Click(object sender, EventArgs e)
    {
        if (SaveSelectedFolder() != null)
        {
            // Setting SelectedNode to null first makes AfterSelect fire again even when the root
            // was already selected, which returns the form to new-folder mode.
            CustomFoldersPanel.AddFolderNodes(rootNode, nodes, rootNode.GetOwner());
            trvw_folders.SelectedNode = null;
            trvw_folders.SelectedNode = rootNode;
        }
    }

    private void Btn_remove_all_conditions_Click(object sender, EventArgs e)
    {
        // Needs a condition type and a non-empty first value; otherwise nothing is added.
        if (cmb_condition_type.SelectedItem == null || txt_rename_value.Text == "")
            return;

        string selectedType = cmb_condition_type.SelectedItem.ToString();
        FolderFilter filter;
        // The combo is bound to enum values, so SelectedItem.ToString() gives the member name. For
        // example, Rename with "a" and "b" gives StringPair("a","b").
        if (selectedType == Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.Rename))
            filter = new StringPair(txt_rename_value.Text, txt_condition_to_value.Text);
        else
            filter = new ConditionFolder((ConditionTypeEnum)Enum.Parse(typeof(ConditionTypeEnum), selectedType), txt_rename_value.Text);

        selectedFolder.AddItem(filter);
        dgrd_conditions.Refresh();
        // Resets the inputs so the next condition starts blank.
        txt_rename_value.ResetText();
        txt_condition_to_value.ResetText();
        cmb_condition_type.SelectedItem = null;
    }

    private void Btn_edit_condition_Click(object sender, EventArgs e)
    {
        RecordSet folder = SaveSelectedFolder();
        if (folder != null)
            CustomFoldersPanel.AddFolderNodesAndSelect(rootNode, nodes, rootNode.GetOwner(), folder.GetPath());
    }

    private RecordSet SaveSelectedFolder()
    {
        // Returns null, changing nothing, when no folder is loaded or the root has no owner.
        if (selectedFolder == null || rootNode == null || rootNode.GetOwner() == null)
            return null;

        // Titles are compared ignoring case, so "Tables" clashes with "tables". The folder being
        // edited is skipped, so saving it again under its own title is not a duplicate.
        if (rootNode.GetOwner().GetItems().Any(DoesConditionExists))
        {
            lbl_error.Visible = true;
            return null;
        }

        selectedFolder.SetTitle(txt_selected_folder.Text);
        // The NumericUpDown maximum is 99999, so the conversion fits in an int.
        selectedFolder.SetPageIndex(Convert.ToInt32(num_set_sort_level.Value));
        selectedFolder.SetDirty(chk_display_folders_objects_count.Checked);
        // The checkbox is stored as page size 1 or 0, and that value later decides whether the
        // node expands or collapses.
        selectedFolder.SetPageSize(chk_apply_to_children.Checked ? 1 : 0);

        // The key is SettingsKey followed by the row count, so a count of 3 gives a key ending in
        // "3". An existing key keeps its first image, and the resource bitmap is used when the
        // button has no background image.
        string imageKey = CustomFoldersPanel.SettingsKey + selectedFolder.GetRowCount().ToString();
        if (!trvw_folders.ImageList.Images.ContainsKey(imageKey))
            trvw_folders.ImageList.Images.Add(imageKey, btn_folder_image.BackgroundImage ?? SSMSToolsPackFeatures.Properties.Resources.LoadBitmap18());

        rootNode.GetOwner().AddItem(selectedFolder);

        BindingList<FolderFilter> items = selectedFolder.GetItems();
        // Walking backwards keeps unvisited indices valid. With three items flagged at 0 and 2,
        // index 2 is removed first, then index 0.
        for (int i = items.Count - 1; i >= 0; i--)
        {
            if (items[i].ToBeDeleted)
                items.RemoveAt(i);
        }

        if (selectedFolder.GetPageSize() != 0)
            trvw_folders.SelectedNode.Expand();
        else
            trvw_folders.SelectedNode.Collapse();

        return selectedFolder;
    }

    private void Btn_delete_condition_Click(object sender, EventArgs e)
    {
        if (selectedFolder == null)
            return;

        // Rebuilds the tree and then reselects the root with the same null-then-root step used
        // after saving.
        rootNode.GetOwner().RemoveItem(selectedFolder);
        CustomFoldersPanel.AddFolderNodes(rootNode, nodes, rootNode.GetOwner());
        trvw_folders.SelectedNode = null;
        trvw_folders.SelectedNode = rootNode;
    }

    private void Cmb_condition_type_SelectionChangeCommitted(object sender, EventArgs e)
    {
        ComboBox comboBox = sender as ComboBox;
        if (comboBox.SelectedItem == null)
        {
            pnl_selection_option.Visible = false;
            txt_rename_value.Width = itemWidth;
            return;
        }

        // Rename needs a second value, so it shows the "To:" panel and narrows the first box to
        // the width of txt_condition_to_value.
        bool isRename = comboBox.SelectedItem.ToString() == Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.Rename);
        txt_rename_value.Width = isRename ? txt_condition_to_value.Width : itemWidth;
        pnl_selection_option.Visible = isRename;
    }

    private void Dgrd_conditions_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Header clicks (row -1) and clicks outside the checkbox column are ignored.
        if (e.RowIndex < 0 || e.ColumnIndex != conditionColumn)
            return;

        DataGridViewCheckBoxCell cell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
        if (cell == null)
            return;

        // The grid is read-only, so clicks toggle the box by hand; an unset cell becomes true on
        // its first click.
        if (cell.Value == null)
            cell.Value = true;
        else
            cell.Value = !(bool)cell.Value;
    }

    /// <summary>
    /// Replaces only the filter element whose name attribute matches this workspace's name and
    /// appends one if none matches, so other folder definitions in the settings XML are kept.
    /// Parsing throws if the stored CustomFolders text is not well-formed XML or has no root
    /// element.
    /// </summary>
    private void Btn_ok_Click(object sender, EventArgs e)
    {
        Workspace folderData = rootNode.GetOwner();
        // Reads the current settings text each time so other workspaces' filters are kept.
        XDocument document = XDocument.Parse(OeCustomFoldersSettings.GetInstance().CustomFolders);
        XElement folderElement = XElement.Parse(folderData.ToXml());
        XElement existingElement = document.Root.Elements("filter")
            .FirstOrDefault(element => (string)element.Attribute("name") == folderData.GetName());

        if (existingElement == null)
            document.Root.Add(folderElement);
        else
            existingElement.ReplaceWith(folderElement);

        // Writes the whole document back, persists it, then closes the dialog with OK.
        OeCustomFoldersSettings.GetInstance().CustomFolders = document.ToString();
        OeCustomFoldersSettings.GetInstance().Save();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void Trvw_folders_DragEnter(object sender, DragEventArgs e)
    {
        // Accepts whatever effect the drag source allows.
        e.Effect = e.AllowedEffect;
    }

    private void Trvw_folders_ItemDrag(object sender, ItemDragEventArgs e)
    {
        // Only ExplorerNode items dragged with the left button start a drag, and only as a Move.
        if (e.Item is ExplorerNode && e.Button == MouseButtons.Left)
            DoDragDrop(e.Item, DragDropEffects.Move);
    }

    private void Trvw_folders_DragOver(object sender, DragEventArgs e)
    {
        TreeView treeView = sender as TreeView;
        // Drag coordinates are in screen space, so they are converted before hit-testing.
        Point point = treeView.PointToClient(new Point(e.X, e.Y));

        // Highlights the DatabaseNode under the cursor as the drop target.
        if (treeView.GetNodeAt(point) is DatabaseNode)
            treeView.SelectedNode = trvw_folders.GetNodeAt(point);

        // Scrolls when the cursor is within 22 pixels of an edge. With a tree height of 300 and Y
        // = 290, 312 > 300, so the tree scrolls down.
        if (point.Y + 22 > treeView.Height)
            Dyad.SendMessage(treeView.Handle, WM_VSCROLL, (IntPtr)1, IntPtr.Zero);
        else if (point.Y < 22)
            Dyad.SendMessage(treeView.Handle, WM_VSCROLL, (IntPtr)0, IntPtr.Zero);
    }

    private void Frm_folder_settings_Load(object sender, EventArgs e)
    {
        // Hides the group when its combo has no entries to pick from.
        gbx_conditions.Visible = cmb_condition_filters_clear_top_level_folder.Items.Count > 0;
    }

    protected override void Dispose(bool disposing)
    {
        // Disposes the designer container, which owns the tooltip.
        if (disposing && components != null)
            components.Dispose();

        base.Dispose(disposing);
    }

    private bool DoesConditionExists(RecordSet condition)
    {
        // The folder being edited never counts as its own duplicate.
        if (condition == selectedFolder)
            return false;

        return String.Equals(condition.GetTitle(), txt_selected_folder.Text, StringComparison.OrdinalIgnoreCase);
    }

    private System.Windows.Forms.Panel pnl_show_description;
    private System.Windows.Forms.TreeView trvw_folders;
    private System.Windows.Forms.CheckBox chk_show_descriptions;
    private System.Windows.Forms.SplitContainer scont_folder_settings;
    private System.Windows.Forms.Label lbl_description;
    private System.Windows.Forms.Label lbl_top_label;
    private System.Windows.Forms.Button btn_add_condition;
    private System.Windows.Forms.TextBox txt_selected_folder;
    private System.Windows.Forms.Label lbl_selected_folder;
    private System.Windows.Forms.Button btn_remove_condition;
    private System.Windows.Forms.Label lbl_conditions;
    private System.Windows.Forms.DataGridView dgrd_conditions;
    private System.Windows.Forms.Button btn_ok;
    private System.Windows.Forms.Button btn_cancel;
    private System.Windows.Forms.Button btn_edit_condition;
    private System.Windows.Forms.Panel pnl_conditions;
    private System.Windows.Forms.Panel pnl_selection_option;
    private System.Windows.Forms.Label lbl_to;
    private System.Windows.Forms.TextBox txt_condition_to_value;
    private System.Windows.Forms.ComboBox cmb_condition_type;
    private System.Windows.Forms.TextBox txt_rename_value;
    private System.Windows.Forms.Button btn_remove_all_conditions;
    private System.Windows.Forms.Label lbl_folders_info;
    private System.Windows.Forms.GroupBox gbx_conditions_config;
    private System.Windows.Forms.Button btn_clear_top_level_folder_conditions;
    private System.Windows.Forms.GroupBox gbx_conditions;
    private System.Windows.Forms.ComboBox cmb_condition_filters_clear_top_level_folder;
    private System.Windows.Forms.Label lbl_message;
    private System.Windows.Forms.Button btn_folder_image;
    private System.Windows.Forms.Label lbl_folder_image;
    private System.Windows.Forms.CheckBox chk_apply_to_children;
    private System.Windows.Forms.Label lbl_how_to_use;
    private System.Windows.Forms.ToolTip tltp_tooltip;
    private System.Windows.Forms.Label lbl_error;
    private System.Windows.Forms.NumericUpDown num_set_sort_level;
    private System.Windows.Forms.CheckBox chk_display_folders_objects_count;
}
