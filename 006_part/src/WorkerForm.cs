using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Provides the UI (and worker pattern plumbing) for a modeless dialog we show while performing long-running operations.
/// </summary>
public class WorkerForm : Form
{
	#region Constructors

	public WorkerForm() {
		this.Build();
	}
	public WorkerForm( WorkerForm.TaskValidator oCallback, string sTitle ) :
		this(oCallback, sTitle, false)
	{
	}
	public WorkerForm(WorkerForm.TaskValidator oCallback, string sTitle, bool bCloseIfOkay )
		: this(oCallback, null, sTitle, bCloseIfOkay)
	{
	}
	/// <summary>
	/// Builds the dialog UI plus a background worker instance we'll use to handle the slow work for us. Passes in
	/// the code to execute (oCallback) and the post action callback as well.
	/// </summary>
	/// <param name="oCallback">The method we'll call once (on a background worker thread) to perform work.</param>
	/// <param name="oPostAction">The method we'll call on the main thread once the work finished without problems.</param>
	/// <param name="sTitle">The dialog Form's title bar string.</param>
	/// <param name="bCloseIfOkay">Close the dialog once the work finished without problems.</param>
	public WorkerForm(WorkerForm.TaskValidator oCallback, WorkerForm.TaskValidator oPostAction, string sTitle, bool bCloseIfOkay)
	{
		// These lookups replace the literal defaults in the field initialisers; the parameterless
		// constructor keeps those literal defaults.
		this.msClosingMessage     = StringLookup.fd(33911);
		this.msFinishFirstMessage = StringLookup.fd(34747);
		this.mbCloseIfOkay        = bCloseIfOkay;

		//
		// Build the UI design bits before we create the work-related bits.
		//
		Build();

		// The manual start position must be set before Show, or the Location assigned below is
		// ignored.
		this.StartPosition = FormStartPosition.Manual;
		this.Text          = sTitle;

		//
		// This will put us at the bottom left corner
		// of the user's current desktop.
		Rectangle scrBounds = Screen.GetWorkingArea(this);
		// Bottom-left corner of the working area of the screen the form is on. For example, a
		// working area from y=0 to y=1040 and a form height of 169 put the top edge at 1040 - 169
		// = 871.
		this.Location = new Point( scrBounds.Left, scrBounds.Bottom - this.Size.Height );

		this.labelProgressMsgs.Text = "";
		this.labelSummary.Text      = "Starting";

		this.fCompletionCallback = oCallback;
		this.oPostWorkAction = oPostAction;
		// The worker is created only by this constructor. Forms made with the parameterless
		// constructor have no worker, so Start, the buttons and closing would dereference null.
		this.BWWorker = new CancellableSqlWorker();
		this.BWWorker.WorkerReportsProgress      = true;
		this.BWWorker.WorkerSupportsCancellation = true;
		this.BWWorker.ProgressChanged            += this.BWFormProgressReport;
		this.BWWorker.RunWorkerCompleted         += this.BWFormWorkComplete;
		this.BWWorker.DoWork                     += this.BWFormDoWork;
	}
	#endregion Constructors

	#region Browser Properties

	/// <summary>
	/// The window appears without taking focus away from the main shell window while it is shown.
	/// </summary>
	protected override bool ShowWithoutActivation {
		get {
			return true;
		}
	}

	#endregion Browser Properties

	#region Properties

	/// <summary>
	/// Sets the summary text string. Just a little thread invoker goop to keep from crashing.
	/// </summary>
	public string StatusText {
		set {
			// Invoke blocks the calling thread until the UI thread has applied the text. Calling
			// this from a worker while the UI thread is waiting on that worker would therefore
			// hang both.
			if( this.labelSummary.InvokeRequired ) {
				this.Invoke( new TextUpdater( this.SetStatus ), value );
			}
			else {
				this.SetStatus( value );
			}
		}
		get {
			return this.labelSummary.Text;
		}
	} // (property)


	/// <summary>
	/// Sets the "Media" text string. Just call back into the main thread if invoked from anyone else.
	/// </summary>
	public string DetailText
	{
		set
		{
			if (this.labelProgressMsgs.InvokeRequired)
			{
				this.Invoke(new TextUpdater(this.SetMedia), value);
			}
			else
			{
				this.SetMedia(value);
			}
		}
		get
		{
			return this.labelProgressMsgs.Text;
		}
	} // (property)
	#endregion Properties

	#region Public Methods

	/// <summary>
	/// We're a progress bar - set the forward progress forever stuff
	/// </summary>
	public void ShowMarquee( )
	{
		this.progressMain.Style = ProgressBarStyle.Marquee;
		this.progressMain.MarqueeAnimationSpeed = 20;
	}


