/*
 * Runs a caller-supplied delegate on a background SqlCommandWorker and shows its progress, heading
 * and message in a small window that opens without taking focus. The constructor wires the
 * worker's DoWork, ProgressChanged and RunWorkerCompleted events, and BeginWork or StartWork then
 * shows the form (unless hidden) and starts the worker. When the worker finishes, the dialog
 * reports cancellation or an error, or on success runs the optional completed callback and then
 * closes or refocuses. Restart and Cancel share one position, and SetRunning decides which one is
 * visible; OnFormClosing reads that visibility to refuse closing while the worker is busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ProgressDialog : Form
{
    private SqlCommandWorker worker;

    private WorkFilter workFilter;

    private WorkFilter completedCallback;

    private bool closeOnComplete;

    private string runningMessage = PayloadLoader.LookupPayload(23835);

    private string cancellingMessage = PayloadLoader.LookupPayload(23895);

    private IContainer components;

    private ProgressBar progressBar;

    private Label headingLabel;

    private Label messageLabel;

    private Label statusLabel;

    private Button restartButton;

    private Button cancelButton;

    private Panel bottomPanel;

    /// <summary>
    /// Returning false from the work delegate marks the run as cancelled (see OnDoWork); the
    /// completed callback's return value is ignored.
    /// </summary>
    public delegate bool WorkFilter(SqlCommandWorker worker);

    private delegate void TextUpdater(string text);

    protected override bool ShowWithoutActivation
    {
        get
        {
            return true;
        }
    }

    public string Message
    {
        get
        {
            return messageLabel.Text;
        }
        set
        {
            // When called off the UI thread, the setter marshals through the synchronous Invoke,
            // so the caller waits until the label is updated.
            if (messageLabel.InvokeRequired)
            {
                TextUpdater method = SetMessageText;
                object[] args = new object[1] { value };
                Invoke(method, args);
            }
            else
            {
                SetMessageText(value);
            }
        }
    }

    public string Heading
    {
        get
        {
            return headingLabel.Text;
        }
        set
        {
            if (headingLabel.InvokeRequired)
            {
                TextUpdater method = SetHeadingText;
                object[] args = new object[1] { value };
                Invoke(method, args);
            }
            else
            {
                SetHeadingText(value);
            }
        }
    }

    public ProgressDialog()
    {
        InitializeComponent();
    }

    public ProgressDialog(WorkFilter work, string title)
        : this(work, title, false)
    {
    }

    public ProgressDialog(WorkFilter work, string title, bool closeWhenDone)
        : this(work, null, title, closeWhenDone)
    {
    }

    public ProgressDialog(WorkFilter work, WorkFilter completed, string title, bool closeWhenDone)
    {
        // These assignments replace the field initializer values, so only the parameterless
        // constructor keeps the initializer strings.
        runningMessage = PayloadLoader.LookupPayload(23685);
        cancellingMessage = PayloadLoader.LookupPayload(23745);
        closeOnComplete = closeWhenDone;
        StartPosition = FormStartPosition.Manual;
        workFilter = work;
        completedCallback = completed;
        InitializeComponent();
        Text = title;
        // This must follow InitializeComponent, because Size is only set there. It places the form
        // at the bottom-left of its screen's working area; for example, with a bottom edge of 1040
        // and a height of 175, the top lands at 865.
        Rectangle workingArea = Screen.GetWorkingArea(this);
        Location = new Point(workingArea.Left, workingArea.Bottom - Size.Height);
        worker = new SqlCommandWorker();
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        worker.DoWork += OnDoWork;
        worker.ProgressChanged += OnProgressChanged;
        worker.RunWorkerCompleted += OnRunWorkerCompleted;
        // Clears the placeholder text that InitializeComponent assigns.
        messageLabel.Text = "";
        headingLabel.Text = "";
    }

    public void EnableMarquee()
    {
        progressBar.Style = ProgressBarStyle.Marquee;
        progressBar.MarqueeAnimationSpeed = 100;
    }

    private void SetMessageText(string text)
    {
        messageLabel.Text = text;
    }

    private void SetHeadingText(string text)
    {
        headingLabel.Text = text;
    }

    public void SetWorkerData(object data)
    {
        worker.Tag = data;
    }

    /// <summary>
    /// With hidden true the form is never shown but the work still runs. DoEvents lets the newly
    /// shown form paint before the worker starts.
    /// </summary>
    public void BeginWork(bool hidden)
    {
        if (!hidden)
        {
            Show(ServiceLocator.MainShellWindow);
            System.Windows.Forms.Application.DoEvents();
        }
        worker.RunWorkerAsync();
    }

    public void StartWork()
    {
        BeginWork(false);
    }

    /// <summary>
    /// A false result sets e.Cancel, so OnRunWorkerCompleted takes its Cancelled branch rather than
    /// the success path.
    /// </summary>
    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        if (!workFilter(sender as SqlCommandWorker))
        {
            e.Cancel = true;
        }
    }

    private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Cancelled is checked before Error, and the completed callback runs only when neither
        // applies.
        if (e.Cancelled)
        {
            statusLabel.Text = PayloadLoader.LookupPayload(23567);
            SetRunning(false);
            return;
        }
        if (e.Error != null)
        {
            // Newlines in the exception message are replaced so that it fits the status label.
            statusLabel.Text = PayloadLoader.LookupPayload(23608) + e.Error.Message.ToString().Replace(Environment.NewLine, PayloadLoader.LookupPayload(23584));
            TraceLogger.LogException(PayloadLoader.LookupPayload(23586), sender.ToString() + PayloadLoader.LookupPayload(23619) + e.ToString(), e.Error);
            SetRunning(false);
            return;
        }
        if (completedCallback != null)
        {
            completedCallback(sender as SqlCommandWorker);
        }
        statusLabel.Text = PayloadLoader.LookupPayload(23621);
        progressBar.Value = progressBar.Maximum;
        SetRunning(false);
        if (closeOnComplete)
        {
            Close();
        }
        else
        {
            Focus();
        }
    }

    private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // ProgressBar.Value throws if ProgressPercentage falls outside Minimum..Maximum. An empty
        // Label or Message leaves the previous heading or message in place.
        progressBar.Value = e.ProgressPercentage;
        if (!string.IsNullOrEmpty(worker.Label))
        {
            Heading = worker.Label;
        }
        if (!string.IsNullOrEmpty(worker.Message))
        {
            Message = worker.Message;
        }
    }

    private void OnRestartClick(object sender, EventArgs e)
    {
        // A restart is refused while a cancellation is still pending; otherwise the same worker
        // runs again with the same Tag.
        bool cancellationPending = worker.CancellationPending;
        if (cancellationPending)
        {
            MessageBox.Show(cancellingMessage, PayloadLoader.LookupPayload(23631), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        else
        {
            worker.RunWorkerAsync();
            progressBar.Value = 0;
            SetRunning(true);
            statusLabel.Text = PayloadLoader.LookupPayload(23651);
        }
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        bool cancellationPending = worker.CancellationPending;
        // The pending check stops a second click from issuing another cancel request.
        if (!cancellationPending)
        {
            worker.Cancel();
            statusLabel.Text = PayloadLoader.LookupPayload(23662);
            SetRunning(false);
            worker.CancelAsync();
        }
    }

    /// <summary>
    /// Both buttons sit at the same point, so exactly one of them is visible at a time. When
    /// stopping, the marquee is halted and the bar is reset to Minimum.
    /// </summary>
    private void SetRunning(bool running)
    {
        restartButton.Visible = !running;
        cancelButton.Visible = running;
        if (running)
        {
            cancelButton.Focus();
            progressBar.MarqueeAnimationSpeed = 100;
        }
        else
        {
            restartButton.Focus();
            progressBar.MarqueeAnimationSpeed = 0;
            progressBar.Value = progressBar.Minimum;
        }
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // Closing is allowed only when the worker is idle. If the worker is busy with Cancel
        // visible, the work is still running; if Restart is visible, a cancel was requested but
        // the worker has not stopped yet.
        if (!worker.IsBusy)
        {
            return;
        }
        if (worker.IsBusy && cancelButton.Visible)
        {
            MessageBox.Show(runningMessage, PayloadLoader.LookupPayload(23451), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            e.Cancel = true;
            return;
        }
        if (worker.IsBusy && restartButton.Visible)
        {
            MessageBox.Show(cancellingMessage, PayloadLoader.LookupPayload(23451), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            e.Cancel = true;
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Restart and Cancel are laid out at the same location, and only the handlers wired here
    /// connect the buttons and form closing to the worker logic.
    /// </summary>
    private void InitializeComponent()
    {
        progressBar = new ProgressBar();
        headingLabel = new Label();
        messageLabel = new Label();
        statusLabel = new Label();
        restartButton = new Button();
        cancelButton = new Button();
        bottomPanel = new Panel();
        SuspendLayout();
        progressBar.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        progressBar.ForeColor = SystemColors.ControlText;
        progressBar.Location = new Point(13, 55);
        progressBar.Margin = new System.Windows.Forms.Padding(2);
        progressBar.Name = PayloadLoader.LookupPayload(23439);
        progressBar.Size = new Size(420, 28);
        progressBar.TabIndex = 9;
        headingLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        headingLabel.AutoSize = true;
        headingLabel.ForeColor = SystemColors.ControlText;
        headingLabel.Location = new Point(18, 35);
        headingLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        headingLabel.Name = PayloadLoader.LookupPayload(23483);
        headingLabel.Size = new Size(42, 13);
        headingLabel.TabIndex = 12;
        headingLabel.Text = PayloadLoader.LookupPayload(23466);
        messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        messageLabel.AutoSize = true;
        messageLabel.ForeColor = SystemColors.ControlText;
        messageLabel.Location = new Point(18, 9);
        messageLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        messageLabel.Name = PayloadLoader.LookupPayload(23514);
        messageLabel.Size = new Size(42, 13);
        messageLabel.TabIndex = 8;
        messageLabel.Text = PayloadLoader.LookupPayload(23498);
        statusLabel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
        statusLabel.ForeColor = SystemColors.ControlText;
        statusLabel.Location = new Point(18, 72);
        statusLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        statusLabel.Name = PayloadLoader.LookupPayload(23547);
        statusLabel.Size = new Size(420, 54);
        statusLabel.TabIndex = 4;
        statusLabel.Text = PayloadLoader.LookupPayload(23525);
        restartButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        restartButton.BackColor = SystemColors.Control;
        restartButton.FlatAppearance.BorderColor = Color.Black;
        restartButton.Font = new Font(PayloadLoader.LookupPayload(23312), 9f, FontStyle.Regular, GraphicsUnit.Point, 238);
        restartButton.ForeColor = SystemColors.ControlText;
        restartButton.Location = new Point(363, 94);
        restartButton.Margin = new System.Windows.Forms.Padding(2);
        restartButton.Name = PayloadLoader.LookupPayload(23301);
        restartButton.Size = new Size(75, 25);
        restartButton.TabIndex = 1;
        restartButton.Text = PayloadLoader.LookupPayload(23344);
        restartButton.UseVisualStyleBackColor = false;
        restartButton.Click += OnRestartClick;
        cancelButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.FlatAppearance.BorderColor = Color.Black;
        cancelButton.Font = new Font(PayloadLoader.LookupPayload(23312), 9f, FontStyle.Regular, GraphicsUnit.Point, 238);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(363, 94);
        cancelButton.Margin = new System.Windows.Forms.Padding(2);
        cancelButton.Name = PayloadLoader.LookupPayload(23352);
        cancelButton.Size = new Size(75, 25);
        cancelButton.TabIndex = 0;
        cancelButton.Text = PayloadLoader.LookupPayload(23330);
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += OnCancelClick;
        bottomPanel.BackColor = Color.FromArgb(0, 19, 20);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.ForeColor = SystemColors.ControlText;
        bottomPanel.Location = new Point(0, 128);
        bottomPanel.Margin = new System.Windows.Forms.Padding(2);
        bottomPanel.Name = PayloadLoader.LookupPayload(23337);
        bottomPanel.Size = new Size(449, 8);
        bottomPanel.TabIndex = 31;
        AutoScaleDimensions = new SizeF(6f, 13f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(449, 136);
        Controls.Add(bottomPanel);
        Controls.Add(statusLabel);
        Controls.Add(messageLabel);
        Controls.Add(headingLabel);
        Controls.Add(progressBar);
        Controls.Add(cancelButton);
        Controls.Add(restartButton);
        FormBorderStyle = FormBorderStyle.Sizable;
        Margin = new System.Windows.Forms.Padding(2);
        MinimumSize = new Size(465, 175);
        Name = PayloadLoader.LookupPayload(23376);
        Opacity = 1D;
        ShowIcon = false;
        StartPosition = FormStartPosition.Manual;
        Text = PayloadLoader.LookupPayload(23391);
        FormClosing += OnFormClosing;
        ResumeLayout(false);
        PerformLayout();
    }
}
