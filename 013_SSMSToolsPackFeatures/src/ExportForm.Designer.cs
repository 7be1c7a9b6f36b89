using System;

internal sealed partial class ExportForm : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;

    //Form overrides dispose to clean up the component list.
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        m_Panel1 = new System.Windows.Forms.Panel();
        m_txtOutput = new System.Windows.Forms.TextBox();
        m_TextBox1 = new System.Windows.Forms.TextBox();
        m_Label3 = new System.Windows.Forms.Label();
        this.m_cbAddSPName = new System.Windows.Forms.CheckBox();
        m_Panel2 = new System.Windows.Forms.Panel();
        m_btnBrowse = new System.Windows.Forms.Button();
        m_txtBrowseFolder = new System.Windows.Forms.TextBox();
        m_Panel3 = new System.Windows.Forms.Panel();
        this.m_cbAssembly = new System.Windows.Forms.CheckBox();
        m_Label5 = new System.Windows.Forms.Label();
        m_Label6 = new System.Windows.Forms.Label();
        m_clbAllModules = new System.Windows.Forms.CheckedListBox();
        m_btnCreate = new System.Windows.Forms.Button();
        m_rb2005Beta = new System.Windows.Forms.RadioButton();
        m_rb2005 = new System.Windows.Forms.RadioButton();
        m_Label9 = new System.Windows.Forms.Label();
        m_txtMultipleProjects = new System.Windows.Forms.TextBox();
        m_Panel4 = new System.Windows.Forms.Panel();
        this.m_btnCancel = new System.Windows.Forms.Button();
        this.m_rb2008 = new System.Windows.Forms.RadioButton();
        this.m_rb2008Beta = new System.Windows.Forms.RadioButton();
        m_Panel1.SuspendLayout();
        m_Panel2.SuspendLayout();
        m_Panel3.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_Panel1
        // 
        m_Panel1.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_Panel1.Controls.Add(m_txtOutput);
        m_Panel1.Controls.Add(m_TextBox1);
        m_Panel1.Controls.Add(m_Label3);
        m_Panel1.Controls.Add(this.m_cbAddSPName);
        m_Panel1.Location = new System.Drawing.Point(12, 44);
        m_Panel1.Margin = new System.Windows.Forms.Padding(2);
        m_Panel1.Name = "m_Panel1";
        m_Panel1.Size = new System.Drawing.Size(460, 418);
        m_Panel1.TabIndex = 11;
        // 
        // m_txtOutput
        // 
        m_txtOutput.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_txtOutput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        m_txtOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        m_txtOutput.Location = new System.Drawing.Point(0, 17);
        m_txtOutput.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        m_txtOutput.Multiline = true;
        m_txtOutput.Name = "m_txtOutput";
        m_txtOutput.Size = new System.Drawing.Size(460, 317);
        m_txtOutput.TabIndex = 1;
        m_txtOutput.TextChanged += new System.EventHandler(this.text_changed);
        // 
        // m_TextBox1
        // 
        m_TextBox1.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_TextBox1.BackColor = System.Drawing.Color.Gainsboro;
        m_TextBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        m_TextBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        m_TextBox1.Location = new System.Drawing.Point(0, 338);
        m_TextBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        m_TextBox1.Multiline = true;
        m_TextBox1.Name = "m_TextBox1";
        m_TextBox1.ReadOnly = true;
        m_TextBox1.Size = new System.Drawing.Size(460, 80);
        m_TextBox1.TabIndex = 2;
        // 
        // m_Label3
        // 
        m_Label3.AutoSize = true;
        m_Label3.BackColor = System.Drawing.SystemColors.Control;
        m_Label3.ForeColor = System.Drawing.SystemColors.ControlText;
        m_Label3.Location = new System.Drawing.Point(3, 0);
        m_Label3.Name = "m_Label3";
        m_Label3.Size = new System.Drawing.Size(120, 13);
        m_Label3.TabIndex = 1;
        m_Label3.Text = "Stored Procedure Name";
        // 
        // m_cbAddSPName
        // 
        this.m_cbAddSPName.AutoSize = true;
        this.m_cbAddSPName.Location = new System.Drawing.Point(258, 1);
        this.m_cbAddSPName.Name = "m_cbAddSPName";
        this.m_cbAddSPName.Size = new System.Drawing.Size(200, 17);
        this.m_cbAddSPName.TabIndex = 3;
        this.m_cbAddSPName.Text = "Add Stored Procedure Name to Table";
        this.m_cbAddSPName.UseVisualStyleBackColor = true;
        // 
        // m_Panel2
        // 
        m_Panel2.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_Panel2.Controls.Add(m_btnBrowse);
        m_Panel2.Controls.Add(m_txtBrowseFolder);
        m_Panel2.Location = new System.Drawing.Point(12, 540);
        m_Panel2.Margin = new System.Windows.Forms.Padding(2);
        m_Panel2.Name = "m_Panel2";
        m_Panel2.Size = new System.Drawing.Size(460, 23);
        m_Panel2.TabIndex = 23;
        // 
        // m_btnBrowse
        // 
        m_btnBrowse.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        m_btnBrowse.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        m_btnBrowse.FlatAppearance.BorderSize = 0;
        m_btnBrowse.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
        m_btnBrowse.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
        m_btnBrowse.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        m_btnBrowse.Location = new System.Drawing.Point(385, 1);
        m_btnBrowse.Margin = new System.Windows.Forms.Padding(2);
        m_btnBrowse.Name = "m_btnBrowse";
        m_btnBrowse.Size = new System.Drawing.Size(75, 22);
        m_btnBrowse.TabIndex = 8;
        m_btnBrowse.Text = "Browse";
        m_btnBrowse.UseVisualStyleBackColor = true;
        m_btnBrowse.Click += new System.EventHandler(this.select_folder);
        // 
        // m_txtBrowseFolder
        // 
        m_txtBrowseFolder.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_txtBrowseFolder.BackColor = System.Drawing.SystemColors.Window;
        m_txtBrowseFolder.Location = new System.Drawing.Point(2, 2);
        m_txtBrowseFolder.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        m_txtBrowseFolder.Name = "m_txtBrowseFolder";
        m_txtBrowseFolder.Size = new System.Drawing.Size(375, 20);
        m_txtBrowseFolder.TabIndex = 21;
        // 
        // m_Panel3
        // 
        m_Panel3.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_Panel3.Controls.Add(this.m_cbAssembly);
        m_Panel3.Controls.Add(m_Label5);
        m_Panel3.Controls.Add(m_Label6);
        m_Panel3.Controls.Add(m_clbAllModules);
        m_Panel3.Location = new System.Drawing.Point(12, 44);
        m_Panel3.Margin = new System.Windows.Forms.Padding(2);
        m_Panel3.Name = "m_Panel3";
        m_Panel3.Size = new System.Drawing.Size(460, 418);
        m_Panel3.TabIndex = 22;
        // 
        // m_cbAssembly
        // 
        this.m_cbAssembly.AutoSize = true;
        this.m_cbAssembly.BackColor = System.Drawing.Color.White;
        this.m_cbAssembly.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.m_cbAssembly.Location = new System.Drawing.Point(2, 19);
        this.m_cbAssembly.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.m_cbAssembly.Name = "m_cbAssembly";
        this.m_cbAssembly.Size = new System.Drawing.Size(15, 14);
        this.m_cbAssembly.TabIndex = 2;
        this.m_cbAssembly.UseVisualStyleBackColor = false;
        this.m_cbAssembly.CheckedChanged += new System.EventHandler(this.toggle_select_all);
        // 
        // m_Label5
        // 
        m_Label5.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
        m_Label5.BackColor = System.Drawing.Color.White;
        m_Label5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        m_Label5.Location = new System.Drawing.Point(0, 17);
        m_Label5.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        m_Label5.Name = "m_Label5";
        m_Label5.Padding = new System.Windows.Forms.Padding(15, 0, 0, 0);
        m_Label5.Size = new System.Drawing.Size(460, 17);
        m_Label5.TabIndex = 1;
        m_Label5.Text = "Selected class modules are exported and placed into new object oriented design p" +
            "as" +
            "s through assemelies.";
        m_Label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        // 
        // m_Label6
        // 
        m_Label6.AutoSize = true;
        m_Label6.BackColor = System.Drawing.SystemColors.Control;
        m_Label6.ForeColor = System.Drawing.SystemColors.ControlText;
        m_Label6.Location = new System.Drawing.Point(3, 0);
        m_Label6.Name = "m_Label6";
        m_Label6.Size = new System.Drawing.Size(60, 13);
        m_Label6.TabIndex = 12;
        m_Label6.Text = "Class Files";
        // 
        // m_clbAllModules
        // 
        m_clbAllModules.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right);
        m_clbAllModules.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        m_clbAllModules.CheckOnClick = true;
        m_clbAllModules.FormattingEnabled = true;
        m_clbAllModules.IntegralHeight = false;
        m_clbAllModules.Location = new System.Drawing.Point(0, 36);
        m_clbAllModules.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        m_clbAllModules.Name = "m_clbAllModules";
        m_clbAllModules.Size = new System.Drawing.Size(460, 382);
        m_clbAllModules.TabIndex = 2;
        m_clbAllModules.ThreeDCheckBoxes = true;
        // 
        // m_btnCreate
        // 
        m_btnCreate.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
        m_btnCreate.BackColor = System.Drawing.SystemColors.Control;
        m_btnCreate.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        m_btnCreate.ForeColor = System.Drawing.SystemColors.ControlText;
        m_btnCreate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        m_btnCreate.Location = new System.Drawing.Point(382, 572);
        m_btnCreate.Margin = new System.Windows.Forms.Padding(2);
        m_btnCreate.Name = "m_btnCreate";
        m_btnCreate.Size = new System.Drawing.Size(90, 23);
        m_btnCreate.TabIndex = 9;
        m_btnCreate.Text = "Begin";
        m_btnCreate.UseVisualStyleBackColor = false;
        m_btnCreate.Click += new System.EventHandler(this.create_stored_procedure);
        // 
        // m_rb2005Beta
        // 
        this.m_rb2005Beta.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
        this.m_rb2005Beta.AutoSize = true;
        this.m_rb2005Beta.Location = new System.Drawing.Point(12, 493);
        this.m_rb2005Beta.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.m_rb2005Beta.Name = "m_rb2005Beta";
        this.m_rb2005Beta.Size = new System.Drawing.Size(160, 17);
        this.m_rb2005Beta.TabIndex = 5;
        this.m_rb2005Beta.Text = "2005 with Exception Handling";
        this.m_rb2005Beta.UseVisualStyleBackColor = true;
        this.m_rb2005Beta.CheckedChanged += new System.EventHandler(this.toggle_generation_options);
        // 
        // m_rb2005
        // 
        this.m_rb2005.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
        this.m_rb2005.AutoSize = true;
        this.m_rb2005.Checked = true;
        this.m_rb2005.Location = new System.Drawing.Point(12, 470);
        this.m_rb2005.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.m_rb2005.Name = "m_rb2005";
        this.m_rb2005.Size = new System.Drawing.Size(170, 17);
        this.m_rb2005.TabIndex = 4;
        this.m_rb2005.TabStop = true;
        this.m_rb2005.Text = "2005 without Exception Handling";
        this.m_rb2005.UseVisualStyleBackColor = true;
        // 
        // m_Label9
        // 
        m_Label9.AutoSize = true;
        m_Label9.BackColor = System.Drawing.SystemColors.Control;
        m_Label9.ForeColor = System.Drawing.SystemColors.ControlText;
        m_Label9.Location = new System.Drawing.Point(98, 15);
        m_Label9.Name = "m_Label9";
        m_Label9.Size = new System.Drawing.Size(35, 13);
        m_Label9.TabIndex = 18;
        m_Label9.Text = "Name";
        // 
        // m_txtMultipleProjects
        // 
        m_txtMultipleProjects.Location = new System.Drawing.Point(12, 12);
        m_txtMultipleProjects.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        m_txtMultipleProjects.Name = "m_txtMultipleProjects";
        m_txtMultipleProjects.Size = new System.Drawing.Size(80, 20);
        m_txtMultipleProjects.TabIndex = 0;
        m_txtMultipleProjects.Text = "1";
        m_txtMultipleProjects.TextChanged += new System.EventHandler(this.number_changed);
        m_txtMultipleProjects.Leave += new System.EventHandler(this.number_leave);
        // 
        // m_Panel4
        // 
        m_Panel4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(128)))));
        m_Panel4.Dock = System.Windows.Forms.DockStyle.Bottom;
        m_Panel4.Location = new System.Drawing.Point(0, 600);
        m_Panel4.Margin = new System.Windows.Forms.Padding(2);
        m_Panel4.Name = "m_Panel4";
        m_Panel4.Size = new System.Drawing.Size(484, 5);
        m_Panel4.TabIndex = 19;
        // 
        // m_btnCancel
        // 
        this.m_btnCancel.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
        this.m_btnCancel.BackColor = System.Drawing.SystemColors.Control;
        this.m_btnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        this.m_btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.m_btnCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.m_btnCancel.Location = new System.Drawing.Point(372, 12);
        this.m_btnCancel.Margin = new System.Windows.Forms.Padding(2);
        this.m_btnCancel.Name = "m_btnCancel";
        this.m_btnCancel.Size = new System.Drawing.Size(100, 23);
        this.m_btnCancel.TabIndex = 10;
        this.m_btnCancel.Text = "Cancel";
        this.m_btnCancel.UseVisualStyleBackColor = false;
        this.m_btnCancel.Click += new System.EventHandler(this.show_options);
        // 
        // m_rb2008
        // 
        this.m_rb2008.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
        this.m_rb2008.AutoSize = true;
        this.m_rb2008.Location = new System.Drawing.Point(12, 516);
        this.m_rb2008.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.m_rb2008.Name = "m_rb2008";
        this.m_rb2008.Size = new System.Drawing.Size(150, 17);
        this.m_rb2008.TabIndex = 3;
        this.m_rb2008.Text = "2008 without Common TVP";
        this.m_rb2008.UseVisualStyleBackColor = true;
        // 
        // m_rb2008Beta
        // 
        this.m_rb2008Beta.Anchor = (System.Windows.Forms.AnchorStyles)
            ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left));
        this.m_rb2008Beta.AutoSize = true;
        this.m_rb2008Beta.Location = new System.Drawing.Point(180, 493);
        this.m_rb2008Beta.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
        this.m_rb2008Beta.Name = "m_rb2008Beta";
        this.m_rb2008Beta.Size = new System.Drawing.Size(165, 17);
        this.m_rb2008Beta.TabIndex = 6;
        this.m_rb2008Beta.Text = "2008 with Common TVP Code";
        this.m_rb2008Beta.UseVisualStyleBackColor = true;
        this.m_rb2008Beta.CheckedChanged += new System.EventHandler(this.toggle_alternate_options);
        // 
        // ExportForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 14F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(484, 605);
        this.Controls.Add(this.m_rb2008Beta);
        this.Controls.Add(this.m_rb2008);
        this.Controls.Add(this.m_btnCancel);
        this.Controls.Add(m_Panel4);
        this.Controls.Add(m_Panel2);
        this.Controls.Add(m_btnCreate);
        this.Controls.Add(this.m_rb2005Beta);
        this.Controls.Add(this.m_rb2005);
        this.Controls.Add(m_Label9);
        this.Controls.Add(m_txtMultipleProjects);
        this.Controls.Add(m_Panel1);
        this.Controls.Add(m_Panel3);
        this.Margin = new System.Windows.Forms.Padding(2);
        this.MinimumSize = new System.Drawing.Size(500, 500);
        this.Name = "ExportForm";
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = "Create Stored Procedure";
        m_Panel1.ResumeLayout(false);
        m_Panel1.PerformLayout();
        m_Panel2.ResumeLayout(false);
        m_Panel2.PerformLayout();
        m_Panel3.ResumeLayout(false);
        m_Panel3.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
    private System.Windows.Forms.Panel m_Panel1;
    private System.Windows.Forms.TextBox m_txtOutput;
    private System.Windows.Forms.TextBox m_TextBox1;
    private System.Windows.Forms.Label m_Label3;
    private System.Windows.Forms.Panel m_Panel2;
    private System.Windows.Forms.Button m_btnBrowse;
    private System.Windows.Forms.TextBox m_txtBrowseFolder;
    private System.Windows.Forms.Panel m_Panel3;
    private System.Windows.Forms.Button m_btnCreate;
    private System.Windows.Forms.RadioButton m_rb2005Beta;
    private System.Windows.Forms.RadioButton m_rb2005;
    private System.Windows.Forms.Label m_Label9;
    private System.Windows.Forms.TextBox m_txtMultipleProjects;
    private System.Windows.Forms.Panel m_Panel4;
    private System.Windows.Forms.CheckBox m_cbAssembly;
    private System.Windows.Forms.Label m_Label5;
    private System.Windows.Forms.Label m_Label6;
    private System.Windows.Forms.CheckedListBox m_clbAllModules;
    private System.Windows.Forms.Button m_btnCancel;
    private System.Windows.Forms.RadioButton m_rb2008;
    private System.Windows.Forms.RadioButton m_rb2008Beta;
    private System.Windows.Forms.CheckBox m_cbAddSPName;
}