	/// <summary>
	/// Callback for updates from the background thread, again, protected against invalid crossthread invokes for UI updates.
	/// </summary>
	/// <param name="a_sMessage"></param>
	private void SetStatus(string a_sMessage)
	{
		this.labelSummary.Text = a_sMessage;
	}

	/// <summary>
	/// Callback for updates from the background thread, again, protected against invalid crossthread invokes for UI updates.
	/// </summary>
	/// <param name="a_sMessage"></param>
	private void SetMedia(string a_sMessage)
	{
		this.labelProgressMsgs.Text = a_sMessage;
	}


	/// <summary>
	/// Lets the caller hand an argument to the worker (including worker funcs, etc.)
	/// </summary>
	/// <param name="state"></param>
	public void SetTaskArgument( object state )
	{
		this.BWWorker.Tag = state;
	}


	/// <summary>
	/// Shows the window non-activated (unless told not to show it) and kicks off the background worker.
	/// </summary>
	public void Start( )
	{
		this.StartWork(false);
	}

	public void StartWork(bool bNoShow)
	{
		if (!bNoShow)
		{
			// Shown owned by the main shell window so it stays above it. DoEvents lets the form
			// paint before the worker starts sending progress.
			this.Show(ServiceLocator.MainShellWindow);
			Application.DoEvents();
		}
		// Throws if the worker is already running, so Start and StartWork should be called only
		// once per run.
		this.BWWorker.RunWorkerAsync();
	}

	#endregion Public Methods

	#region Worker Thread Methods

	/// <summary>
	/// The worker-function (a wrapper around an externally provided callback) actually does the dirty work on a wholly separate thread of
	/// execution. While this occurs, we give feedback to the user via our labels, progress bar, and the thread-safe callback (downstream).
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void BWFormDoWork(object sender, DoWorkEventArgs e)
	{
		// A false return from the callback is surfaced as Cancelled, not as an error, so both a
		// user cancel and a declined task reach the same branch in BWFormWorkComplete.
		if(!this.fCompletionCallback(sender as CancellableSqlWorker)) {
			e.Cancel = true;
			return;
		} // (if)
	} // ()


	/// <summary>
	/// Called on the main thread AFTER the worker function has finished. Very nice, since we can just play with the various progress/message bits
	/// here and not have to do any of the major crossthread invocation stuff.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void BWFormWorkComplete(object sender, RunWorkerCompletedEventArgs e)
	{
		// Cancelled is checked before Error, and both paths return early. The post action and
		// close-if-okay therefore only run after the callback returned true without throwing.
		if(e.Cancelled == true) {
			this.labelDetails.Text = " was cancelled.";
			this.SetWorkingState(false);
			return;
		} // (if)
		else if(e.Error != null) {
			// Line breaks are flattened to spaces so a multi-line exception message still reads as
			// a single line in the label.
			this.labelDetails.Text = "There was a problem during processing: " + e.Error.Message.ToString().Replace(Environment.NewLine, " ");
			TraceLog.WriteException("Uncaught Exception", sender.ToString() + " | " + e.ToString(), e.Error);
			this.SetWorkingState(false);
			return;
		} // (else-if)

		if( this.oPostWorkAction != null ) {
			// Runs on the UI thread before the dialog may close, so the post action can still
			// touch this form's controls.
			this.oPostWorkAction( sender as CancellableSqlWorker );
		}

		this.labelDetails.Text = "Finished.";

		if( this.mbCloseIfOkay ) {
			// The bar is filled to Maximum and then immediately reset to Minimum by
			// SetWorkingState, just before the form closes.
			this.progressMain.Value = this.progressMain.Maximum;
			this.SetWorkingState(false);
			this.Close();
		}
		else {
			// Without the close option the form stays open after finishing and takes focus so the
			// user sees the result.
			this.SetWorkingState(false);
			this.Focus();
		} // (else)
	} // ()


	/// <summary>
	/// This is the callback that receives "something's happened/not happened so much/a lot on that thread you called RunWorkerAsync()" messages.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void BWFormProgressReport(object sender, ProgressChangedEventArgs e)
	{
		// ProgressPercentage is assigned unclamped, so a worker that reports a value outside the
		// bar's Minimum..Maximum range makes this setter throw on the UI thread.
		this.progressMain.Value = e.ProgressPercentage;

		// Label and Description are read from the worker when the report arrives. Empty values
		// keep the previous text rather than blanking the labels.
		if(!string.IsNullOrEmpty( this.BWWorker.Label )) {
			// This handler runs on the UI thread, so these property setters take their direct
			// branch rather than invoking.
			this.DetailText = this.BWWorker.Label;
		}

		if (!string.IsNullOrEmpty(this.BWWorker.Description))
		{
			this.StatusText = this.BWWorker.Description;
		}
	} // ()

	#endregion Worker Thread Methods

	#region ControlEvent Methods

