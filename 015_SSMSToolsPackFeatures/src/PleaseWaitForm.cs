/// <summary>
/// A wait window that runs an export callback as soon as it is first displayed and then closes
/// itself. The constructor stores the callback, the operation message and the open-folders flag,
/// builds the controls, and copies the message into a label. When the Shown event fires, the
/// handler pumps pending window messages so the window can paint. It then calls the callback
/// synchronously on the UI thread, pumps messages again, and closes the form. Layout numbers,
/// fonts, names and texts are all fetched from ResourceTables and StringTable lookups rather than
/// written as literals.
/// </summary>
internal class PleaseWaitForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Callback invoked exactly once, from PleaseWaitForm_Shown, with operationName and
	/// openFoldersAfterCompletion as its arguments.
	/// </summary>
	private ExcelExportPage.ExportHandler exportHandler;
	private string operationName;
	private bool openFoldersAfterCompletion;
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel panelMain;
	private System.Windows.Forms.Panel panelBottom;
	private System.Windows.Forms.Label labelTitle;
	private System.Windows.Forms.Label labelHeader;
	private System.Windows.Forms.Label labelOperationName;

	public PleaseWaitForm(ExcelExportPage.ExportHandler handler, string message, bool openFoldersAfterCompletion)
	{
		// IntializeComponent must run before the label text is set, because labelOperationName is
		// only created inside it; assigning Text earlier would throw a NullReferenceException.
		operationName = message;
		exportHandler = handler;
		IntializeComponent();
		labelOperationName.Text = message;
		this.openFoldersAfterCompletion = openFoldersAfterCompletion;
	}

	/// <summary>
	/// Shown fires on the first display of the form, so the export starts only after the window
	/// exists on screen.
	/// </summary>
	private void PleaseWaitForm_Shown(object sender, System.EventArgs e)
	{
		// Handles queued paint messages first; the callback below blocks the UI thread, so without
		// this the window could stay blank for the whole export.
		System.Windows.Forms.Application.DoEvents();
		// Runs synchronously with no try block, so an exception thrown by the callback leaves this
		// handler before Close is reached.
		exportHandler.Invoke(operationName, openFoldersAfterCompletion);
		// Handles the messages that queued up during the blocking export before the form is
		// closed.
		System.Windows.Forms.Application.DoEvents();
		this.Close();
	}

	protected override void Dispose(bool disposing)
	{
		// Owned components are released only on an explicit Dispose, not during finalization, and
		// only when the container was created.
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void IntializeComponent()
	{
		this.panelMain = new System.Windows.Forms.Panel();
		this.labelTitle = new System.Windows.Forms.Label();
		this.labelOperationName = new System.Windows.Forms.Label();
		this.labelHeader = new System.Windows.Forms.Label();
		this.panelBottom = new System.Windows.Forms.Panel();
		// Layout is suspended on both the panel and the form so that the many property changes
		// below do not trigger a layout pass each.
		this.panelMain.SuspendLayout();
		this.SuspendLayout();

		this.panelMain.BorderStyle = (System.Windows.Forms.BorderStyle)ResourceTables.GetInt(1);
		// The order in which controls are added sets their z-order, and WinForms uses that order
		// when resolving docking among sibling controls.
		this.panelMain.Controls.Add(this.labelTitle);
		this.panelMain.Controls.Add(this.labelOperationName);
		this.panelMain.Controls.Add(this.labelHeader);
		this.panelMain.Controls.Add(this.panelBottom);
		this.panelMain.Dock = (System.Windows.Forms.DockStyle)ResourceTables.GetInt(25);
		this.panelMain.Location = new System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(0));
		this.panelMain.Name = StringTable.fh(68855);
		this.panelMain.Size = new System.Drawing.Size(ResourceTables.GetInt(288), ResourceTables.GetInt(91));
		this.panelMain.TabIndex = ResourceTables.GetInt(41);

		this.labelTitle.Dock = (System.Windows.Forms.DockStyle)ResourceTables.GetInt(25);
		this.labelTitle.Font = new System.Drawing.Font(StringTable.fh(68733), ResourceTables.GetFloat(22), (System.Drawing.FontStyle)ResourceTables.GetInt(1), (System.Drawing.GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
		this.labelTitle.Location = new System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(230));
		this.labelTitle.Name = StringTable.fh(68724);
		this.labelTitle.Size = new System.Drawing.Size(ResourceTables.GetInt(556), ResourceTables.GetInt(153));
		this.labelTitle.TabIndex = ResourceTables.GetInt(142);
		this.labelTitle.Text = StringTable.fh(68860);
		this.labelTitle.TextAlign = (System.Drawing.ContentAlignment)ResourceTables.GetInt(43);

		// The boolean properties here and below are derived by testing a table value against zero.
		this.labelOperationName.AutoEllipsis = ResourceTables.GetInt(1) != 0;
		this.labelOperationName.BackColor = System.Drawing.SystemColors.Control;
		this.labelOperationName.Dock = (System.Windows.Forms.DockStyle)ResourceTables.GetInt(4);
		this.labelOperationName.Font = new System.Drawing.Font(StringTable.fh(68733), ResourceTables.GetFloat(9), (System.Drawing.FontStyle)ResourceTables.GetInt(0), (System.Drawing.GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
		this.labelOperationName.ForeColor = System.Drawing.SystemColors.ControlText;
		this.labelOperationName.Location = new System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(374));
		this.labelOperationName.Name = StringTable.fh(68608);
		this.labelOperationName.Size = new System.Drawing.Size(ResourceTables.GetInt(556), ResourceTables.GetInt(186));
		this.labelOperationName.TabIndex = ResourceTables.GetInt(147);
		this.labelOperationName.TextAlign = (System.Drawing.ContentAlignment)ResourceTables.GetInt(43);

		// The header label and the bottom panel read the same three table entries for their
		// background colour.
		this.labelHeader.BackColor = System.Drawing.Color.FromArgb(ResourceTables.GetInt(0), ResourceTables.GetInt(127), ResourceTables.GetInt(128));
		this.labelHeader.Dock = (System.Windows.Forms.DockStyle)ResourceTables.GetInt(1);
		this.labelHeader.Font = new System.Drawing.Font(StringTable.fh(68733), ResourceTables.GetFloat(13), (System.Drawing.FontStyle)ResourceTables.GetInt(0), (System.Drawing.GraphicsUnit)ResourceTables.GetInt(8), (byte)ResourceTables.GetInt(60));
		this.labelHeader.ForeColor = System.Drawing.Color.White;
		this.labelHeader.Location = new System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(0));
		this.labelHeader.Name = StringTable.fh(68738);
		this.labelHeader.Size = new System.Drawing.Size(ResourceTables.GetInt(556), ResourceTables.GetInt(230));
		this.labelHeader.TabIndex = ResourceTables.GetInt(144);
		this.labelHeader.Text = StringTable.fh(68685);
		this.labelHeader.TextAlign = (System.Drawing.ContentAlignment)ResourceTables.GetInt(43);

		this.panelBottom.BackColor = System.Drawing.Color.FromArgb(ResourceTables.GetInt(0), ResourceTables.GetInt(127), ResourceTables.GetInt(128));
		this.panelBottom.Dock = (System.Windows.Forms.DockStyle)ResourceTables.GetInt(4);
		this.panelBottom.Location = new System.Drawing.Point(ResourceTables.GetInt(0), ResourceTables.GetInt(97));
		this.panelBottom.Margin = new System.Windows.Forms.Padding(ResourceTables.GetInt(4));
		this.panelBottom.Name = StringTable.fh(68741);
		this.panelBottom.Size = new System.Drawing.Size(ResourceTables.GetInt(556), ResourceTables.GetInt(25));
		this.panelBottom.TabIndex = ResourceTables.GetInt(41);

		this.AutoScaleDimensions = new System.Drawing.SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
		this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)ResourceTables.GetInt(1);
		this.ClientSize = new System.Drawing.Size(ResourceTables.GetInt(288), ResourceTables.GetInt(91));
		this.Controls.Add(this.panelMain);
		this.FormBorderStyle = (System.Windows.Forms.FormBorderStyle)ResourceTables.GetInt(0);
		this.Name = StringTable.fh(68712);
		this.ShowIcon = ResourceTables.GetInt(0) != 0;
		this.ShowInTaskbar = ResourceTables.GetInt(0) != 0;
		this.StartPosition = (System.Windows.Forms.FormStartPosition)ResourceTables.GetInt(1);
		this.Text = StringTable.fh(68845);
		// The handler is subscribed at the end of setup, so it can only run once every control has
		// been configured.
		this.Shown += new System.EventHandler(this.PleaseWaitForm_Shown);
		// Layout resumes in reverse order of suspension; the argument decides whether a pending
		// layout is performed immediately.
		this.panelMain.ResumeLayout(ResourceTables.GetInt(0) != 0);
		this.ResumeLayout(ResourceTables.GetInt(0) != 0);
	}
}
