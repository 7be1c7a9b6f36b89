/*
 * Shows a borderless, topmost window that lists a fixed set of news items, stacked one under
 * another in a scrolling panel between a header and a footer. The static constructor builds the
 * item list once for all instances. Each instance then adds one panel per item and grows the
 * form's height to fit. A left-button press on the header, items area, footer or bottom strip
 * drags the window. Closing with the checkbox cleared saves the running assembly's version to the
 * general settings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.General;

public class WhatsNewForm : Form
{
    private static List<NewsItem> newsItems;
    private IContainer components;
    private Panel mainPanel;
    private Panel bottomStripPanel;
    private Button closeButton;
    private CheckBox showAgainCheckBox;
    private Label headerLabel;
    private Panel itemsPanel;
    private Panel footerPanel;

    static WhatsNewForm()
    {
        newsItems = new List<NewsItem>();
        NewsItem firstItem = new NewsItem { Title = "News item 1", Subtitle = "News item 1 subtitle", Body = "News item 1 text" };
        NewsItem secondItem = new NewsItem { Title = "News item 2", Subtitle = "News item 2 subtitle", Body = string.Concat("News item 2 text", Environment.NewLine, "News item 2 more text") };
        NewsItem thirdItem = new NewsItem { Title = "News item 3", Subtitle = "News item 3 subtitle", Body = "News item 3 text" };
        NewsItem fourthItem = new NewsItem { Title = "News item 4", Subtitle = "News item 4 subtitle", Body = "News item 4 text" };
        newsItems.Add(firstItem);
        newsItems.Add(secondItem);
        newsItems.Add(thirdItem);
        newsItems.Add(fourthItem);
    }

    public WhatsNewForm()
    {
        InitializeComponent();
        // Height starts from the fixed header, footer and strip heights, so that each AddItem call
        // can add exactly its own panel's height on top.
        Height = headerLabel.Height + footerPanel.Height + bottomStripPanel.Height;
        foreach (NewsItem item in newsItems)
        {
            AddItem(item.Title, item.Subtitle, item.Body);
        }
        Height += 6;
    }

    private void AddItem(string title, string subtitle, string body)
    {
        InfoLinkPanel itemPanel = new InfoLinkPanel(title, subtitle, body);
        // Each new panel goes just below the last one added, or at the top if none exists yet; for
        // example, a first panel 60 high puts the second at y 60.
        InfoLinkPanel lastPanel = itemsPanel.Controls.OfType<InfoLinkPanel>().LastOrDefault();
        if (lastPanel == null)
        {
            itemPanel.Location = new Point(0, 0);
        }
        else
        {
            itemPanel.Location = new Point(0, lastPanel.Bottom);
        }
        itemsPanel.Controls.Add(itemPanel);
        Height += itemPanel.Height;
    }

    private void HandleMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            // Releasing capture before sending the message to the form's own handle is the usual
            // pattern for dragging a form that has no title bar.
            NativeMethods.ReleaseCapture();
            NativeMethods.SendMessage(Handle, 161, 2, 0);
        }
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        // The version is saved only when "Show this again" is cleared; otherwise the settings stay
        // unchanged.
        if (!showAgainCheckBox.Checked)
        {
            GeneralSettings.GetInstance().WhatsNewLastShownVersion = GetType().Assembly.GetName().Version.ToString();
            GeneralSettings.GetInstance().Save();
        }
        Close();
    }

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
        mainPanel = new Panel();
        itemsPanel = new Panel();
        footerPanel = new Panel();
        closeButton = new Button();
        showAgainCheckBox = new CheckBox();
        headerLabel = new Label();
        bottomStripPanel = new Panel();
        mainPanel.SuspendLayout();
        footerPanel.SuspendLayout();
        SuspendLayout();
        // 
        // mainPanel
        // 
        mainPanel.BorderStyle = BorderStyle.FixedSingle;
        mainPanel.Controls.Add(itemsPanel);
        mainPanel.Controls.Add(footerPanel);
        mainPanel.Controls.Add(headerLabel);
        mainPanel.Controls.Add(bottomStripPanel);
        mainPanel.Dock = DockStyle.Fill;
        mainPanel.Location = new Point(0, 0);
        mainPanel.Name = "mainPanel";
        mainPanel.Size = new Size(400, 300);
        mainPanel.TabIndex = 0;
        // 
        // itemsPanel
        // 
        itemsPanel.AutoScroll = true;
        itemsPanel.Dock = DockStyle.Fill;
        itemsPanel.Location = new Point(0, 40);
        itemsPanel.Name = "itemsPanel";
        itemsPanel.Size = new Size(398, 204);
        itemsPanel.TabIndex = 3;
        itemsPanel.MouseDown += new MouseEventHandler(HandleMouseDown);
        // 
        // footerPanel
        // 
        footerPanel.Controls.Add(closeButton);
        footerPanel.Controls.Add(showAgainCheckBox);
        footerPanel.Dock = DockStyle.Bottom;
        footerPanel.Location = new Point(0, 244);
        footerPanel.Name = "footerPanel";
        footerPanel.Size = new Size(398, 49);
        footerPanel.TabIndex = 161;
        footerPanel.MouseDown += new MouseEventHandler(HandleMouseDown);
        // 
        // closeButton
        // 
        closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        closeButton.DialogResult = DialogResult.Cancel;
        closeButton.Location = new Point(311, 13);
        closeButton.Name = "closeButton";
        closeButton.Size = new Size(75, 23);
        closeButton.TabIndex = 0;
        closeButton.Text = "Close";
        closeButton.UseVisualStyleBackColor = true;
        closeButton.Click += new EventHandler(CloseButton_Click);
        // 
        // showAgainCheckBox
        // 
        showAgainCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        showAgainCheckBox.Location = new Point(14, 13);
        showAgainCheckBox.Name = "showAgainCheckBox";
        showAgainCheckBox.Size = new Size(200, 23);
        showAgainCheckBox.TabIndex = 5;
        showAgainCheckBox.Text = "Show this again";
        showAgainCheckBox.UseVisualStyleBackColor = true;
        // 
        // headerLabel
        // 
        headerLabel.BackColor = Color.FromArgb(0, 122, 204);
        headerLabel.Dock = DockStyle.Top;
        headerLabel.Font = new Font("Segoe UI", 12F, FontStyle.Regular, GraphicsUnit.Point, 0);
        headerLabel.ForeColor = Color.White;
        headerLabel.Location = new Point(0, 0);
        headerLabel.Margin = new Padding(0);
        headerLabel.Name = "headerLabel";
        headerLabel.Size = new Size(398, 40);
        headerLabel.TabIndex = 1;
        headerLabel.Text = "What's new";
        headerLabel.TextAlign = ContentAlignment.MiddleCenter;
        headerLabel.MouseDown += new MouseEventHandler(HandleMouseDown);
        // 
        // bottomStripPanel
        // 
        bottomStripPanel.BackColor = Color.FromArgb(0, 122, 204);
        bottomStripPanel.Dock = DockStyle.Bottom;
        bottomStripPanel.Location = new Point(0, 293);
        bottomStripPanel.Margin = new Padding(2);
        bottomStripPanel.Name = "bottomStripPanel";
        bottomStripPanel.Size = new Size(398, 5);
        bottomStripPanel.TabIndex = 0;
        bottomStripPanel.MouseDown += new MouseEventHandler(HandleMouseDown);
        // 
        // WhatsNewForm
        // 
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        CancelButton = closeButton;
        ClientSize = new Size(400, 300);
        Controls.Add(mainPanel);
        DoubleBuffered = true;
        FormBorderStyle = FormBorderStyle.None;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "WhatsNewForm";
        ShowIcon = false;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.Manual;
        Text = "WhatsNewForm";
        TopMost = true;
        mainPanel.ResumeLayout(false);
        footerPanel.ResumeLayout(false);
        ResumeLayout(false);
    }

    private class NewsItem
    {
        public string Title = "";
        public string Subtitle = "";
        public string Body = "";
    }
}