	/// <summary> 
	/// Our "we're going to go do our work" callback. Kick off the background worker and
	/// change our visible state bits.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void ButtonStart_Click(object sender, EventArgs e)
	{
		// RunWorkerAsync throws while the worker is still busy, so a restart is refused as long as
		// a cancellation is pending.
		if(this.BWWorker.CancellationPending)
		{
			MessageBox.Show(this.msFinishFirstMessage,
				"Attention Please", MessageBoxButtons.OK, MessageBoxIcon.None);
			return;
		} // (if)

		// The work is started before the UI switches to the working state, so if RunWorkerAsync
		// throws, the buttons stay as they were.
		this.BWWorker.RunWorkerAsync();

		this.progressMain.Value = 0;
		this.SetWorkingState(true);
		this.labelDetails.Text = StringLookup.fd(34645);
	} // ()


	/// <summary>
	/// Cancels the worker thread and shows the "We're cancelling" state of the world.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void ButtonCancel_Click(object sender, EventArgs e)
	{
		if(this.BWWorker.CancellationPending)
		{
			return;
		}

		// CancelAndRelease runs before CancelAsync, and once CancelAsync has been called
		// CancellationPending stays set until the worker stops. While it is set, repeated clicks
		// here do nothing and ButtonStart_Click refuses to restart.
		this.BWWorker.CancelAndRelease();
		this.BWWorker.CancelAsync();
		this.SetWorkingState(false);
		this.labelDetails.Text = StringLookup.fd(34638);
	} // ()


	/// <summary>
	/// Common method for switching between the working state (cancel button shown) and the
	/// idle state (go button shown, progress reset).
	/// </summary>
	/// <param name="bWorking"></param>
	private void SetWorkingState(bool bWorking)
	{
		this.ButtonStart.Visible = !bWorking;
		this.ButtonCancel.Visible = bWorking;

		if (bWorking)
		{
			this.ButtonCancel.Focus();
			// Animation speed only affects the marquee style, which is set by ShowMarquee. A speed
			// of 0 in the idle state stops the animation.
			this.progressMain.MarqueeAnimationSpeed = 20;
			return;
		}

		this.ButtonStart.Focus();
		// Always resets the bar, including after a successful finish.
		this.progressMain.Value = this.progressMain.Minimum;
		this.progressMain.MarqueeAnimationSpeed = 0;
	} // ()


	/// <summary>
	/// Don't let the user close the window while the work is still running.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void WorkingDialog_FormClosing( object sender, FormClosingEventArgs e )
	{
		// Once the worker has finished, closing is always allowed; this is also what lets the
		// Close() call in BWFormWorkComplete go through, because IsBusy is already false when
		// RunWorkerCompleted is raised.
		if(!this.BWWorker.IsBusy) {
			return;
		} // (if)

		// A visible Cancel button means the work is in progress, so the close is refused and the
		// user is pointed at cancelling first.
		if(this.ButtonCancel.Visible) {
			MessageBox.Show(this.msClosingMessage,
							"Attention Please", MessageBoxButtons.OK, MessageBoxIcon.None);
			e.Cancel = true;
			return;
		} // (if)

		// Reached only while the worker is still busy with the Cancel button hidden, which is the
		// state ButtonCancel_Click leaves behind until the callback actually returns.
		if(this.BWWorker.IsBusy && this.ButtonStart.Visible) {
			MessageBox.Show(this.msFinishFirstMessage,
							"Attention Please", MessageBoxButtons.OK, MessageBoxIcon.None);
			e.Cancel = true;
		} // (if)
	} // ()

	#endregion ControlEvent Methods

