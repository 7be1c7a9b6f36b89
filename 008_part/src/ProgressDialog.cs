using global::System;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Windows.Forms;

public class ProgressDialog : Form
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref = "ProgressDialog" /> class.
    /// </summary>
    public ProgressDialog()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// Initializes a new instance of the <see cref = "ProgressDialog" /> class.
    /// </summary>
    /// <param name="p_action">The action.</param>
    /// <param name="p_title">The title.</param>
    public ProgressDialog(WorkPredicate p_action, string p_title)
        : this(p_action, p_title, false)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref = "ProgressDialog" /> class.
    /// </summary>
    /// <param name="p_action">The action.</param>
    /// <param name="p_title">The title.</param>
    /// <param name="p_closeOnCompletion">if set to <c>true</c> close the form when the work completes.</param>
    public ProgressDialog(WorkPredicate p_action, string p_title, bool p_closeOnCompletion)
        : this(p_action, null, p_title, p_closeOnCompletion)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref = "ProgressDialog" /> class.
    /// </summary>
    /// <param name="p_action">The action.</param>
    /// <param name="p_cleanupFunc">The function run after the action completed successfully.</param>
    /// <param name="p_title">The title.</param>
    /// <param name="p_closeOnCompletion">if set to <c>true</c> close the form when the work completes.</param>
    public ProgressDialog(WorkPredicate p_action, WorkPredicate p_cleanupFunc, string p_title, bool p_closeOnCompletion)
    {
        m_closeOnCompletion = p_closeOnCompletion;
        // InitializeComponent runs before Size is read on line 58, so the designer size is what
        // positions the form.
        this.InitializeComponent();

        // Manual placement puts the window at the bottom-left of the working area of its screen.
        // For example, with a working area whose Bottom is 1040 and a form height of 169, the
        // form's Top is 871.
        StartPosition = FormStartPosition.Manual;
        Text = p_title;
        var workingArea = Screen.GetWorkingArea(this);
        Location = new System.Drawing.Point(workingArea.Left, workingArea.Bottom - Size.Height);
        // The designer placeholder texts are cleared until the worker reports progress.
        headingLabel.Text = "";
        subheadingLabel.Text = "";

        m_actionFunction = p_action;
        m_cleanupFunc = p_cleanupFunc;

        m_worker = new CancellableWorker();
        m_worker.WorkerReportsProgress = true;
        m_worker.WorkerSupportsCancellation = true;
        m_worker.ProgressChanged += WorkerOnProgressChanged;
        m_worker.RunWorkerCompleted += WorkerOnRunWorkerCompleted;
        m_worker.DoWork += DoWork;
    }

    #endregion

    /// <summary>
    /// When overridden in a derived class, gets a value indicating whether the form is displayed without activating it.
    /// </summary>
    protected override bool ShowWithoutActivation => true;

    #region Public Properties

    public string Message
    {
        get { return subheadingLabel.Text; }
        set
        {
            // Message and Status can be set from the worker thread. Invoke marshals the set to the
            // UI thread and blocks the caller until it is done.
            if (subheadingLabel.InvokeRequired)
            {
                Invoke(new TextSetter(SetSubheadingFromThread), value);
            }
            else
            {
                SetSubheadingFromThread(value);
            }
        }
    }

    public string Status
    {
        get { return headingLabel.Text; }
        set
        {
            if (headingLabel.InvokeRequired)
            {
                Invoke(new TextSetter(SetHeadingFromThread), value);
            }
            else
            {
                SetHeadingFromThread(value);
            }
        }
    }

    #endregion  // Public Properties

    /// <summary>
    /// Set control run mode as marquee
    /// </summary>
    public void StartMarquee()
    {
        progressBar.Style = ProgressBarStyle.Marquee;
        // The speed of 1 is also what EnableCloseButton(true) restores, while
        // EnableCloseButton(false) sets it to 0.
        progressBar.MarqueeAnimationSpeed = 1;
    }

    /// <summary>
    /// Sets the heading from the thread.
    /// </summary>
    /// <param name="p_text">The p_text.</param>
    private void SetHeadingFromThread(string p_text)
    {
        headingLabel.Text = p_text;
    }

    /// <summary>
    /// Sets the subheading from the thread.
    /// </summary>
    /// <param name="p_text">The p_text.</param>
    private void SetSubheadingFromThread(string p_text)
    {
        subheadingLabel.Text = p_text;
    }

    /// <summary>
    /// Sets the argument passed to the worker.
    /// </summary>
    /// <param name="p_data">The p_data.</param>
    public void SetWorkArgument(object p_data)
    {
        // UserState is a member of CancellableWorker, not a RunWorkerAsync argument. It must be
        // set before RunWork.
        m_worker.UserState = p_data;
    }

    /// <summary>
    /// Runs the specified function and shows the form.
    /// </summary>
    /// <param name="p_startMinimized">if set to <c>true</c> [start minimized].</param>
    public void RunWork(bool p_startMinimized)
    {
        if (!p_startMinimized)
        {
            // Application.DoEvents lets the shown window paint before the worker starts.
            Show(VsServices.MainShellWindow);
            Application.DoEvents();
        }
        // RunWorkerAsync throws if the worker is already busy, so RunWork should be called once
        // per run.
        m_worker.RunWorkerAsync();
    }

    /// <summary>
    /// Runs the specified function and shows the form.
    /// </summary>
    public void Run()
    {
        RunWork(false);
    }

    /// <summary>
    /// Does the work.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="DoWorkEventArgs" /> instance containing the event data.</param>
    private void DoWork(object sender, DoWorkEventArgs e)
    {
        // A false result is reported as a cancellation, not as an error, so the completion handler
        // shows "Operation cancelled." and skips the cleanup function.
        if (!m_actionFunction(sender as CancellableWorker))
        {
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Runs the worker completed.
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">
    /// The <see cref="RunWorkerCompletedEventArgs" /> instance containing the event
    /// data.
    /// </param>
    private void WorkerOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (e.Cancelled)
        {
            detailLabel.Text = "Operation cancelled.";
            EnableCloseButton(false);
        }
        else if (e.Error != null)
        {
            // Line breaks are flattened so the error message fits the fixed-size detail label.
            detailLabel.Text = $"An error was encountered: {e.Error.Message.ToString().Replace(Environment.NewLine, " ")}";
            EnableCloseButton(false);
            ErrorLogger.ShowError("Operation failed.", $"{sender}\r\nDataFunction:{e}", e.Error);
        }
        else
        {
            // The cleanup function runs only after success. It is skipped on cancel and on error.
            if (m_cleanupFunc != null)
            {
                m_cleanupFunc(sender as CancellableWorker);
            }
            detailLabel.Text = "Done.";
            EnableCloseButton(false);
            // EnableCloseButton(false) has just reset the bar to Minimum, so this line must come
            // after that call to leave the bar full.
            progressBar.Value = progressBar.Maximum;
            if (m_closeOnCompletion)
            {
                Close();
            }
            else
            {
                // The form is shown without activation, so focus is moved only when the dialog
                // stays open.
                Focus();
            }
        }
    }

    /// <summary>
    /// Called when [progress changed].
    /// </summary>
    /// <param name="sender">The sender.</param>
    /// <param name="e">The <see cref="ProgressChangedEventArgs" /> instance containing the event data.</param>
    private void WorkerOnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // ProgressPercentage must lie within the bar's Minimum..Maximum range, or the ProgressBar
        // throws.
        progressBar.Value = e.ProgressPercentage;
        // Empty or null labels leave the previous heading as it is.
        if (!string.IsNullOrEmpty(m_worker.Label))
        {
            Status = m_worker.Label;
        }
        if (!string.IsNullOrEmpty(m_worker.Detail))
        {
            Message = m_worker.Detail;
        }
    }

    /// <summary>
    /// Handles the Click event of the closeButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void closeButton_Click(object sender, EventArgs e)
    {
        // While a cancel is still pending, the worker may still be busy. RunWorkerAsync would
        // throw in that state, so the click only warns.
        if (m_worker.CancellationPending)
        {
            MessageBox.Show(m_noCancelMessage, "Failed to cancel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }

        // Only a non-pending worker reaches this call. The button named closeButton shows the text
        // "Cancel" but starts the worker again.
        m_worker.RunWorkerAsync();
            
        detailLabel.Text = "Operation restarted.";
        progressBar.Value = 0;
        EnableCloseButton(true);
    }

    /// <summary>
    /// Handles the Click event of the restartButton control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
    private void cancelButton_Click(object sender, EventArgs e)
    {
        // A second click while cancellation is pending does nothing, so the cancel calls and the
        // UI reset happen only once.
        if (m_worker.CancellationPending)
        {
            return;
        }

        // Both calls are made. Cancel belongs to CancellableWorker, and CancelAsync sets the
        // standard CancellationPending flag that the guard above reads.
        m_worker.Cancel();
        m_worker.CancelAsync();

        EnableCloseButton(false);
        detailLabel.Text = "Cancelling...";
    }

    /// <summary>
    /// Enables the close button.
    /// </summary>
    /// <param name="p_enable">if set to <c>true</c> [p_enable].</param>
    private void EnableCloseButton(bool p_enable)
    {
        // The two buttons share one location, so exactly one is visible at a time. restartButton
        // (text "Close") is visible only while work runs; closeButton (text "Cancel") is visible
        // otherwise.
        closeButton.Visible = !p_enable;
        restartButton.Visible = p_enable;

        if (p_enable)
        {
            restartButton.Focus();
            progressBar.MarqueeAnimationSpeed = 1;
        }
        else
        {
            closeButton.Focus();
            progressBar.Value = progressBar.Minimum;
            progressBar.MarqueeAnimationSpeed = 0;
        }
    }

    /// <summary>
    /// Handles the FormClosing event of the ProgressForm control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="FormClosingEventArgs" /> instance containing the event data.</param>
    private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        // An idle worker never blocks closing, whether it finished, failed or was cancelled.
        if (!m_worker.IsBusy)
        {
            return;
        }

        // While work runs, restartButton is the visible one. Closing is refused until the user has
        // asked to cancel.
        if (restartButton.Visible)
        {
            MessageBox.Show(m_cancelConfirmation, "Failed to cancel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Stops form closing
            e.Cancel = true;
            return;
        }

        // Once cancel has been requested, closeButton is visible and the worker can still be busy.
        // Closing stays blocked until RunWorkerCompleted fires.
        if (closeButton.Visible)
        {
            MessageBox.Show(m_noCancelMessage, "Failed to cancel", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            // Stops form closing
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Releases unmanaged and - optionally - managed resources
    /// </summary>
    /// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Initializes the container.
    /// </summary>
    private void InitializeComponent()
    {
        this.progressBar = new ProgressBar();
        this.headingLabel = new Label();
        this.subheadingLabel = new Label();
        this.detailLabel = new Label();
        this.closeButton = new Button();
        this.restartButton = new Button();
        this.headingBar = new Panel();
        SuspendLayout();
        // 
        // progressBar
        // 
        this.progressBar.Anchor = AnchorStyles.Right;
        this.progressBar.ForeColor = System.Drawing.SystemColors.ControlText;
        this.progressBar.Location = new System.Drawing.Point(62, 64);
        this.progressBar.Margin = new Padding(2, 2, 2, 2);
        this.progressBar.Name = "progressBar";
        this.progressBar.Size = new System.Drawing.Size(338, 27);
        this.progressBar.TabIndex = 47;
        // 
        // headingLabel
        // 
        this.headingLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
        this.headingLabel.AutoSize = true;
        this.headingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.headingLabel.Location = new System.Drawing.Point(17, 19);
        this.headingLabel.Margin = new Padding(2, 0, 2, 0);
        this.headingLabel.Name = "headingLabel";
        this.headingLabel.Size = new System.Drawing.Size(204, 20);
        this.headingLabel.TabIndex = 12;
        this.headingLabel.Text = "Carrying out requested actions...";
        // 
        // subheadingLabel
        // 
        this.subheadingLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
        this.subheadingLabel.AutoSize = true;
        this.subheadingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.subheadingLabel.Location = new System.Drawing.Point(17, 0);
        this.subheadingLabel.Margin = new Padding(2, 0, 2, 0);
        this.subheadingLabel.Name = "subheadingLabel";
        this.subheadingLabel.Size = new System.Drawing.Size(108, 20);
        this.subheadingLabel.TabIndex = 11;
        this.subheadingLabel.Text = "Please be patient";
        // 
        // detailLabel
        // 
        this.detailLabel.Anchor = ((AnchorStyles.Top | AnchorStyles.Left));
        this.detailLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.detailLabel.Location = new System.Drawing.Point(17, 39);
        this.detailLabel.Margin = new Padding(2, 0, 2, 0);
        this.detailLabel.Name = "detailLabel";
        this.detailLabel.Size = new System.Drawing.Size(330, 103);
        this.detailLabel.TabIndex = 22;
        this.detailLabel.Text = "<detail label>";
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Right;
        this.closeButton.BackColor = System.Drawing.SystemColors.Control;
        this.closeButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.closeButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.closeButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.closeButton.Location = new System.Drawing.Point(72, 86);
        this.closeButton.Margin = new Padding(2, 2, 2, 2);
        this.closeButton.Name = "closeButton";
        this.closeButton.Size = new System.Drawing.Size(319, 42);
        this.closeButton.TabIndex = 1;
        this.closeButton.Text = "Cancel";
        this.closeButton.UseVisualStyleBackColor = false;
        this.closeButton.Click += new EventHandler(this.closeButton_Click);
        // 
        // restartButton
        // 
        this.restartButton.Anchor = AnchorStyles.Right;
        this.restartButton.BackColor = System.Drawing.SystemColors.Control;
        this.restartButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.restartButton.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.restartButton.ForeColor = System.Drawing.SystemColors.ControlText;
        this.restartButton.Location = new System.Drawing.Point(72, 86);
        this.restartButton.Margin = new Padding(2, 2, 2, 2);
        this.restartButton.Name = "restartButton";
        this.restartButton.Size = new System.Drawing.Size(319, 42);
        this.restartButton.TabIndex = 0;
        this.restartButton.Text = "Close";
        this.restartButton.UseVisualStyleBackColor = false;
        this.restartButton.Click += new EventHandler(this.cancelButton_Click);
        // 
        // headingBar
        // 
        this.headingBar.BackColor = System.Drawing.Color.FromArgb(0, 19, 20);
        this.headingBar.Dock = DockStyle.Bottom;
        this.headingBar.ForeColor = System.Drawing.SystemColors.ControlText;
        this.headingBar.Location = new System.Drawing.Point(0, 85);
        this.headingBar.Margin = new Padding(2, 2, 2, 2);
        this.headingBar.Name = "headingBar";
        this.headingBar.Size = new System.Drawing.Size(461, 45);
        this.headingBar.TabIndex = 32;
        // 
        // ProgressForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(461, 130);
        this.Controls.Add(this.headingBar);
        this.Controls.Add(this.detailLabel);
        this.Controls.Add(this.subheadingLabel);
        this.Controls.Add(this.headingLabel);
        this.Controls.Add(this.progressBar);
        this.Controls.Add(this.restartButton);
        this.Controls.Add(this.closeButton);
        this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
        this.Margin = new Padding(2, 2, 2, 2);
        this.MinimumSize = new System.Drawing.Size(477, 169);
        this.Name = "ProgressForm";
        this.Opacity = 1D;
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.Manual;
        this.Text = "ProgressForm";
        this.FormClosing += new FormClosingEventHandler(this.ProgressForm_FormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private IContainer components = null;

    private ProgressBar progressBar;
    private Label headingLabel;
    private Label subheadingLabel;
    private Label detailLabel;
    private Button closeButton;
    private Button restartButton;
    private Panel headingBar;

    private readonly string m_cancelConfirmation = "Please cancel the operation before closing this window.";

    private readonly string m_noCancelMessage = "Sorry this operation cannot be cancelled at this point.";

    // Function thst runs when the workerbackground is running
    private readonly WorkPredicate m_actionFunction;

    private WorkPredicate m_cleanupFunc;

    private readonly bool m_closeOnCompletion;

    private CancellableWorker m_worker;

    private delegate void TextSetter(string p_text);

    public delegate bool WorkPredicate(CancellableWorker p_worker);
}
