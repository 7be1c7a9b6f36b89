/*
 * Runs a caller-supplied predicate on a background DatabaseWorker inside a small tool window that
 * shows its progress, status and outcome. The constructor wires the worker's DoWork,
 * ProgressChanged and RunWorkerCompleted events to handlers here, and places the window at the
 * bottom-left of the screen's working area. Start or StartWorker launches the work. Progress
 * events copy the worker's non-empty Status and Message into labels. Completion sets the result
 * text, runs the optional completion predicate and may close the form. Run and Cancel share one
 * spot on the form, and closing is refused while the worker is busy.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ProgressForm : Form
{
    /// <summary>
    /// Lets label setters called from the worker thread be marshalled onto the UI thread through
    /// Invoke.
    /// </summary>
    private delegate void TextSetter(string text);
    /// <summary>
    /// For the work predicate, returning false marks the run as cancelled.
    /// </summary>
    public delegate bool ItemPredicate(DatabaseWorker worker);

    private DatabaseWorker worker;
    private string finishingText = "A rollback is under way.  Please wait.";
    private string stillRunningText = "Onlinify is still running, please wait for it to finish before closing this window.";
    private ItemPredicate work;
    private ItemPredicate onCompleted;
    /// <summary>
    /// Honoured only after a successful run, not after a cancel or an error.
    /// </summary>
    private bool closeWhenDone;

    private IContainer components;
    private ProgressBar progressBar;
    private Label statusLabel;
    private Label messageLabel;
    private Label resultLabel;
    private Button runButton;
    private Button cancelButton;
    private Panel bottomPanel;

    /// <summary>
    /// Creates no worker; only the other constructors set one up.
    /// </summary>
    public ProgressForm()
    {
        InitializeComponent();
    }

    public ProgressForm(ItemPredicate work, string title) : this(work, title, false)
    {
    }

    public ProgressForm(ItemPredicate work, string title, bool closeWhenDone) : this(work, null, title, closeWhenDone)
    {
    }

    public ProgressForm(ItemPredicate work, ItemPredicate completed, string title, bool closeWhenDone)
    {
        finishingText = "Finishing up.  Please wait.";
        stillRunningText = "The task is still running, please wait for it to finish before closing this window.";
        this.closeWhenDone = closeWhenDone;
        InitializeComponent();
        worker = new DatabaseWorker();
        worker.DoWork += new DoWorkEventHandler(OnDoWork);
        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnRunWorkerCompleted);
        onCompleted = completed;
        this.Text = title;
        StartPosition = FormStartPosition.Manual;
        worker.ProgressChanged += new ProgressChangedEventHandler(OnProgressChanged);
        this.work = work;
        worker.WorkerReportsProgress = true;
        worker.WorkerSupportsCancellation = true;
        // For example, with a working-area bottom of 1040 and a form height of 160, the form's top
        // lands at 880, flush with the bottom-left corner.
        var workingArea = Screen.GetWorkingArea(this);
        var left = workingArea.Left;
        var bottom = workingArea.Bottom;
        var size = Size;
        this.Location = new Point(left, bottom - size.Height);
        messageLabel.Text = "";
        statusLabel.Text = "";
    }

    /// <summary>
    /// The form appears without taking focus from the window it is shown over.
    /// </summary>
    protected override bool ShowWithoutActivation { get { return true; } }

    public string Message
    {
        get
        {
            return messageLabel.Text;
        }
        set
        {
            // Invoke blocks the calling worker thread until the UI thread has set the text.
            if (messageLabel.InvokeRequired)
            {
                this.Invoke(new TextSetter(SetMessageText),
                     new object[] { value });
            }
            else
            {
                SetMessageText(value);
            }
        }
    }

    public string Status
    {
        get
        {
            return statusLabel.Text;
        }
        set
        {
            if (statusLabel.InvokeRequired)
            {
                this.Invoke(new TextSetter(SetStatusText),
                     new object[] { value });
            }
            else
            {
                SetStatusText(value);
            }
        }
    }

    /// <summary>
    /// SetRunning later switches the animation between speed 7 while running and 0 when stopped.
    /// </summary>
    public void ConfigureMarquee()
    {
        progressBar.Style = ProgressBarStyle.Marquee;
        progressBar.MarqueeAnimationSpeed = 7;
    }

    private void SetMessageText(string text) => messageLabel.Text = text;

    private void SetStatusText(string text) => statusLabel.Text = text;

    /// <summary>
    /// The work and completion predicates receive the worker as sender, so they can read this
    /// payload from its Tag.
    /// </summary>
    public void SetPayload(object payload) => worker.Tag = payload;

    public void StartWorker(bool hidden)
    {
        // DoEvents lets the new window paint before the work starts; hidden runs skip both steps.
        if (!hidden)
        {
            Show(ServiceLocator.MainShellWindow);
            System.Windows.Forms.Application.DoEvents();
        }

        worker.RunWorkerAsync();
    }

    public void Start() => StartWorker(false);

    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        // Runs on the background thread; an exception thrown here arrives in OnRunWorkerCompleted
        // as e.Error.
        if (!work(sender as DatabaseWorker))
        {
            e.Cancel = true;
            return;
        }
    }

    private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // Cancellation is checked first, so a run whose predicate returned false reports "User
        // cancelled." rather than an error.
        if (e.Cancelled)
        {
            resultLabel.Text = "User cancelled.";
            SetRunning(false);
            return;
        }
        if (e.Error != null)
        {
            resultLabel.Text = string.Concat("Task failed with following error:\r\n", e.Error.Message.ToString().Replace(Environment.NewLine, "\r\n"));
            ErrorLogger.Log(this.Text,
                 string.Concat(sender.ToString(),
                 "\r\nError occurred, aborting: ",
                 e.ToString()),
                 e.Error);
            SetRunning(false);
            return;
        }
        // Runs on the UI thread before "Complete" is shown; its return value is ignored.
        if (onCompleted != null)
        {
            onCompleted(sender as DatabaseWorker);
        }
        resultLabel.Text = "Complete";
        // SetRunning(false) then resets the bar to Minimum.
        progressBar.Value = progressBar.Maximum;
        SetRunning(false);
        if (closeWhenDone)
        {
            Close();
            return;
        }
        this.Focus();
    }

    private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // ProgressBar rejects values outside Minimum..Maximum (0..100 by default) with an
        // exception.
        progressBar.Value = e.ProgressPercentage;
        // Empty values leave the current label text in place.
        if (!string.IsNullOrEmpty(worker.Status))
        {
            Status = worker.Status;
        }
        if (!string.IsNullOrEmpty(worker.Message))
        {
            Message = worker.Message;
        }
    }

    private void OnRunClick(object sender, EventArgs e)
    {
        // Starting again is refused while a cancellation is still pending.
        if (worker.CancellationPending)
        {
            MessageBox.Show(stillRunningText, "Please wait", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }
        worker.RunWorkerAsync();
        resultLabel.Text = "Running...";
        progressBar.Value = 0;
        SetRunning(true);
    }

    private void OnCancelClick(object sender, EventArgs e)
    {
        if (worker.CancellationPending)
        {
            return;
        }
        // CancelAsync sets CancellationPending, which turns a repeated click into a no-op.
        worker.Cancel();
        worker.CancelAsync();
        resultLabel.Text = "Cancelling...";
        SetRunning(false);
    }

    /// <summary>
    /// Run and Cancel sit at the same location, so exactly one of them is visible at a time.
    /// </summary>
    private void SetRunning(bool running)
    {
        runButton.Visible = !running;
        cancelButton.Visible = running;
        if (running)
        {
            cancelButton.Focus();
            progressBar.MarqueeAnimationSpeed = 7;
            return;
        }

        runButton.Focus();
        progressBar.Value = progressBar.Minimum;
        progressBar.MarqueeAnimationSpeed = 0;
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (worker.IsBusy)
        {
            // Cancel visible means the work is still running, so closing is blocked with
            // finishingText.
            if (cancelButton.Visible)
            {
                e.Cancel = true;
                MessageBox.Show(finishingText, "Please wait",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            // Run visible while the worker is busy means a cancel was requested but has not
            // finished yet.
            if (runButton.Visible)
            {
                MessageBox.Show(stillRunningText, "Please wait",
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
                e.Cancel = true;
            }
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
    /// Lays out the message, status and result labels, the progress bar, the stacked buttons and
    /// the blue bottom strip, and hooks FormClosing.
    /// </summary>
    private void InitializeComponent()
    {
        progressBar = new ProgressBar();
        statusLabel = new Label();
        messageLabel = new Label();
        resultLabel = new Label();
        runButton = new Button();
        cancelButton = new Button();
        bottomPanel = new Panel();
        this.SuspendLayout();
        //
        // progressBar
        //
        progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        progressBar.ForeColor = SystemColors.ControlText;
        progressBar.Location = new Point(12, 85);
        progressBar.Margin = new Padding(2);
        progressBar.Name = "progressBar";
        progressBar.Size = new Size(279, 23);
        progressBar.TabIndex = 10;
        //
        // statusLabel
        //
        statusLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        statusLabel.AutoSize = true;
        statusLabel.ForeColor = SystemColors.ControlText;
        statusLabel.Location = new Point(12, 30);
        statusLabel.Margin = new Padding(2, 0, 2, 0);
        statusLabel.Name = "statusLabel";
        statusLabel.Size = new Size(37, 13);
        statusLabel.TabIndex = 3;
        statusLabel.Text = "Status";
        //
        // messageLabel
        //
        messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        messageLabel.AutoSize = true;
        messageLabel.ForeColor = SystemColors.ControlText;
        messageLabel.Location = new Point(12, 10);
        messageLabel.Margin = new Padding(2, 0, 2, 0);
        messageLabel.Name = "messageLabel";
        messageLabel.Size = new Size(50, 13);
        messageLabel.TabIndex = 4;
        messageLabel.Text = "Message";
        //
        // resultLabel
        //
        resultLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        resultLabel.ForeColor = SystemColors.ControlText;
        resultLabel.Location = new Point(12, 50);
        resultLabel.Margin = new Padding(2, 0, 2, 0);
        resultLabel.Name = "resultLabel";
        resultLabel.Size = new Size(360, 30);
        resultLabel.TabIndex = 6;
        resultLabel.Text = "Running...";
        //
        // runButton
        //
        runButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        runButton.BackColor = SystemColors.Control;
        runButton.FlatAppearance.BorderColor = Color.Black;
        runButton.Font = new Font(SystemFonts.DefaultFont.FontFamily, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        runButton.ForeColor = SystemColors.ControlText;
        runButton.Location = new Point(297, 85);
        runButton.Margin = new Padding(2);
        runButton.Name = "runButton";
        runButton.Size = new Size(75, 23);
        runButton.TabIndex = 1;
        runButton.Text = "Run";
        runButton.UseVisualStyleBackColor = false;
        runButton.Click += new EventHandler(OnRunClick);
        //
        // cancelButton
        //
        cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.FlatAppearance.BorderColor = Color.Black;
        cancelButton.Font = new Font(SystemFonts.DefaultFont.FontFamily, 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(297, 85);
        cancelButton.Margin = new Padding(2);
        cancelButton.Name = "cancelButton";
        cancelButton.Size = new Size(75, 23);
        cancelButton.TabIndex = 0;
        cancelButton.Text = "Cancel";
        cancelButton.UseVisualStyleBackColor = false;
        cancelButton.Click += new EventHandler(OnCancelClick);
        //
        // bottomPanel
        //
        bottomPanel.BackColor = Color.FromArgb(0, 122, 204);
        bottomPanel.Dock = DockStyle.Bottom;
        bottomPanel.ForeColor = SystemColors.ControlText;
        bottomPanel.Location = new Point(0, 117);
        bottomPanel.Margin = new Padding(2);
        bottomPanel.Name = "bottomPanel";
        bottomPanel.Size = new Size(384, 4);
        bottomPanel.TabIndex = 5;
        //
        // ProgressForm
        //
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(384, 121);
        this.Controls.Add(bottomPanel);
        this.Controls.Add(resultLabel);
        this.Controls.Add(messageLabel);
        this.Controls.Add(statusLabel);
        this.Controls.Add(progressBar);
        this.Controls.Add(cancelButton);
        this.Controls.Add(runButton);
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        Margin = new Padding(2);
        this.MinimumSize = new Size(400, 160);
        this.Name = "ProgressForm";
        Opacity = 0.9D;
        ShowIcon = false;
        StartPosition = FormStartPosition.Manual;
        this.Text = "Progress";
        FormClosing += new FormClosingEventHandler(OnFormClosing);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
