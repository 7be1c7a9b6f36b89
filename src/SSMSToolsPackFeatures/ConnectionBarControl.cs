/*
 * Shows one saved connection as a list item: a colored strip on the left, read-only server,
 * database and user boxes in the middle, and four image buttons on the right. LoadServerNode
 * stores the node, fills the boxes, colors the strip and narrows the control to its longest text.
 * Button clicks and context-menu clicks both route to NewQuery, OpenObjectExplorer,
 * ChangeConnection or DeleteServer, which act on the stored node. Dragging and deleting reach the
 * pane through Parent.Parent, so the control expects to sit two levels below it.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Properties;                       
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using ServerNode = FavoriteConnection;
using ExplorerPane = FavoritesView;



public partial class ConnectionBarControl : UserControl {
    // Fields
    private int stripWidth;
    /// <summary>
    /// Set by LoadServerNode; every action reads its ConnectionInfo through GetServerNode.
    /// </summary>
    private ServerNode serverNode; 
    private IContainer components;
    private Panel stripPanel; 
    private Panel buttonPanel;
    private Button newQueryButton;
    private Button changeConnectionButton;
    private ToolTip toolTip;
    private ContextMenuStrip contextMenu;
    private Panel infoPanel;
    private TextBox serverTextBox;
    private TextBox userTextBox;
    private TextBox databaseTextBox;
    private Button objectExplorerButton;
    private Button deleteButton;
    /// <summary>
    /// Width the strip is put back to once a drag ends.
    /// </summary>
    private int GetStripWidth() {
        return this.stripWidth;
    }

    private void SetStripWidth(int width) {
        this.stripWidth = width;
    }

    private void SetServerNode(ServerNode node) {
        this.serverNode = node; // connection
    }
    internal ServerNode GetServerNode() {
        return this.serverNode;
    }
    /// <summary>
    /// Left button only; the strip is widened by 5 px while DoDragDrop blocks, and the finally
    /// block restores the stored width even if the drag throws.
    /// </summary>
    private void StripPanel_MouseDown(object sender, MouseEventArgs e) {
        if (e.Button == MouseButtons.Left) {
            try {
                // make ready for colored strip
                this.stripPanel.Width += 5;
                (base.Parent.Parent as ExplorerPane).BeginItemDrag();                    
                this.DoDragDrop(this, DragDropEffects.Move);
            } finally {
                this.stripPanel.Width = this.GetStripWidth();
            }
        }
    }

    private void LoadServerNode(ServerNode node) {
        this.SetServerNode(node);
        this.serverTextBox.Text = this.GetServerNode().ConnectionInfo.ServerNameNoDot;
        this.databaseTextBox.Text = Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetDatabaseName(this.GetServerNode().ConnectionInfo) ?? "";
        this.userTextBox.Text = this.GetServerNode().ConnectionInfo.UserName;
        this.stripPanel.BackColor = node.CustomColor;
        // A transparent strip gets a border so it stays visible.
        if (node.CustomColor == Color.Transparent) {
            this.stripPanel.BorderStyle = BorderStyle.FixedSingle;
        }

        using (Graphics g = this.CreateGraphics()) {
            Size size = TextRenderer.MeasureText(this.serverTextBox.Text, this.serverTextBox.Font);
            int serverWidth = size.Width;
            size = TextRenderer.MeasureText(this.databaseTextBox.Text, this.databaseTextBox.Font);
            int databaseWidth = size.Width;
            size = TextRenderer.MeasureText(this.userTextBox.Text, this.userTextBox.Font);
            int userWidth = size.Width;
            // The widest of the three texts plus 22 px is the width needed. For example, texts of
            // 120, 90 and 60 px need 142, so a 385 px server box makes the control 243 px
            // narrower. Wider text never makes the control grow.
            int neededWidth = Math.Max(serverWidth, Math.Max(databaseWidth, userWidth)) + 0x16;
            if (neededWidth < this.serverTextBox.Width) {
                Width -= this.serverTextBox.Width - neededWidth;
            }
        }
    }

    #region Event handlers
    private void MenuNewQuery_Click(object sender, EventArgs e) {
        this.NewQuery();
    }
    private void MenuObjectExplorer_Click(object sender, EventArgs e) {
        this.OpenObjectExplorer();
    }
    private void MenuChangeConnection_Click(object sender, EventArgs e) {
        this.ChangeConnection();
    }
    private void MenuDelete_Click(object sender, EventArgs e) {
        this.DeleteServer();
    }
    private void ChangeConnectionButton_Click(object sender, EventArgs e) {
        this.ChangeConnection();
    }
    private void NewQueryButton_Click(object sender, EventArgs e) {
        this.NewQuery();
    }
    private void ObjectExplorerButton_Click(object sender, EventArgs e) {
        this.OpenObjectExplorer();
    }
    private void DeleteButton_Click(object sender, EventArgs e) {
        this.DeleteServer();
    }
    #endregion
    private void NewQuery() {
        // Does nothing when the node has no connection info.
        if (this.GetServerNode().ConnectionInfo != null) {
            ServiceLocator.ScriptFactory.CreateNewBlankScript(ScriptType.Sql, this.GetServerNode().ConnectionInfo, null);
        }
    }

    /// <summary>
    /// opens object explorer tab for this server
    /// </summary>
    private void OpenObjectExplorer() {
        if (this.GetServerNode().ConnectionInfo != null) {
            ObjectExplorerHelper.OpenObjectExplorerTab(this.GetServerNode().ConnectionInfo);
        }
    }        

    /// <summary>
    /// deletes connection item
    /// </summary>
    private void DeleteServer() {
        // Only a Yes answer removes the node from the pane; any other answer leaves it.
        if (MessageBox.Show(StringTable.GetString(88139), StringTable.GetString(88077), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
            (base.Parent.Parent as ExplorerPane).RemoveServer(this.GetServerNode());
        }
    }

    protected override void Dispose(bool disposing) {
        // The container owns the context menu and tooltip created in InitializeComponent.
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout stays suspended while the children are built. The button panel and strip are added
    /// after the info panel, so they dock to their edges first and the Fill panel takes the
    /// remaining width. Every panel and text box shares one context menu, so a right-click anywhere
    /// opens it.
    /// </summary>
    private void InitializeComponent() {
        this.components = new System.ComponentModel.Container();
        this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
        this.stripPanel = new System.Windows.Forms.Panel();
        this.buttonPanel = new System.Windows.Forms.Panel();
        this.deleteButton = new System.Windows.Forms.Button();
        this.objectExplorerButton = new System.Windows.Forms.Button();
        this.newQueryButton = new System.Windows.Forms.Button();
        this.changeConnectionButton = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.infoPanel = new System.Windows.Forms.Panel();
        this.serverTextBox = new System.Windows.Forms.TextBox();
        this.userTextBox = new System.Windows.Forms.TextBox();
        this.databaseTextBox = new System.Windows.Forms.TextBox();

        this.buttonPanel.SuspendLayout();
        this.infoPanel.SuspendLayout();
        this.SuspendLayout();

        // contextMenuStrip1
        this.contextMenu.Name = "contextMenuStrip1";
        this.contextMenu.Size = new System.Drawing.Size(260, 4);

        // panel3
        this.stripPanel.BackColor = System.Drawing.Color.FromArgb(0x00, 0x7f, 0x80);
        this.stripPanel.ContextMenuStrip = this.contextMenu;
        this.stripPanel.Dock = System.Windows.Forms.DockStyle.Left;
        this.stripPanel.Location = new System.Drawing.Point(0, 0);
        this.stripPanel.Name = "panel3";
        this.stripPanel.Size = new System.Drawing.Size(45, 78);
        this.stripPanel.TabIndex = 5;
        this.stripPanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StripPanel_MouseDown);

        // panel5
        this.buttonPanel.BackColor = System.Drawing.SystemColors.Control;
        this.buttonPanel.ContextMenuStrip = this.contextMenu;
        this.buttonPanel.Controls.Add(this.deleteButton);
        this.buttonPanel.Controls.Add(this.objectExplorerButton);
        this.buttonPanel.Controls.Add(this.newQueryButton);
        this.buttonPanel.Controls.Add(this.changeConnectionButton);
        this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Right;
        this.buttonPanel.Location = new System.Drawing.Point(256, 0);
        this.buttonPanel.Name = "panel5";
        this.buttonPanel.Size = new System.Drawing.Size(78, 78);
        this.buttonPanel.TabIndex = 50;
        
        // button5
        this.deleteButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.deleteButton.BackColor = System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
        this.deleteButton.BackgroundImage = Resources.GetBitmap03();
        this.deleteButton.BackgroundImageLayout = ImageLayout.Center;
        this.deleteButton.FlatStyle = FlatStyle.Flat;
        this.deleteButton.Location = new Point(0x33, 0x33);
        this.deleteButton.Name = "button5";
        this.deleteButton.Size = new Size(0x16, 0x16);
        this.deleteButton.TabIndex = 6;
        this.deleteButton.UseVisualStyleBackColor = false;
        this.deleteButton.Click += new EventHandler(this.DeleteButton_Click);

        // button2
        this.objectExplorerButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.objectExplorerButton.BackColor = System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
        this.objectExplorerButton.BackgroundImage =  Resources.GetBitmap05();
        this.objectExplorerButton.BackgroundImageLayout = ImageLayout.Center;
        this.objectExplorerButton.FlatStyle = FlatStyle.Flat;
        this.objectExplorerButton.Location = new Point(0x33, 5);
        this.objectExplorerButton.Name = "button2";
        this.objectExplorerButton.Size = new Size(0x16, 0x16);
        this.objectExplorerButton.TabIndex = 5;
        this.objectExplorerButton.UseVisualStyleBackColor = false;
        this.objectExplorerButton.Click += new EventHandler(this.ObjectExplorerButton_Click);

        // button1
        this.newQueryButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.newQueryButton.BackColor = System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
        this.newQueryButton.BackgroundImage =  Resources.GetBitmap06();
        this.newQueryButton.BackgroundImageLayout = ImageLayout.Center;
        this.newQueryButton.FlatStyle = FlatStyle.Flat;
        this.newQueryButton.Location = new Point(5, 0x33);
        this.newQueryButton.Name = "button1";
        this.newQueryButton.Size = new Size(0x16, 0x16);
        this.newQueryButton.TabIndex = 4;
        this.newQueryButton.UseVisualStyleBackColor = false;
        this.newQueryButton.Click += new EventHandler(this.NewQueryButton_Click);

        // button4
        this.changeConnectionButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.changeConnectionButton.BackColor = System.Drawing.Color.FromArgb(0x99, 0x99, 0x99);
        this.changeConnectionButton.BackgroundImage = Resources.GetBitmap07();
        this.changeConnectionButton.BackgroundImageLayout = ImageLayout.Center;
        this.changeConnectionButton.FlatStyle = FlatStyle.Flat;
        this.changeConnectionButton.Location = new Point(5, 5);
        this.changeConnectionButton.Name = "button4";
        this.changeConnectionButton.Size = new Size(0x16, 0x16);
        this.changeConnectionButton.TabIndex = 3;
        this.changeConnectionButton.UseVisualStyleBackColor = false;
        this.changeConnectionButton.Click += new EventHandler(this.ChangeConnectionButton_Click);

        // panel1
        this.infoPanel.BackColor = Color.White;
        this.infoPanel.ContextMenuStrip = this.contextMenu;
        this.infoPanel.Controls.Add(this.serverTextBox);
        this.infoPanel.Controls.Add(this.userTextBox);
        this.infoPanel.Controls.Add(this.databaseTextBox);
        this.infoPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.infoPanel.Location = new System.Drawing.Point(0x2d, 0);
        this.infoPanel.Name = "panel1";
        this.infoPanel.Size = new Size(0x1af, 0x4e);
        this.infoPanel.TabIndex = 0x1b;
        // textBoxInstance
        this.serverTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.serverTextBox.BackColor = Color.White;
        this.serverTextBox.BorderStyle = BorderStyle.None;
        this.serverTextBox.ContextMenuStrip = this.contextMenu;
        this.serverTextBox.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.serverTextBox.Location = new Point(0x23, 3);
        this.serverTextBox.Name = "textBoxInstance";
        this.serverTextBox.ReadOnly = true;
        this.serverTextBox.Size = new Size(0x181, 15);
        this.serverTextBox.TabIndex = 0x38;
        this.serverTextBox.Text = "textBoxInstance";
        // textBoxDB
        this.userTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.userTextBox.BackColor = Color.White;
        this.userTextBox.BorderStyle = BorderStyle.None;
        this.userTextBox.ContextMenuStrip = this.contextMenu;
        this.userTextBox.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.userTextBox.Location = new Point(0x16, 0x29);
        this.userTextBox.Name = "textBoxDB";
        this.userTextBox.ReadOnly = true;
        this.userTextBox.Size = new Size(0x227, 15);
        this.userTextBox.TabIndex = 0x16;
        this.userTextBox.Text = "textBoxDB";
        // textBoxServer
        this.databaseTextBox.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;
        this.databaseTextBox.BackColor = Color.White;
        this.databaseTextBox.BorderStyle = BorderStyle.None;
        this.databaseTextBox.ContextMenuStrip = this.contextMenu;
        this.databaseTextBox.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 0);
        this.databaseTextBox.Location = new Point(0x16, 0x16);
        this.databaseTextBox.Name = "textBoxServer";
        this.databaseTextBox.ReadOnly = true;
        this.databaseTextBox.Size = new Size(0x227, 15);
        this.databaseTextBox.TabIndex = 0x5c;
        this.databaseTextBox.Text = "textBoxServer";

        // UC_ConnectionListItem
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.White;
        this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.ContextMenuStrip = this.contextMenu;
        this.Controls.Add(this.infoPanel);
        this.Controls.Add(this.stripPanel);
        this.Controls.Add(this.buttonPanel);
        this.Margin = new System.Windows.Forms.Padding(5);
        this.Name = "UC_ConnectionListItem";
        this.Size = new System.Drawing.Size(0x22a, 78);

        this.buttonPanel.ResumeLayout(false);
        this.infoPanel.ResumeLayout(false);
        this.infoPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
