/*
 * Shows a fixed dialog listing three style names, with the first one preselected. OK or Cancel
 * sets the dialog result, and Escape acts as Cancel. The caller reads the choice with
 * GetSelectedItem afterwards.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ItemPickerForm : Form
{
	private IContainer components;
	private Panel listPanel;
	private ListBox itemsListBox;
	private Button okButton;
	private Button cancelButton;
	private Panel bottomPanel;

	public ItemPickerForm()
	{
		InitializeComponent();
		itemsListBox.Items.Add("Bold");
		itemsListBox.Items.Add("Bold-Italic");
		itemsListBox.Items.Add("Italic");
		itemsListBox.SelectedIndex = 0;
	}

	public string GetSelectedItem()
	{
		string result;
		if (itemsListBox.SelectedItem != null)
		{
			result = itemsListBox.SelectedItem.ToString();
		}
		else
		{
			// An empty string stands for no selection, so callers never get null.
			result = "";
		}
		return result;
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
		this.bottomPanel = new System.Windows.Forms.Panel();
		this.listPanel = new System.Windows.Forms.Panel();
		this.itemsListBox = new System.Windows.Forms.ListBox();
		this.okButton = new System.Windows.Forms.Button();
		this.cancelButton = new System.Windows.Forms.Button();
		this.listPanel.SuspendLayout();
		base.SuspendLayout();
		this.listPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		this.listPanel.BorderStyle = BorderStyle.FixedSingle;
		this.listPanel.Controls.Add(this.itemsListBox);
		this.listPanel.Location = new System.Drawing.Point(0, 0);
		this.listPanel.Name = "Panel1";
		this.listPanel.Size = new System.Drawing.Size(215, 216);
		this.listPanel.TabIndex = 1;
		this.itemsListBox.BorderStyle = BorderStyle.None;
		this.itemsListBox.Dock = DockStyle.Fill;
		this.itemsListBox.FormattingEnabled = true;
		this.itemsListBox.IntegralHeight = false;
		this.itemsListBox.Location = new System.Drawing.Point(0, 0);
		this.itemsListBox.Name = "FontListSelectInstanceListbox";
		this.itemsListBox.Size = new System.Drawing.Size(217, 218);
		this.itemsListBox.TabIndex = 0;
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.BackColor = System.Drawing.SystemColors.Control;
		this.okButton.DialogResult = DialogResult.OK;
		this.okButton.Font = new System.Drawing.Font("Verdana", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.okButton.ImageAlign = ContentAlignment.MiddleLeft;
		this.okButton.Location = new System.Drawing.Point(219, 81);
		this.okButton.Name = "OkButton";
		this.okButton.Size = new System.Drawing.Size(60, 65);
		this.okButton.TabIndex = 36;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = false;
		this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cancelButton.BackColor = System.Drawing.SystemColors.Control;
		this.cancelButton.DialogResult = DialogResult.Cancel;
		this.cancelButton.Font = new System.Drawing.Font("Verdana", 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.cancelButton.ImageAlign = ContentAlignment.MiddleLeft;
		this.cancelButton.Location = new System.Drawing.Point(220, 81);
		this.cancelButton.Name = "CancelButton";
		this.cancelButton.Size = new System.Drawing.Size(60, 65);
		this.cancelButton.TabIndex = 49;
		this.cancelButton.Text = "Cancel";
		this.cancelButton.UseVisualStyleBackColor = false;
		this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(0, 131, 132);
		this.bottomPanel.Dock = DockStyle.Bottom;
		this.bottomPanel.Location = new System.Drawing.Point(0, 57);
		this.bottomPanel.Margin = new System.Windows.Forms.Padding(2);
		this.bottomPanel.Name = "BottomPanel";
		this.bottomPanel.Size = new System.Drawing.Size(215, 22);
		this.bottomPanel.TabIndex = 2;
		this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 8f);
		this.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.cancelButton;
		base.ClientSize = new System.Drawing.Size(215, 24);
		base.Controls.Add(this.bottomPanel);
		base.Controls.Add(this.listPanel);
		base.Controls.Add(this.okButton);
		base.Controls.Add(this.cancelButton);
		base.FormBorderStyle = FormBorderStyle.FixedDialog;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "RemoveFilterForm";
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Select Font Style:";
		this.listPanel.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
