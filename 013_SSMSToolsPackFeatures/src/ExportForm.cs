using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

partial class ExportForm : Form
{
    private bool m_Modules;
    private List<TextRecord> m_SelectedModules;

    private void initialize_view()
    {
        m_SelectedModules = new List<TextRecord>();
        m_Panel3.Visible = m_Modules;
        m_Panel1.Visible = !m_Modules;
        if (m_Modules)
        {
            m_rb2005Beta.Checked = m_Modules;
            load_items();
            m_cbAssembly.Checked = true;
        }
        else
        {
            update_preview();
            m_Panel2.Enabled = false;
        }
        set_focus(m_Modules);
    }
    private void number_leave(object sender, System.EventArgs e)
    {
        TextBox textBox = sender as TextBox;
        ulong value;
        if (!ulong.TryParse(textBox.Text, out value))
        {
            textBox.Text = "1";
        }
    }
    private void key_down(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
        {
            this.confirm_selection();
        }
    }
    private void confirm_selection()
    {
        if (m_rb2005Beta.Checked || m_rb2008Beta.Checked)
        {
            if (!Directory.Exists(GetFolderPath()))
            {
                MessageBox.Show(this, "The selected folder does not exist.", "Folder not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }
        if (m_Modules)
        {
            if (m_clbAllModules.CheckedItems.Count == 0)
            {
                MessageBox.Show("Select at least one item.");
                return;
            }
        }
        foreach (object item in m_clbAllModules.CheckedItems)
        {
            m_SelectedModules.Add(item as TextRecord);
        }
        this.DialogResult = DialogResult.OK;
        this.Close();
    }
    private void toggle_select_all(object sender, System.EventArgs e)
    {
        bool blnValue = ((CheckBox)sender).Checked;
        for (int i = 0; i <= this.m_clbAllModules.Items.Count - 1; i++)
        {
            m_clbAllModules.SetItemChecked(i, blnValue);
        }
    }
    private void create_stored_procedure(object sender, System.EventArgs e)
    {
        this.confirm_selection();
    }
    public bool IsRecursive()
    {
        return this.m_cbAddSPName.Checked;
    }
    public string GetContent()
    {
        if (m_Modules)
        {
            return "";
        }
        return this.m_txtOutput.Text;
    }
    public ulong GetNumber()
    {
        return System.Convert.ToUInt64(m_txtMultipleProjects.Text);
    }
    public string GetFolderPath()
    {
        return m_txtBrowseFolder.Text;
    }
    public int GetSelectedOption()
    {
        if (m_rb2005.Checked)
        {
            return 3;
        }
        if (m_rb2008.Checked)
        {
            return 4;
        }
        if (m_rb2005Beta.Checked)
        {
            return 1;
        }
        if (m_rb2008Beta.Checked)
        {
            return 2;
        }
        return 0;
    }
    public List<TextRecord> GetSelectedItems()
    {
        return m_SelectedModules;
    }
    private void select_folder(object sender, System.EventArgs e)
    {
        FolderBrowserDialog m_FolderBrowserDialog = new FolderBrowserDialog();
        try
        {
            m_FolderBrowserDialog.ShowNewFolderButton = true;
            m_FolderBrowserDialog.Description = "Select the target folder";
            if (m_FolderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                m_txtBrowseFolder.Text = m_FolderBrowserDialog.SelectedPath;
                m_btnCreate.Enabled = true;
            }
        }
        finally
        {
            if (m_FolderBrowserDialog != null)
            {
                ((System.IDisposable)m_FolderBrowserDialog).Dispose();
            }
        }
    }
    private void toggle_generation_options(object sender, System.EventArgs e)
    {
        bool checked1 = ((RadioButton)sender).Checked;
        m_Panel2.Enabled = checked1;
        set_focus(checked1);
    }
    private void toggle_alternate_options(object sender, System.EventArgs e)
    {
        bool checked1 = ((RadioButton)sender).Checked;
        m_Panel2.Enabled = checked1;
        set_focus(checked1);
    }
    private void set_focus(bool folderEnabled)
    {
        if (folderEnabled)
        {
            m_btnBrowse.Focus();
            return;
        }
        m_txtOutput.Focus();
    }
    private void text_changed(object sender, System.EventArgs e)
    {
        this.update_preview();
    }
    private void update_preview()
    {
        this.m_TextBox1.Text = "Output: " + this.m_txtMultipleProjects.Text + "_" + this.m_txtOutput.Text;
    }
    private void number_changed(object sender, System.EventArgs e)
    {
        this.update_preview();
    }
    private void show_options(object sender, System.EventArgs e)
    {
        OptionsDialog optionsDialog = new OptionsDialog();
        try
        {
            ((Form)optionsDialog).ShowDialog();
        }
        finally
        {
            if (optionsDialog != null)
            {
                ((System.IDisposable)optionsDialog).Dispose();
            }
        }
    }
}
