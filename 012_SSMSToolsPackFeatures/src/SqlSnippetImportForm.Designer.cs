using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class SqlSnippetImportForm : Form
{
	#region Fields declaration

	private IContainer components;
	private Panel colorPanel;
	private DataGridView snippetGrid;
	private SplitContainer splitContainer;
	private Panel shortcutPanel;
	private RichTextBox shortcutTextBox;
	private Label shortcutLabel;
	private Panel sqlPanel;
	private RichTextBox sqlTextBox;
	private Panel sqlSpacerPanel;
	private Label sqlLabel;
	private Button okButton;
	private Button cancelButton;
	private Button browseButton;
	private Label pathLabel;
	private TextBox pathTextBox;
	private CheckBox checkAllCheckBox;
	private Label totalCaptionLabel;
	private Label countLabel;

	#endregion Fields declaration

	/// <summary>
	/// Releases unmanaged and - optionally - managed resources
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Methods

	private void InitializeComponent()
	{
		colorPanel = new Panel();
		snippetGrid = new DataGridView();
		splitContainer = new SplitContainer();
		shortcutPanel = new Panel();
		shortcutTextBox = new RichTextBox();
		shortcutLabel = new Label();
		sqlPanel = new Panel();
		sqlTextBox = new RichTextBox();
		sqlSpacerPanel = new Panel();
		sqlLabel = new Label();
		okButton = new Button();
		cancelButton = new Button();
		browseButton = new Button();
		pathLabel = new Label();
		pathTextBox = new TextBox();
		checkAllCheckBox = new CheckBox();
		totalCaptionLabel = new Label();
		countLabel = new Label();
		((ISupportInitialize)snippetGrid).BeginInit();
		splitContainer.Panel1.SuspendLayout();
		splitContainer.Panel2.SuspendLayout();
		splitContainer.SuspendLayout();
		shortcutPanel.SuspendLayout();
		sqlPanel.SuspendLayout();
		SuspendLayout();
		colorPanel.BackColor = Color.FromArgb(0, 102, 103);
		colorPanel.Dock = DockStyle.Bottom;
		colorPanel.Location = new Point(0, 104);
		colorPanel.Margin = new Padding(2);
		colorPanel.Name = "panel1";
		colorPanel.Size = new Size(77, 17);
		colorPanel.TabIndex = 105;
		snippetGrid.AllowUserToAddRows = false;
		snippetGrid.AllowUserToDeleteRows = false;
		snippetGrid.AllowUserToResizeColumns = false;
		snippetGrid.AllowUserToResizeRows = false;
		snippetGrid.BackgroundColor = Color.White;
		snippetGrid.BorderStyle = BorderStyle.None;
		snippetGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		snippetGrid.Dock = DockStyle.Fill;
		snippetGrid.Location = new Point(0, 0);
		snippetGrid.Name = "dataGridView1";
		snippetGrid.ReadOnly = true;
		snippetGrid.RowHeadersVisible = false;
		snippetGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		snippetGrid.Size = new Size(135, 107);
		snippetGrid.TabIndex = 108;
		snippetGrid.CellClick += new DataGridViewCellEventHandler(SnippetGrid_CellClick);
		snippetGrid.RowEnter += new DataGridViewCellEventHandler(SnippetGrid_RowEnter);
		snippetGrid.KeyUp += new KeyEventHandler(SnippetGrid_KeyUp);
		splitContainer.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		splitContainer.BorderStyle = BorderStyle.FixedSingle;
		splitContainer.Location = new Point(36, 47);
		splitContainer.Name = "splitContainer1";
		splitContainer.Panel1.Controls.Add(snippetGrid);
		splitContainer.Panel2.Controls.Add(shortcutPanel);
		splitContainer.Panel2.Controls.Add(sqlPanel);
		splitContainer.Size = new Size(54, 109);
		splitContainer.SplitterDistance = 136;
		splitContainer.TabIndex = 111;
		shortcutPanel.Controls.Add(shortcutTextBox);
		shortcutPanel.Controls.Add(shortcutLabel);
		shortcutPanel.Dock = DockStyle.Fill;
		shortcutPanel.Location = new Point(0, 0);
		shortcutPanel.Name = "panel2";
		shortcutPanel.Size = new Size(137, 138);
		shortcutPanel.TabIndex = 139;
		shortcutTextBox.BorderStyle = BorderStyle.None;
		shortcutTextBox.Dock = DockStyle.Fill;
		shortcutTextBox.Location = new Point(0, 38);
		shortcutTextBox.Name = "richTextBox1";
		shortcutTextBox.Size = new Size(137, 140);
		shortcutTextBox.TabIndex = 0;
		shortcutTextBox.Text = "";
		shortcutLabel.Dock = DockStyle.Top;
		shortcutLabel.Location = new Point(0, 0);
		shortcutLabel.Name = "label1";
		shortcutLabel.Size = new Size(137, 38);
		shortcutLabel.TabIndex = 141;
		shortcutLabel.Text = "Short Cut";
		shortcutLabel.TextAlign = ContentAlignment.MiddleLeft;
		sqlPanel.Controls.Add(sqlTextBox);
		sqlPanel.Controls.Add(sqlSpacerPanel);
		sqlPanel.Controls.Add(sqlLabel);
		sqlPanel.Dock = DockStyle.Bottom;
		sqlPanel.Location = new Point(0, 138);
		sqlPanel.Name = "panel3";
		sqlPanel.Size = new Size(137, 142);
		sqlPanel.TabIndex = 143;
		sqlTextBox.BorderStyle = BorderStyle.None;
		sqlTextBox.Dock = DockStyle.Fill;
		sqlTextBox.Location = new Point(0, 31);
		sqlTextBox.Name = "richTextBox2";
		sqlTextBox.ReadOnly = true;
		sqlTextBox.Size = new Size(137, 144);
		sqlTextBox.TabIndex = 1;
		sqlTextBox.Text = "";
		sqlSpacerPanel.BackColor = SystemColors.Window;
		sqlSpacerPanel.Dock = DockStyle.Top;
		sqlSpacerPanel.Location = new Point(0, 38);
		sqlSpacerPanel.Name = "panel4";
		sqlSpacerPanel.Size = new Size(137, 2);
		sqlSpacerPanel.TabIndex = 143;
		sqlLabel.Dock = DockStyle.Top;
		sqlLabel.Location = new Point(0, 0);
		sqlLabel.Name = "label2";
		sqlLabel.Size = new Size(137, 38);
		sqlLabel.TabIndex = 141;
		sqlLabel.Text = "Sql";
		sqlLabel.TextAlign = ContentAlignment.MiddleLeft;
		okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		okButton.BackColor = SystemColors.Control;
		okButton.DialogResult = DialogResult.OK;
		okButton.FlatAppearance.BorderColor = Color.Black;
		okButton.Font = new Font("Microsoft Sans Serif", 9.3f, FontStyle.Regular, GraphicsUnit.Point, 50);
		okButton.ForeColor = SystemColors.ControlText;
		okButton.Location = new Point(113, 114);
		okButton.Margin = new Padding(2);
		okButton.Name = "okButton";
		okButton.Size = new Size(48, 53);
		okButton.TabIndex = 115;
		okButton.Text = "OK";
		okButton.UseVisualStyleBackColor = false;
		cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		cancelButton.BackColor = SystemColors.Control;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.FlatAppearance.BorderColor = Color.Black;
		cancelButton.Font = new Font("Microsoft Sans Serif", 9.3f, FontStyle.Regular, GraphicsUnit.Point, 50);
		cancelButton.ForeColor = SystemColors.ControlText;
		cancelButton.Location = new Point(116, 114);
		cancelButton.Margin = new Padding(2);
		cancelButton.Name = "cancelButton";
		cancelButton.Size = new Size(48, 53);
		cancelButton.TabIndex = 117;
		cancelButton.Text = "Cancel";
		cancelButton.UseVisualStyleBackColor = false;
		browseButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		browseButton.BackColor = SystemColors.Control;
		browseButton.FlatAppearance.BorderColor = Color.Black;
		browseButton.Font = new Font("Microsoft Sans Serif", 9.3f, FontStyle.Regular, GraphicsUnit.Point, 50);
		browseButton.ForeColor = SystemColors.ControlText;
		browseButton.Location = new Point(145, 71);
		browseButton.Margin = new Padding(2);
		browseButton.Name = "browseButton";
		browseButton.Size = new Size(119, 31);
		browseButton.TabIndex = 120;
		browseButton.Text = "Browse";
		browseButton.UseVisualStyleBackColor = false;
		browseButton.Click += new System.EventHandler(BrowseButton_Click);
		pathLabel.AutoSize = true;
		pathLabel.Location = new Point(42, 20);
		pathLabel.Name = "pathLabel";
		pathLabel.Size = new Size(146, 13);
		pathLabel.TabIndex = 122;
		pathLabel.Text = "SQL Snippet File Path";
		pathTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		pathTextBox.Location = new Point(86, 36);
		pathTextBox.Name = "pathTextBox";
		pathTextBox.ReadOnly = true;
		pathTextBox.Size = new Size(147, 21);
		pathTextBox.TabIndex = 124;
		pathTextBox.Text = "c\\";
		checkAllCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		checkAllCheckBox.AutoSize = true;
		checkAllCheckBox.Location = new Point(32, 114);
		checkAllCheckBox.Name = "checkBox1";
		checkAllCheckBox.Size = new Size(45, 17);
		checkAllCheckBox.TabIndex = 30;
		checkAllCheckBox.Text = "Check All";
		checkAllCheckBox.UseVisualStyleBackColor = true;
		checkAllCheckBox.CheckedChanged += new System.EventHandler(CheckAllCheckBox_CheckedChanged);
		totalCaptionLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		totalCaptionLabel.AutoSize = true;
		totalCaptionLabel.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, 50);
		totalCaptionLabel.Location = new Point(127, 128);
		totalCaptionLabel.Name = "label14";
		totalCaptionLabel.Size = new Size(129, 11);
		totalCaptionLabel.TabIndex = 130;
		totalCaptionLabel.Text = "Selected/Total Snippets";
		countLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		countLabel.AutoSize = true;
		countLabel.Font = new Font("Microsoft Sans Serif", 6f, FontStyle.Regular, GraphicsUnit.Point, 50);
		countLabel.Location = new Point(131, 128);
		countLabel.Name = "label1";
		countLabel.Size = new Size(48, 11);
		countLabel.TabIndex = 132;
		countLabel.Text = "label1";
		AcceptButton = okButton;
		AutoScaleDimensions = new SizeF(8f, 16f);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(77, 78);
		Controls.Add(countLabel);
		Controls.Add(totalCaptionLabel);
		Controls.Add(checkAllCheckBox);
		Controls.Add(pathTextBox);
		Controls.Add(pathLabel);
		Controls.Add(browseButton);
		Controls.Add(okButton);
		Controls.Add(cancelButton);
		Controls.Add(splitContainer);
		Controls.Add(colorPanel);
		MinimumSize = new Size(93, 94);
		Name = "SSMSToolsPackSQLSnippetInstall";
		ShowIcon = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "SQL-AS-Analyzer→SQL Prompt Snippet Install";
		Shown += new System.EventHandler(Form_Shown);
		((ISupportInitialize)snippetGrid).EndInit();
		splitContainer.Panel1.ResumeLayout(false);
		splitContainer.Panel2.ResumeLayout(false);
		splitContainer.ResumeLayout(false);
		shortcutPanel.ResumeLayout(false);
		sqlPanel.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}

	#endregion Methods
}
