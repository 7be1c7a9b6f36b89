/*
 * Shows a borderless rename dialog pre-filled with a name, and accepts the name only when it is
 * not in the given list. The OK button and Enter in the text box both call CheckAndSetName, which
 * either closes the form with OK or shows a status message. Cancel closes the form through its
 * CancelButton.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class LookupForm : Form
{
    private readonly IList<string> _blackList;
    private IContainer _components;
    private Panel _container;
    private Panel _headerPanel;
    private Button _okBtn;
    private Button _cancelButton;
    private TextBox _newNameTextBox;
    private Label _renameLbl;
    private Label _statusLbl;

    public LookupForm(string itemName, IList<string> blackList)
    {
        InitializeComponent();
        // This runs after InitializeComponent, so the caller's name replaces the designer default,
        // and SelectAll lets typing overwrite it.
        _newNameTextBox.Text = itemName;
        _blackList = blackList;
        _newNameTextBox.SelectAll();
    }

    public string EnteredText
    {
        get { return _newNameTextBox.Text; }
    }

    private void header_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            ServiceLocator.ReleaseCapture();
            ServiceLocator.SendMessage(Handle, 0xA1, 2, 0);
        }
    }

    private void _okBtn_Click(object sender, System.EventArgs e)
    {
        CheckAndSetName();
    }

    private void CheckAndSetName()
    {
        // The check uses the list's own Contains. An empty name is accepted unless the list holds
        // an empty string.
        if (!_blackList.Contains(_newNameTextBox.Text))
        {
            // The caller of ShowDialog reads OK from this. The OK button itself has
            // DialogResult.None, so a rejected name keeps the dialog open.
            DialogResult = DialogResult.OK;
            Close();
            return;
        }

        _statusLbl.Text = "New name is not unique...";

        _statusLbl.Visible = true;
    }

    private void _newNameTextBox_KeyPress(object sender, KeyPressEventArgs e)
    {
        // suppress a beep sound from a control when enter pressed.
        if (e.KeyChar == (char)Keys.Enter)
        {
            e.Handled = true;
        }

        if (e.KeyChar == (char)Keys.Enter || e.KeyChar == (char)Keys.Return)
        {
            CheckAndSetName();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (_components != null))
        {
            _components.Dispose();
        }
        
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        _container = new Panel();
        _statusLbl = new Label();
        _headerPanel = new Panel();
        _okBtn = new Button();
        _cancelButton = new Button();
        _newNameTextBox = new TextBox();
        _renameLbl = new Label();
        _container.SuspendLayout();
        SuspendLayout();
        // 
        // _container
        //
        _container.BorderStyle = BorderStyle.FixedSingle;
        _container.Controls.Add(_statusLbl);
        _container.Controls.Add(_headerPanel);
        _container.Controls.Add(_okBtn);
        _container.Controls.Add(_cancelButton);
        _container.Controls.Add(_newNameTextBox);
        _container.Controls.Add(_renameLbl);
        _container.Dock = DockStyle.Fill;
        _container.Location = new Point(0, 0);
        _container.Name = "_container";
        _container.Size = new Size(507, 178);
        _container.TabIndex = 47;
        _container.MouseDown += header_MouseDown;

        // 
        // _statusLbl
        // 
        _statusLbl.BackColor = Color.White;
        _statusLbl.BorderStyle = BorderStyle.FixedSingle;
        _statusLbl.FlatStyle = FlatStyle.Flat;
        _statusLbl.ForeColor = Color.DarkRed;
        _statusLbl.Location = new Point(33, 68);
        _statusLbl.Name = "_statusLbl";
        _statusLbl.Size = new Size(337, 92);
        _statusLbl.TabIndex = 76;
        _statusLbl.Text = "New name is empty...";
        _statusLbl.TextAlign = ContentAlignment.MiddleCenter;
        _statusLbl.Visible = false;
        // 
        // _headerPanel
        // 
        _headerPanel.BackColor = Color.FromArgb(0, 127, 128);
        _headerPanel.Dock = DockStyle.Bottom;
        _headerPanel.Location = new Point(0, 0);
        _headerPanel.Margin = new Padding(2);
        _headerPanel.Name = "_headerPanel";
        _headerPanel.Size = new Size(507, 5);
        _headerPanel.TabIndex = 30;
        _headerPanel.MouseDown += header_MouseDown;
        // 
        // _okBtn
        // 
        _okBtn.Anchor = AnchorStyles.Bottom;
        _okBtn.DialogResult = DialogResult.None;
        _okBtn.Location = new Point(73, 96);
        _okBtn.Name = "_okBtn";
        _okBtn.Size = new Size(68, 56);
        _okBtn.TabIndex = 1;
        _okBtn.Text = "&OK";
        _okBtn.UseVisualStyleBackColor = true;
        _okBtn.Click += _okBtn_Click;
        // 
        // _cancelButton
        // 
        _cancelButton.Anchor = AnchorStyles.Bottom;
        _cancelButton.DialogResult = DialogResult.Cancel;
        _cancelButton.Location = new Point(445, 96);
        _cancelButton.Name = "_cancelButton";
        _cancelButton.Size = new Size(68, 56);
        _cancelButton.TabIndex = 2;
        _cancelButton.Text = "&Cancel";
        _cancelButton.UseVisualStyleBackColor = true;
        // 
        // _newNameTextBox
        // 
        _newNameTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        _newNameTextBox.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point,
            204);
        _newNameTextBox.Location = new Point(33, 63);
        _newNameTextBox.Name = "_newNameTextBox";
        _newNameTextBox.Size = new Size(480, 22);
        _newNameTextBox.TabIndex = 0;
        _newNameTextBox.Text = "Name";
        _newNameTextBox.KeyPress += _newNameTextBox_KeyPress;
        // 
        // _renameLbl
        // 
        _renameLbl.AutoSize = true;
        _renameLbl.Location = new Point(5, 33);
        _renameLbl.Name = "_renameLbl";
        _renameLbl.Size = new Size(177, 13);
        _renameLbl.TabIndex = 47;
        _renameLbl.Text = "Rename";
        _renameLbl.MouseDown += header_MouseDown;

        // 
        // LookupForm
        // 
        AutoScaleDimensions = new SizeF(7F, 17F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = _cancelButton;
        ClientSize = new Size(507, 178);
        Controls.Add(_container);
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MaximumSize = new Size(650, 178);
        MinimizeBox = false;
        MinimumSize = new Size(495, 178);
        Name = "RenameDialog";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        Text = "Rename dialog";
        _container.ResumeLayout(false);
        _container.PerformLayout();
        ResumeLayout(false);
    }
}
