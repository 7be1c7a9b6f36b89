using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using SSMSToolsPackFeatures.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public partial class ConnectionInfoPanel : UserControl
{
    private int colorPanelWidth;
    private ServerItem serverItem;

    private IContainer components;
    private Panel colorPanel;
    private Panel actionsPanel;
    private Button scriptButton;
    private Button dropDownButton;
    private ToolTip toolTip;
    private ContextMenuStrip contextMenu;
    private Panel contentPanel;
    private TextBox serverTextBox;
    private TextBox userNameTextBox;
    private TextBox databaseTextBox;
    private Button openButton;
    private Button removeButton;

    private int GetColorPanelWidth()
    {
        return colorPanelWidth;
    }

    private void SetColorPanelWidth(int width)
    {
        colorPanelWidth = width;
    }

	private void SetServerItem(ServerItem item)
	{
		serverItem = item;
	}

	internal ServerItem GetConnectionItem()
	{
		return serverItem;
	}

	/// <summary>
	/// Dragging the strip starts a move of this whole card; only the left button starts a drag.
	/// </summary>
	private void ColorPanel_MouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button != MouseButtons.Left)
        {
            return;
        }

        try
        {
            // The strip is widened by 25 while the drag runs, as feedback; the finally block
            // restores the stored width even if the drag throws.
            colorPanel.Width += 25;
            // DoDragDrop blocks until the drop ends, so the width is restored only after the move
            // is done.
            DoDragDrop(this, DragDropEffects.Move);
            (Parent.Parent as ExplorerContainer).e();
        }
        finally
        {
            colorPanel.Width = GetColorPanelWidth();
        }
    }

    private void LoadServerItem(ServerItem item)
    {
        SetServerItem(item);

        // The text boxes are filled before measuring, because the width below is computed from
        // their current text and fonts.
        serverTextBox.Text = GetConnectionItem().c.ServerNameNoDot;
        // A missing database name shows as an empty box instead of null.
        databaseTextBox.Text = UIConnectionInfoUtil.GetDatabaseName(GetConnectionItem().c) ?? "";
        userNameTextBox.Text = GetConnectionItem().c.UserName;

        #region Colors

        colorPanel.BackColor = item.d;
        // A transparent strip would be invisible on the white card, so it gets a single border.
        if (item.d == Color.Transparent)
        {
            colorPanel.BorderStyle = BorderStyle.FixedSingle;
        }

        #endregion

        #region calculating the size of the control

        using (Graphics graphics = CreateGraphics())
        {
            Size size = TextRenderer.MeasureText(serverTextBox.Text, serverTextBox.Font);
            int serverWidth = size.Width;
            size = TextRenderer.MeasureText(databaseTextBox.Text, databaseTextBox.Font);
            int databaseWidth = size.Width;
            size = TextRenderer.MeasureText(userNameTextBox.Text, userNameTextBox.Font);
            int userNameWidth = size.Width;
            // Widest of the three texts plus 22 pixels of padding; for example, texts of 150, 120
            // and 90 give 172.
            int requiredWidth = Math.Max(serverWidth, Math.Max(databaseWidth, userNameWidth)) + (int)Math.Floor(11f * 2);
            // The card only shrinks, never grows; if the text needs the current box width or more,
            // the size is left alone.
            if (requiredWidth >= serverTextBox.Width)
            {
                return;
            }

            // Shrinks the card by the spare room: a 200-wide box and 172 required take 28 off the
            // card's width.
            Width -= serverTextBox.Width - requiredWidth;
        }

        #endregion
    }

    private void ScriptMenu_Click(object sender, EventArgs e)
    {
        CreateNewScript();
    }

    private void OpenMenu_Click(object sender, EventArgs e)
    {
        OpenConnection();
    }

    private void DropDownMenu_Click(object sender, EventArgs e)
    {
        o();
    }

    private void RemoveMenu_Click(object sender, EventArgs e)
    {
        RemoveConnection();
    }

    private void DropDownButton_Click(object sender, EventArgs e)
    {
        o();
    }

    private void ScriptButton_Click(object sender, EventArgs e)
    {
        CreateNewScript();
    }

    private void OpenButton_Click(object sender, EventArgs e)
    {
        OpenConnection();
    }

    private void RemoveButton_Click(object sender, EventArgs e)
    {
        RemoveConnection();
    }

    private void CreateNewScript()
    {
        // Without connection info there is nothing to open or script against, so the click does
        // nothing.
        if (GetConnectionItem().c != null)
        {
            Twosome.d.CreateNewBlankScript(ScriptType.Sql, GetConnectionItem().c, null);
        }
    }

    private void OpenConnection()
    {
        if (GetConnectionItem().c != null)
        {
            bng.z.j(GetConnectionItem().c);
        }
    }

    private void RemoveConnection()
    {
        // Removal happens only after the user answers Yes; No leaves the connection in place.
        if (MessageBox.Show("Do you really want to remove this connection?", "STPTools - Remove connection dialog", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
        {
            (Parent.Parent as ExplorerContainer).d(this.GetConnectionItem());
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing == true)
        {
            if (components != null)
			{
				components.Dispose();
			}
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new Container();
        this.contextMenu = new ContextMenuStrip(components);
        this.colorPanel = new Panel();
        this.actionsPanel = new Panel();
        this.removeButton = new Button();
        this.openButton = new Button();
        this.scriptButton = new Button();
        this.dropDownButton = new Button();
        this.toolTip = new ToolTip(components);
        this.contentPanel = new Panel();
        this.serverTextBox = new TextBox();
        this.userNameTextBox = new TextBox();
        this.databaseTextBox = new TextBox();
        this.actionsPanel.SuspendLayout();
        this.contentPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // cms_main
        // 
        this.contextMenu.Name = "cms_main";
        this.contextMenu.Size = new System.Drawing.Size(61, 4);
        // 
        // pnl_main
        // 
        this.colorPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(128)))));
        this.colorPanel.ContextMenuStrip = this.contextMenu;
        this.colorPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.colorPanel.Location = new System.Drawing.Point(0, 0);
        this.colorPanel.Name = "pnl_main";
        this.colorPanel.Size = new System.Drawing.Size(25, 78);
        this.colorPanel.TabIndex = 25;
        this.colorPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColorPanel_MouseDown);
        // 
        // pnl_actions
        // 
        this.actionsPanel.BackColor = System.Drawing.SystemColors.Control;
        this.actionsPanel.ContextMenuStrip = this.contextMenu;
        this.actionsPanel.Controls.Add(this.removeButton);
        this.actionsPanel.Controls.Add(this.openButton);
        this.actionsPanel.Controls.Add(this.scriptButton);
        this.actionsPanel.Controls.Add(this.dropDownButton);
        this.actionsPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.actionsPanel.Location = new System.Drawing.Point(256, 0);
        this.actionsPanel.Name = "pnl_actions";
        this.actionsPanel.Size = new System.Drawing.Size(78, 78);
        this.actionsPanel.TabIndex = 50;
        // 
        // btn_configuration
        // 
        this.removeButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
        this.removeButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
        this.removeButton.BackgroundImage = Resources.LoadBitmap3();
        this.removeButton.BackgroundImageLayout = ((ImageLayout)(((int)(ImageLayout.Center))));
        this.removeButton.FlatStyle = ((FlatStyle)(((int)(FlatStyle.Flat))));
        this.removeButton.Location = new System.Drawing.Point(51, 51);
        this.removeButton.Name = "btn_configuration";
        this.removeButton.Size = new System.Drawing.Size(22, 22);
        this.removeButton.TabIndex = 44;
        this.removeButton.UseVisualStyleBackColor = false;
        this.removeButton.Click += new System.EventHandler(this.RemoveButton_Click);
        // 
        // btn_remove
        // 
        this.openButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
        this.openButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
        this.openButton.BackgroundImage = Resources.LoadBitmap5();
        this.openButton.BackgroundImageLayout = ((ImageLayout)(((int)(ImageLayout.Center))));
        this.openButton.FlatStyle = ((FlatStyle)(((int)(FlatStyle.Flat))));
        this.openButton.Location = new System.Drawing.Point(51, 25);
        this.openButton.Name = "btn_remove";
        this.openButton.Size = new System.Drawing.Size(22, 22);
        this.openButton.TabIndex = 25;
        this.openButton.UseVisualStyleBackColor = false;
        this.openButton.Click += new System.EventHandler(this.OpenButton_Click);
        // 
        // btn_scripting
        // 
        this.scriptButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
        this.scriptButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
        this.scriptButton.BackgroundImage = Resources.LoadBitmap6();
        this.scriptButton.BackgroundImageLayout = ((ImageLayout)(((int)(ImageLayout.Center))));
        this.scriptButton.FlatStyle = ((FlatStyle)(((int)(FlatStyle.Flat))));
        this.scriptButton.Location = new System.Drawing.Point(25, 51);
        this.scriptButton.Name = "btn_scripting";
        this.scriptButton.Size = new System.Drawing.Size(22, 22);
        this.scriptButton.TabIndex = 7;
        this.scriptButton.UseVisualStyleBackColor = false;
        this.scriptButton.Click += new System.EventHandler(this.ScriptButton_Click);
        // 
        // btn_dropDown
        // 
        this.dropDownButton.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Right))));
        this.dropDownButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(153)))), ((int)(((byte)(153)))), ((int)(((byte)(153)))));
        this.dropDownButton.BackgroundImage = Resources.LoadBitmap7();
        this.dropDownButton.BackgroundImageLayout = ((ImageLayout)(((int)(ImageLayout.Center))));
        this.dropDownButton.FlatStyle = ((FlatStyle)(((int)(FlatStyle.Flat))));
        this.dropDownButton.Location = new System.Drawing.Point(25, 25);
        this.dropDownButton.Name = "btn_dropDown";
        this.dropDownButton.Size = new System.Drawing.Size(22, 22);
        this.dropDownButton.TabIndex = 8;
        this.dropDownButton.UseVisualStyleBackColor = false;
        this.dropDownButton.Click += new System.EventHandler(this.DropDownButton_Click);
        // 
        // pnl_content
        // 
        this.contentPanel.BackColor = System.Drawing.Color.White;
        this.contentPanel.ContextMenuStrip = this.contextMenu;
        this.contentPanel.Controls.Add(this.serverTextBox);
        this.contentPanel.Controls.Add(this.userNameTextBox);
        this.contentPanel.Controls.Add(this.databaseTextBox);
        this.contentPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.contentPanel.Location = new System.Drawing.Point(25, 0);
        this.contentPanel.Name = "pnl_content";
        this.contentPanel.Size = new System.Drawing.Size(231, 78);
        this.contentPanel.TabIndex = 27;
        // 
        // lbl_server
        // 
        this.serverTextBox.Anchor = ((AnchorStyles)(((((AnchorStyles.Left | AnchorStyles.Right))))));
        this.serverTextBox.BackColor = System.Drawing.Color.White;
        this.serverTextBox.BorderStyle = ((BorderStyle)(((int)(BorderStyle.None))));
        this.serverTextBox.ContextMenuStrip = this.contextMenu;
        this.serverTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", ((float)((float)Math.Floor(8F * 2))), ((FontStyle)(((int)(FontStyle.Regular)))), ((GraphicsUnit)(((int)(GraphicsUnit.Point)))), ((byte)(0)));
        this.serverTextBox.Location = new System.Drawing.Point(11, 8);
        this.serverTextBox.Name = "lbl_server";
        this.serverTextBox.ReadOnly = true;
        this.serverTextBox.Size = new System.Drawing.Size(200, 31);
        this.serverTextBox.TabIndex = 56;
        this.serverTextBox.Text = "lbl_server";
        // 
        // lbl_username
        // 
        this.userNameTextBox.Anchor = ((AnchorStyles)(((((AnchorStyles.Left | AnchorStyles.Right))))));
        this.userNameTextBox.BackColor = System.Drawing.Color.White;
        this.userNameTextBox.BorderStyle = ((BorderStyle)(((int)(BorderStyle.None))));
        this.userNameTextBox.ContextMenuStrip = this.contextMenu;
        this.userNameTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", ((float)((float)Math.Floor(8F * 2))), ((FontStyle)(((int)(FontStyle.Regular)))), ((GraphicsUnit)(((int)(GraphicsUnit.Point)))), ((byte)(0)));
        this.userNameTextBox.Location = new System.Drawing.Point(11, 41);
        this.userNameTextBox.Name = "lbl_username";
        this.userNameTextBox.ReadOnly = true;
        this.userNameTextBox.Size = new System.Drawing.Size(200, 31);
        this.userNameTextBox.TabIndex = 22;
        this.userNameTextBox.Text = "lbl_username";
        // 
        // lbl_database
        // 
        this.databaseTextBox.Anchor = ((AnchorStyles)(((((AnchorStyles.Left | AnchorStyles.Right))))));
        this.databaseTextBox.BackColor = System.Drawing.Color.White;
        this.databaseTextBox.BorderStyle = ((BorderStyle)(((int)(BorderStyle.None))));
        this.databaseTextBox.ContextMenuStrip = this.contextMenu;
        this.databaseTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", ((float)((float)Math.Floor(8F * 2))), ((FontStyle)(((int)(FontStyle.Bold)))), ((GraphicsUnit)(((int)(GraphicsUnit.Point)))), ((byte)(0)));
        this.databaseTextBox.Location = new System.Drawing.Point(11, 11);
        this.databaseTextBox.Name = "lbl_database";
        this.databaseTextBox.ReadOnly = true;
        this.databaseTextBox.Size = new System.Drawing.Size(200, 31);
        this.databaseTextBox.TabIndex = 92;
        this.databaseTextBox.Text = "lbl_database";
        // 
        // uc_main
        // 
        this.AutoScaleMode = ((AutoScaleMode)(((int)(AutoScaleMode.Font))));
        this.BackColor = System.Drawing.Color.White;
        this.BorderStyle = ((BorderStyle)(((int)(BorderStyle.FixedSingle))));
        this.ContextMenuStrip = this.contextMenu;
        this.Controls.Add(this.contentPanel);
        this.Controls.Add(this.colorPanel);
        this.Controls.Add(this.actionsPanel);
        this.Margin = new System.Windows.Forms.Padding(((int)(((byte)(16)))));
        this.Name = "uc_main";
        this.Size = new System.Drawing.Size(334, 78);
        this.actionsPanel.ResumeLayout(false);
        this.contentPanel.ResumeLayout(false);
        this.contentPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
