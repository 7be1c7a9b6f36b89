using PostSharp.Aspects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

public partial class ExcelExportForm : Form
{
	private void LoadItems()
	{
		try
		{
			this.selectedItems = new List<PageCursor>();
			this.tablesPanel.Visible = this.tablesMode;
			this.sqlPanel.Visible = !this.tablesMode;
			if (this.tablesMode)
			{
				this.LoadTables();
				this.selectAllCheckBox.Checked = true;
			}
			else
			{
				string schemaName = SettingsHolder.Source.GetSchemaName();
				string tableName = SettingsHolder.Source.GetTableName();
				this.selectedItems.Add(new PageCursor(0, schemaName, tableName));
				this.UpdatePreview();
			}
			this.folderTextBox.Text = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.Instance().LastUsedFolder;
		}
		catch (Exception)
		{
		}
	}

	private void LoadTables()
	{
		try
		{
			using (SqlConnection connection = SettingsHolder.Source.CreateConnection())
			{
				using (SqlCommand sqlCommand = new SqlCommand("\r\nSELECT\r\n  t.object_id,\r\n  s.name AS schema_name,\r\n  t.name AS table_name\r\nFROM\r\n  sys.tables AS t INNER JOIN\r\n  sys.schemas AS s ON t.schema_id = s.schema_id\r\nORDER BY\r\n  schema_name, table_name\r\n", connection))
				{
					connection.Open();
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader(CommandBehavior.CloseConnection);
					while (sqlDataReader.Read())
					{
						this.tablesCheckedListBox.Items.Add(new PageCursor(Convert.ToInt32(sqlDataReader["object_id"]), sqlDataReader["schema_name"].ToString(), sqlDataReader["table_name"].ToString()));
					}
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private void TopTextBox_Leave(object sender, EventArgs e)
	{
		try
		{
			TextBox textBox = sender as TextBox;
			ulong num = 0UL;
			if (!ulong.TryParse(textBox.Text, out num))
			{
				textBox.Text = "65535";
			}
		}
		catch (Exception)
		{
		}
	}

	private void TopTextBox_KeyUp(object sender, KeyEventArgs e)
	{
		try
		{
			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Return)
			{
				this.TopTextBox_Leave(sender, EventArgs.Empty);
				this.Accept();
			}
		}
		catch (Exception)
		{
		}
	}

	private void Accept()
	{
		try
		{
			if (this.folderTextBox.Text == "")
			{
				MessageBox.Show(this, "No specified folder", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
			else if (this.tablesMode && this.tablesCheckedListBox.CheckedItems.Count == 0)
			{
				MessageBox.Show("No tables selected.");
			}
			else
			{
				foreach (object obj in this.tablesCheckedListBox.CheckedItems)
				{
					PageCursor item = obj as PageCursor;
					this.selectedItems.Add(item);
				}
				base.DialogResult = DialogResult.OK;
				base.Close();
			}
		}
		catch (Exception)
		{
		}
	}

	public string PreviewText
	{
		get
		{
			string result;
			try
			{
				if (this.tablesMode)
				{
					result = "";
				}
				else
				{
					result = this.sqlTextBox.Text;
				}
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}
	}

	public ulong NumericValue
	{
		get
		{
			ulong result;
			try
			{
				result = Convert.ToUInt64(this.topTextBox.Text);
			}
			catch (Exception)
			{
				result = 0UL;
			}
			return result;
		}
	}

	public string FolderPath
	{
		get
		{
			string result;
			try
			{
				result = this.folderTextBox.Text;
			}
			catch (Exception)
			{
				result = null;
			}
			return result;
		}
	}

	internal List<PageCursor> GetSelectedItems()
	{
		List<PageCursor> result;
		try
		{
			result = this.selectedItems;
		}
		catch (Exception)
		{
			result = null;
		}
		return result;
	}

	private void BrowseButton_Click(object sender, EventArgs e)
	{
		try
		{
			using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
			{
				folderBrowserDialog.SelectedPath = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.Instance().LastUsedFolder;
				folderBrowserDialog.Description = "Specify where to save the workbook.";
				folderBrowserDialog.ShowNewFolderButton = true;
				switch (folderBrowserDialog.ShowDialog())
				{
				case DialogResult.OK:
					SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.Instance().LastUsedFolder = folderBrowserDialog.SelectedPath;
					SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.Instance().Save();
					this.folderTextBox.Text = folderBrowserDialog.SelectedPath;
					this.okButton.Enabled = true;
					break;
				}
			}
		}
		catch (Exception)
		{
		}
	}

	private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		try
		{
			bool isCheck = (sender as CheckBox).Checked;
			for (int i = 0; i < this.tablesCheckedListBox.Items.Count; i++)
			{
				this.tablesCheckedListBox.SetItemChecked(i, isCheck);
			}
		}
		catch (Exception)
		{
		}
	}

	private void OkButton_Click(object sender, EventArgs e)
	{
		try
		{
			this.Accept();
		}
		catch (Exception)
		{
		}
	}

	private void SqlTextBox_TextChanged(object sender, EventArgs e)
	{
		try
		{
			this.UpdatePreview();
		}
		catch (Exception)
		{
		}
	}

	private void UpdatePreview()
	{
		try
		{
			this.previewTextBox.Text = string.Concat(new string[]
			{
				"SELECT ",
				this.topTextBox.Text,
				" * FROM [",
				this.sqlTextBox.Text
			});
		}
		catch (Exception)
		{
		}
	}

	private void TopTextBox_TextChanged(object sender, EventArgs e)
	{
		try
		{
			this.UpdatePreview();
		}
		catch (Exception)
		{
		}
	}

	private void HelpButton_Click(object sender, EventArgs e)
	{
		try
		{
			using (SettingsForm settingsForm = new SettingsForm())
			{
				settingsForm.ShowDialog();
			}
		}
		catch (Exception)
		{
		}
	}

	private void Form_Shown(object sender, EventArgs e)
	{
		try
		{
			if (this.tablesMode)
			{
				this.tablesCheckedListBox.Focus();
			}
			else
			{
				this.sqlTextBox.Focus();
			}
		}
		catch (Exception)
		{
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		try
		{
			this.helpButton = new Button();
			this.bottomPanel = new Panel();
			this.okButton = new Button();
			this.topLabel = new Label();
			this.topTextBox = new TextBox();
			this.selectAllCheckBox = new CheckBox();
			this.tablesHeaderLabel = new Label();
			this.folderTextBox = new TextBox();
			this.tablesSelectorLabel = new Label();
			this.tablesCheckedListBox = new CheckedListBox();
			this.browseButton = new Button();
			this.folderPanel = new Panel();
			this.sqlTextBox = new TextBox();
			this.previewTextBox = new TextBox();
			this.customSelectLabel = new Label();
			this.tablesPanel = new Panel();
			this.sqlPanel = new Panel();
			this.recordsLabel = new Label();
			this.folderPanel.SuspendLayout();
			this.tablesPanel.SuspendLayout();
			this.sqlPanel.SuspendLayout();
			base.SuspendLayout();
			this.helpButton.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
			this.helpButton.BackColor = SystemColors.Control;
			this.helpButton.Font = new Font("Segoe UI Symbol", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.helpButton.ForeColor = SystemColors.ControlText;
			this.helpButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.helpButton.Location = new Point(412, 12);
			this.helpButton.Margin = new Padding(2);
			this.helpButton.Name = "Browse";
			this.helpButton.Size = new Size(317, 53);
			this.helpButton.TabIndex = 20;
			this.helpButton.Text = "Help";
			this.helpButton.UseVisualStyleBackColor = false;
			this.helpButton.Click += new EventHandler(this.HelpButton_Click);
			this.bottomPanel.BackColor = Color.FromArgb(0, 102, 103);
			this.bottomPanel.Dock = DockStyle.Bottom;
			this.bottomPanel.Location = new Point(0, 383);
			this.bottomPanel.Margin = new Padding(2);
			this.bottomPanel.Name = "Panel1";
			this.bottomPanel.Size = new Size(368, 5);
			this.bottomPanel.TabIndex = 124;
			this.okButton.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
			this.okButton.BackColor = SystemColors.Control;
			this.okButton.Font = new Font("Segoe UI Symbol", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.okButton.ForeColor = SystemColors.ControlText;
			this.okButton.ImageAlign = ContentAlignment.MiddleLeft;
			this.okButton.Location = new Point(286, 440);
			this.okButton.Margin = new Padding(2);
			this.okButton.Name = "btnOk";
			this.okButton.Size = new Size(75, 40);
			this.okButton.TabIndex = 14;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = false;
			this.okButton.Click += new EventHandler(this.OkButton_Click);
			this.topLabel.AutoSize = true;
			this.topLabel.BackColor = SystemColors.Control;
			this.topLabel.ForeColor = SystemColors.ControlText;
			this.topLabel.Location = new Point(88, 20);
			this.topLabel.Name = "label1";
			this.topLabel.Size = new Size(30, 13);
			this.topLabel.TabIndex = 108;
			this.topLabel.Text = "Top";
			this.topTextBox.Location = new Point(12, 12);
			this.topTextBox.Margin = new Padding(3, 2, 3, 2);
			this.topTextBox.Name = "txtTop";
			this.topTextBox.Size = new Size(93, 20);
			this.topTextBox.TabIndex = 105;
			this.topTextBox.Text = "65535";
			this.topTextBox.TextChanged += new EventHandler(this.TopTextBox_TextChanged);
			this.topTextBox.KeyUp += new KeyEventHandler(this.TopTextBox_KeyUp);
			this.topTextBox.Leave += new EventHandler(this.TopTextBox_Leave);
			this.selectAllCheckBox.AutoSize = true;
			this.selectAllCheckBox.BackColor = Color.White;
			this.selectAllCheckBox.FlatAppearance.BorderColor = Color.Black;
			this.selectAllCheckBox.Location = new Point(2, 87);
			this.selectAllCheckBox.Margin = new Padding(3, 2, 3, 2);
			this.selectAllCheckBox.Name = "chkAll";
			this.selectAllCheckBox.Size = new Size(20, 14);
			this.selectAllCheckBox.TabIndex = 11;
			this.selectAllCheckBox.UseVisualStyleBackColor = false;
			this.selectAllCheckBox.CheckedChanged += new EventHandler(this.SelectAllCheckBox_CheckedChanged);
			this.tablesHeaderLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.tablesHeaderLabel.BackColor = Color.White;
			this.tablesHeaderLabel.BorderStyle = BorderStyle.FixedSingle;
			this.tablesHeaderLabel.Location = new Point(0, 67);
			this.tablesHeaderLabel.Margin = new Padding(2, 0, 2, 0);
			this.tablesHeaderLabel.Name = "Label9";
			this.tablesHeaderLabel.Padding = new Padding(20, 0, 0, 0);
			this.tablesHeaderLabel.Size = new Size(393, 67);
			this.tablesHeaderLabel.TabIndex = 16;
			this.tablesHeaderLabel.Text = "Tables ";
			this.tablesHeaderLabel.TextAlign = ContentAlignment.MiddleLeft;
			this.folderTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right));
			this.folderTextBox.BackColor = SystemColors.Window;
			this.folderTextBox.Location = new Point(2, 2);
			this.folderTextBox.Margin = new Padding(3, 2, 3, 2);
			this.folderTextBox.Name = "Label5";
			this.folderTextBox.ReadOnly = true;
			this.folderTextBox.Size = new Size(485, 20);
			this.folderTextBox.TabIndex = 5;
			this.tablesSelectorLabel.AutoSize = true;
			this.tablesSelectorLabel.BackColor = SystemColors.Control;
			this.tablesSelectorLabel.ForeColor = SystemColors.ControlText;
			this.tablesSelectorLabel.Location = new Point(391, 0);
			this.tablesSelectorLabel.Name = "Label7";
			this.tablesSelectorLabel.Size = new Size(117, 13);
			this.tablesSelectorLabel.TabIndex = 12;
			this.tablesSelectorLabel.Text = "Tables Selector";
			this.tablesCheckedListBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
			this.tablesCheckedListBox.BorderStyle = BorderStyle.FixedSingle;
			this.tablesCheckedListBox.CheckOnClick = true;
			this.tablesCheckedListBox.FormattingEnabled = true;
			this.tablesCheckedListBox.IntegralHeight = false;
			this.tablesCheckedListBox.Location = new Point(0, 37);
			this.tablesCheckedListBox.Margin = new Padding(3, 2, 3, 2);
			this.tablesCheckedListBox.Name = "chkTables";
			this.tablesCheckedListBox.Size = new Size(393, 486);
			this.tablesCheckedListBox.TabIndex = 10;
			this.tablesCheckedListBox.ThreeDCheckBoxes = true;
			this.browseButton.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
			this.browseButton.BackgroundImageLayout = ImageLayout.None;
			this.browseButton.FlatAppearance.BorderSize = 0;
			this.browseButton.FlatAppearance.MouseDownBackColor = Color.White;
			this.browseButton.FlatAppearance.MouseOverBackColor = Color.White;
			this.browseButton.Font = new Font("Segoe UI Symbol", 10f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.browseButton.Location = new Point(268, 1);
			this.browseButton.Margin = new Padding(2);
			this.browseButton.Name = "btnBrowse";
			this.browseButton.Size = new Size(27, 31);
			this.browseButton.TabIndex = 13;
			this.browseButton.Text = "Browse...";
			this.browseButton.UseVisualStyleBackColor = true;
			this.browseButton.Click += new EventHandler(this.BrowseButton_Click);
			this.folderPanel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.folderPanel.Controls.Add(this.browseButton);
			this.folderPanel.Controls.Add(this.folderTextBox);
			this.folderPanel.Location = new Point(71, 398);
			this.folderPanel.Margin = new Padding(2);
			this.folderPanel.Name = "Panel3";
			this.folderPanel.Size = new Size(451, 53);
			this.folderPanel.TabIndex = 122;
			this.sqlTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
			this.sqlTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.sqlTextBox.Font = new Font("Consolas", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.sqlTextBox.Location = new Point(0, 67);
			this.sqlTextBox.Margin = new Padding(3, 2, 3, 2);
			this.sqlTextBox.Multiline = true;
			this.sqlTextBox.Name = "txtSQL";
			this.sqlTextBox.Size = new Size(393, 241);
			this.sqlTextBox.TabIndex = 1;
			this.sqlTextBox.TextChanged += new EventHandler(this.SqlTextBox_TextChanged);
			this.previewTextBox.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right));
			this.previewTextBox.BackColor = Color.Gainsboro;
			this.previewTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.previewTextBox.Font = new Font("Consolas", 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.previewTextBox.Location = new Point(0, 346);
			this.previewTextBox.Margin = new Padding(3, 2, 3, 2);
			this.previewTextBox.Multiline = true;
			this.previewTextBox.Name = "txtPreview";
			this.previewTextBox.ReadOnly = true;
			this.previewTextBox.Size = new Size(393, 93);
			this.previewTextBox.TabIndex = 2;
			this.customSelectLabel.AutoSize = true;
			this.customSelectLabel.BackColor = SystemColors.Control;
			this.customSelectLabel.ForeColor = SystemColors.ControlText;
			this.customSelectLabel.Location = new Point(391, 0);
			this.customSelectLabel.Name = "Label1";
			this.customSelectLabel.Size = new Size(185, 13);
			this.customSelectLabel.TabIndex = 1;
			this.customSelectLabel.Text = "Custom SELECT Statement";
			this.tablesPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
			this.tablesPanel.Controls.Add(this.selectAllCheckBox);
			this.tablesPanel.Controls.Add(this.tablesHeaderLabel);
			this.tablesPanel.Controls.Add(this.tablesSelectorLabel);
			this.tablesPanel.Controls.Add(this.tablesCheckedListBox);
			this.tablesPanel.Location = new Point(12, 47);
			this.tablesPanel.Margin = new Padding(2);
			this.tablesPanel.Name = "pnlTables";
			this.tablesPanel.Size = new Size(393, 322);
			this.tablesPanel.TabIndex = 115;
			this.sqlPanel.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left));
			this.sqlPanel.Controls.Add(this.sqlTextBox);
			this.sqlPanel.Controls.Add(this.previewTextBox);
			this.sqlPanel.Controls.Add(this.customSelectLabel);
			this.sqlPanel.Location = new Point(12, 47);
			this.sqlPanel.Margin = new Padding(2);
			this.sqlPanel.Name = "pnlJoins";
			this.sqlPanel.Size = new Size(393, 322);
			this.sqlPanel.TabIndex = 120;
			this.recordsLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.recordsLabel.AutoSize = true;
			this.recordsLabel.BackColor = SystemColors.Control;
			this.recordsLabel.ForeColor = SystemColors.ControlText;
			this.recordsLabel.Location = new Point(42, 370);
			this.recordsLabel.Name = "label2";
			this.recordsLabel.Size = new Size(78, 13);
			this.recordsLabel.TabIndex = 132;
			this.recordsLabel.Text = "Number of records";
			this.AutoScaleDimensions = new SizeF(8f, 19f);
			this.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(368, 487);
			base.Controls.Add(this.recordsLabel);
			base.Controls.Add(this.helpButton);
			base.Controls.Add(this.bottomPanel);
			base.Controls.Add(this.okButton);
			base.Controls.Add(this.topLabel);
			base.Controls.Add(this.topTextBox);
			base.Controls.Add(this.folderPanel);
			base.Controls.Add(this.tablesPanel);
			base.Controls.Add(this.sqlPanel);
			base.MinimumSize = new Size(414, 414);
			base.Name = "SelectQueryForm";
			base.ShowIcon = false;
			base.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "OK";
			base.Shown += new EventHandler(this.Form_Shown);
			this.folderPanel.ResumeLayout(false);
			this.folderPanel.PerformLayout();
			this.tablesPanel.ResumeLayout(false);
			this.tablesPanel.PerformLayout();
			this.sqlPanel.ResumeLayout(false);
			this.sqlPanel.PerformLayout();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		catch (Exception)
		{
		}
	}

	private bool tablesMode;

	private List<PageCursor> selectedItems;

	private IContainer components;

	private Button helpButton;

	private Panel bottomPanel;

	private Button okButton;

	private Label topLabel;

	private TextBox topTextBox;

	private CheckBox selectAllCheckBox;

	private Label tablesHeaderLabel;

	private TextBox folderTextBox;

	private Label tablesSelectorLabel;

	private CheckedListBox tablesCheckedListBox;

	private Button browseButton;

	private Panel folderPanel;

	private TextBox sqlTextBox;

	private TextBox previewTextBox;

	private Label customSelectLabel;

	private Panel tablesPanel;

	private Panel sqlPanel;

	private Label recordsLabel;
}
