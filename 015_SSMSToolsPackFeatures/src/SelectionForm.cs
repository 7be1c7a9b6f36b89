/*
 * A borderless dialog lists three identifier-casing choices with the first preselected and hands
 * back the picked text. The caller shows it, checks the DialogResult set by OK or Cancel (Escape
 * also cancels), then reads GetSelectedText.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed class SelectionForm : Form
{
    public SelectionForm()
    {
        InitializeComponent();

        m_List.Items.Add("EITHER convert all Identifiers [with schemas] to UPPERCASE [Brackets]");
        m_List.Items.Add("EITHER convert all Identifiers [with schemas] to lowercase [brackets]");
        m_List.Items.Add("EITHER convert all identifiers to lowerCamel [brackets]");
        m_List.SelectedIndex = 0;
    }

    public string GetSelectedText()
    {
        // Yields an empty string instead of null when no item is selected.
        return m_List.SelectedItem?.ToString() ?? "";
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_Container != null)
            {
                m_Container.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        m_MainPanel = new Panel();
        this.m_List = new ListBox();
        this.m_OkButton = new Button();
        this.m_CancelButton = new Button();
        this.m_Panel = new Panel();
        this.m_MainPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // MainPanel
        // 
        this.m_MainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.m_MainPanel.BorderStyle = BorderStyle.FixedSingle;
        this.m_MainPanel.Controls.Add(this.m_List);
        this.m_MainPanel.Location = new Point(0, 0);
        this.m_MainPanel.Name = "m_MainPanel";
        this.m_MainPanel.Size = new Size(208, 209);
        this.m_MainPanel.TabIndex = 80;
        // 
        // m_List
        // 
        this.m_List.BorderStyle = BorderStyle.None;
        this.m_List.Dock = DockStyle.Fill;
        this.m_List.FormattingEnabled = true;
        this.m_List.IntegralHeight = false;
        this.m_List.Location = new Point(0, 0);
        this.m_List.Name = "m_List";
        this.m_List.Size = new Size(210, 211);
        this.m_List.TabIndex = 0;
        // 
        // m_OkButton
        // 
        this.m_OkButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.m_OkButton.BackColor = SystemColors.Control;
        this.m_OkButton.DialogResult = DialogResult.OK;
        this.m_OkButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.m_OkButton.ImageAlign = ContentAlignment.TopCenter;
        this.m_OkButton.Location = new Point(212, 31);
        this.m_OkButton.Name = "m_OkButton";
        this.m_OkButton.Size = new Size(58, 63);
        this.m_OkButton.TabIndex = 47;
        this.m_OkButton.Text = "OK";
        this.m_OkButton.UseVisualStyleBackColor = false;
        // 
        // m_CancelButton
        // 
        this.m_CancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.m_CancelButton.BackColor = SystemColors.Control;
        this.m_CancelButton.DialogResult = DialogResult.Cancel;
        this.m_CancelButton.Font = new Font("Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
        this.m_CancelButton.ImageAlign = ContentAlignment.TopCenter;
        this.m_CancelButton.Location = new Point(212, 31);
        this.m_CancelButton.Name = "m_CancelButton";
        this.m_CancelButton.Size = new Size(58, 63);
        this.m_CancelButton.TabIndex = 31;
        this.m_CancelButton.Text = "Cancel";
        this.m_CancelButton.UseVisualStyleBackColor = false;
        // 
        // m_Panel
        // 
        this.m_Panel.BackColor = Color.FromArgb(0, 127, 128);
        this.m_Panel.Dock = DockStyle.Bottom;
        this.m_Panel.Location = new Point(0, 77);
        this.m_Panel.Margin = new Padding(2);
        this.m_Panel.Name = "m_Panel";
        this.m_Panel.Size = new Size(208, 5);
        this.m_Panel.TabIndex = 132;
        // 
        // SelectionForm
        // 
        this.AutoScaleDimensions = new SizeF(6.4F, 16F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.m_CancelButton;
        this.ClientSize = new Size(208, 223);
        this.Controls.Add(this.m_Panel);
        this.Controls.Add(this.m_OkButton);
        this.Controls.Add(this.m_CancelButton);
        this.Controls.Add(this.m_MainPanel);
        this.FormBorderStyle = FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ChooseCaseForm";
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = "Choose Case";
        this.m_MainPanel.ResumeLayout(false);
        this.ResumeLayout(false);

    }

    private System.ComponentModel.IContainer m_Container;
    private Panel m_MainPanel;
    private ListBox m_List;
    private Button m_OkButton;
    private Button m_CancelButton;
    private Panel m_Panel;
}