	#region Designer

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void Build()
	{
		this.progressMain = new ProgressBar();
		this.labelProgressMsgs = new Label();
		this.labelSummary = new Label();
		this.labelDetails = new Label();
		this.ButtonStart = new Button();
		this.ButtonCancel = new Button();
		this.panelAccent = new Panel();
		this.SuspendLayout();
		this.progressMain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.progressMain.ForeColor = SystemColors.ControlText;
		this.progressMain.Location = new Point(0, 56);
		this.progressMain.Margin = new Padding(2);
		this.progressMain.Name = "m_BWProgressBar";
		this.progressMain.Size = new Size(508, 25);
		this.progressMain.TabIndex = 14;
		this.labelProgressMsgs.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.labelProgressMsgs.AutoSize = true;
		this.labelProgressMsgs.ForeColor = SystemColors.ControlText;
		this.labelProgressMsgs.Location = new Point(4, 0);
		this.labelProgressMsgs.Margin = new Padding(2, 0, 2, 0);
		this.labelProgressMsgs.Name = "m_labelProgress";
		this.labelProgressMsgs.Size = new Size(49, 13);
		this.labelProgressMsgs.TabIndex = 12;
		this.labelProgressMsgs.Text = "Media";
		this.labelSummary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.labelSummary.AutoSize = true;
		this.labelSummary.ForeColor = SystemColors.ControlText;
		this.labelSummary.Location = new Point(4, 14);
		this.labelSummary.Margin = new Padding(2, 0, 2, 0);
		this.labelSummary.Name = "m_labelSummary";
		this.labelSummary.Size = new Size(52, 13);
		this.labelSummary.TabIndex = 6;
		this.labelSummary.Text = "Summary";
		this.labelDetails.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.labelDetails.ForeColor = SystemColors.ControlText;
		this.labelDetails.Location = new Point(4, 56);
		this.labelDetails.Margin = new Padding(2, 0, 2, 0);
		this.labelDetails.Name = "m_labelDetails";
		this.labelDetails.Size = new Size(53, 26);
		this.labelDetails.TabIndex = 6;
		this.labelDetails.Text = "Details";
		this.ButtonStart.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.ButtonStart.BackColor = SystemColors.Control;
		this.ButtonStart.FlatAppearance.BorderColor = Color.Black;
		this.ButtonStart.Font = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.ButtonStart.ForeColor = SystemColors.ControlText;
		this.ButtonStart.Location = new Point(0, 113);
		this.ButtonStart.Margin = new Padding(2);
		this.ButtonStart.Name = "m_ButtonStartWork";
		this.ButtonStart.Size = new Size(68, 29);
		this.ButtonStart.TabIndex = 1;
		this.ButtonStart.Text = "&Start work";
		this.ButtonStart.UseVisualStyleBackColor = false;
		this.ButtonStart.Click += new EventHandler(this.ButtonStart_Click);
		this.ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.ButtonCancel.BackColor = SystemColors.Control;
		this.ButtonCancel.FlatAppearance.BorderColor = Color.Black;
		this.ButtonCancel.Font = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
		this.ButtonCancel.ForeColor = SystemColors.ControlText;
		// Start and Cancel share the same spot; SetWorkingState keeps exactly one of them visible
		// at a time.
		this.ButtonCancel.Location = new Point(0, 113);
		this.ButtonCancel.Margin = new Padding(2);
		this.ButtonCancel.Name = "m_ButtonCancel";
		this.ButtonCancel.Size = new Size(68, 29);
		this.ButtonCancel.TabIndex = 0;
		this.ButtonCancel.Text = "Cancel";
		this.ButtonCancel.UseVisualStyleBackColor = false;
		this.ButtonCancel.Click += new EventHandler(this.ButtonCancel_Click);
		this.panelAccent.BackColor = Color.FromArgb(0, 122, 204);
		this.panelAccent.Dock = DockStyle.Bottom;
		this.panelAccent.ForeColor = SystemColors.ControlText;
		this.panelAccent.Location = new Point(0, 86);
		this.panelAccent.Margin = new Padding(2);
		this.panelAccent.Name = "panel1";
		this.panelAccent.Size = new Size(508, 6);
		this.panelAccent.TabIndex = 32;
		this.AutoScaleDimensions = new SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.ClientSize = new Size(508, 142);
		this.Controls.Add(this.panelAccent);
		this.Controls.Add(this.labelDetails);
		this.Controls.Add(this.labelSummary);
		this.Controls.Add(this.labelProgressMsgs);
		this.Controls.Add(this.progressMain);
		this.Controls.Add(this.ButtonCancel);
		this.Controls.Add(this.ButtonStart);
		this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
		this.Margin = new Padding(2);
		this.MinimumSize = new Size(514, 169);
		this.Name = "NotificationDialog";
		this.Opacity = 0.8;
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.Manual;
		this.Text = "Be A Hero -- SSMS Minus Minus";
		this.FormClosing += new FormClosingEventHandler(this.WorkingDialog_FormClosing);
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion Designer

	#region Fields

	private IContainer components;

	private ProgressBar progressMain;

	private Label labelProgressMsgs;

	private Label labelSummary;

	private Label labelDetails;

	private Button ButtonStart;

	private Button ButtonCancel;

	private Panel panelAccent;

	private CancellableSqlWorker BWWorker;

	private WorkerForm.TaskValidator fCompletionCallback;

	private WorkerForm.TaskValidator oPostWorkAction;

	private string msClosingMessage = " was cancelled.";

	private string msFinishFirstMessage = "You have to finish preparing the filter\nbefore you close this dialog, okay?";

	private bool mbCloseIfOkay;

	#endregion Fields

	/// <summary>
	/// Returning false marks the run as cancelled. The same delegate type is used for the post
	/// action, whose return value is ignored.
	/// </summary>
	public delegate bool TaskValidator(CancellableSqlWorker worker);

	private delegate void TextUpdater(string text);
} // (class)
