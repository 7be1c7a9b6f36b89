/*
 * Runs one caller-supplied job on a background worker behind a small progress window, with Cancel
 * and Retry buttons. The work delegate runs on the worker; progress reports copy the worker's
 * status and detail text into the labels. The completion handler sets the status line, toggles the
 * buttons through SetRunningState, and may close the form. Both constructors with a job must run
 * before RunWork or StartWork, because they create the worker and attach its handlers.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

/// <summary>
/// Only the constructors that take a job create the worker; with the parameterless one, the worker
/// field stays null.
/// </summary>
public class ProgressForm : Form
{
    /// <summary>
    /// For the work handler, returning false marks the run as cancelled. The completed handler's
    /// return value is ignored.
    /// </summary>
    public delegate bool JobFilter(CancellableWorker worker);
    private delegate void TextUpdater(string text);
    private CancellableWorker worker;
    private ProgressForm.JobFilter workHandler;
    private ProgressForm.JobFilter completedHandler;
    /// <summary>
    /// Read after a successful run: closes the form instead of focusing it.
    /// </summary>
    private bool closeOnComplete;
    private IContainer components;
    private ProgressBar progressBar;
    private Label headerLabel;
    private Label detailLabel;
    private Label statusLabel;
    private Button retryButton;
    private Button cancelButton;
    private Panel bottomPanel;
    private string busyMessage = StringTable.GetString(10498);
    private string cancellingMessage = StringTable.GetString(10694);
    public ProgressForm() => this.InitializeComponent();
    public ProgressForm(ProgressForm.JobFilter work, string title) : this(work, title, ConstantTable.GetInt32(0) != 0) { }
    public ProgressForm(ProgressForm.JobFilter work, string title, bool closeWhenDone) : this(work, null, title, closeWhenDone) { }

    /// <summary>
    /// Replaces both field-initialized messages with other table strings. It also places the form
    /// at the bottom-left of its screen's working area. For example, with a working-area bottom of
    /// 1040 and a form height of 150, the top edge lands at 890.
    /// </summary>
    public ProgressForm(ProgressForm.JobFilter work, ProgressForm.JobFilter completed, string title, bool closeWhenDone)
    {
        Rectangle workingArea;
        busyMessage = StringTable.GetString(10644);
        cancellingMessage = StringTable.GetString(10840);
        closeOnComplete = closeWhenDone;
        this.InitializeComponent();
        StartPosition = (FormStartPosition)ConstantTable.GetInt32(0);
        Text = title;
        workingArea = Screen.GetWorkingArea(this);

        int num = workingArea.Left;
        int bottom = workingArea.Bottom;
        Size size = Size;
        Location = new Point(num, bottom - size.Height);
        headerLabel.Text = "";
        detailLabel.Text = "";
        workHandler = work;
        completedHandler = completed;
        worker = new CancellableWorker();
        worker.WorkerReportsProgress = ConstantTable.GetInt32(1) != 0;
        worker.WorkerSupportsCancellation = ConstantTable.GetInt32(1) != 0;
        worker.ProgressChanged += new ProgressChangedEventHandler(this.Worker_ProgressChanged);
        worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
        worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
    }

    protected override bool ShowWithoutActivation => ConstantTable.GetInt32(1) != 0;

    /// <summary>
    /// Safe to set from the worker thread: when the label needs invoking, the setter marshals the
    /// write through Invoke onto the UI thread.
    /// </summary>
    public string Detail
    {
        get => detailLabel.Text;
        set
        {
            if (!detailLabel.InvokeRequired)
            {
                this.SetDetailText(value);
            }
            else
            {
                TextUpdater method = new TextUpdater(this.SetDetailText);
                object[] args = new object[ConstantTable.GetInt32(1)];
                args[ConstantTable.GetInt32(0)] = value;
                this.Invoke(method, args);
            }
        }
    }

    public string Header
    {
        get => headerLabel.Text;
        set
        {
            if (!headerLabel.InvokeRequired)
            {
                this.SetHeaderText(value);
            }
            else
            {
                TextUpdater method = new TextUpdater(this.SetHeaderText);
                object[] args = new object[ConstantTable.GetInt32(1)];
                args[ConstantTable.GetInt32(0)] = value;
                this.Invoke(method, args);
            }
        }
    }

    /// <summary>
    /// Any later SetRunningState call rewrites MarqueeAnimationSpeed from its own table constants.
    /// </summary>
    public void StartMarquee()
    {
        progressBar.Style = (ProgressBarStyle)ConstantTable.GetInt32(5);
        progressBar.MarqueeAnimationSpeed = ConstantTable.GetInt32(14);
    }

    private void SetDetailText(string text) => detailLabel.Text = text;

    private void SetHeaderText(string text) => headerLabel.Text = text;

    /// <summary>
    /// Stores the data in the worker's Tag so the job can read it back from the worker it receives.
    /// </summary>
    public void SetJobData(object data) => worker.Tag = data;

    /// <summary>
    /// When visible, the form is shown owned by the main window, and pending messages are pumped so
    /// it paints before the worker starts.
    /// </summary>
    public void RunWork(bool hidden)
    {
        if (!hidden)
        {
            Show(ServiceLocator.MainWindow);
            Application.DoEvents();
        }

        worker.RunWorkerAsync();
    }

    public void StartWork() => this.RunWork(ConstantTable.GetInt32(0) != 0);

    /// <summary>
    /// Whatever the handler throws is not caught here and is left to the worker.
    /// </summary>
    private void Worker_DoWork(object sender, DoWorkEventArgs e)
    {
        if (!workHandler(sender as CancellableWorker))
        {
            e.Cancel = ConstantTable.GetInt32(1) != 0;
        }
    }

    /// <summary>
    /// Cancelled and failed runs set a status, update the buttons, and return early. Only a
    /// successful run calls the completed handler, fills the bar, and then either closes or focuses
    /// the form.
    /// </summary>
    private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        if (!e.Cancelled)
        {
            Exception error = e.Error;
            if (error == null)
            {
                if (completedHandler != null)
                {
                    completedHandler(sender as CancellableWorker);
                }
                statusLabel.Text = StringTable.GetString(10964);
                this.SetRunningState(ConstantTable.GetInt32(0) != 0);
            }
            else
            {
                // Newlines in the exception message are replaced with a table string before it
                // goes on the status label.
                statusLabel.Text = StringTable.GetString(10785) + e.Error.Message.ToString().Replace(Environment.NewLine, StringTable.GetString(10809));
                TraceLog.LogException(StringTable.GetString(10811), sender.ToString() + StringTable.GetString(10970) + e.ToString(), e.Error);
                this.SetRunningState(ConstantTable.GetInt32(0) != 0);
                return;
            }
        }
        else
        {
            statusLabel.Text = StringTable.GetString(10798);
            this.SetRunningState(ConstantTable.GetInt32(0) != 0);
            return;
        }
        progressBar.Value = progressBar.Maximum;
        if (closeOnComplete)
        {
            Close();
            return;
        }

        Focus();
    }

    /// <summary>
    /// Only non-empty worker messages overwrite the labels, so an empty one keeps the previous
    /// text.
    /// </summary>
    private void Worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        progressBar.Value = e.ProgressPercentage;
        if (!string.IsNullOrEmpty(worker.StatusMessage))
        {
            Header = worker.StatusMessage;
        }

        if (!string.IsNullOrEmpty(worker.DetailMessage))
        {
            Detail = worker.DetailMessage;
        }
    }

    /// <summary>
    /// A retry is refused while a cancel request is still pending, and the cancelling message is
    /// shown instead.
    /// </summary>
    private void RetryButton_Click(object sender, EventArgs e)
    {
        if (worker.CancellationPending)
        {
            MessageBox.Show(cancellingMessage, StringTable.GetString(10990), (MessageBoxButtons)ConstantTable.GetInt32(0), (MessageBoxIcon)ConstantTable.GetInt32(61));
            return;
        }

        worker.RunWorkerAsync();
        progressBar.Value = ConstantTable.GetInt32(0);
        this.SetRunningState(ConstantTable.GetInt32(1) != 0);
        statusLabel.Text = StringTable.GetString(11002);
    }

    /// <summary>
    /// Runs only when no cancel is pending. The command-level cancel comes before the standard
    /// CancelAsync request.
    /// </summary>
    private void CancelButton_Click(object sender, EventArgs e)
    {
        if (!worker.CancellationPending)
        {
            worker.CancelCommand();
            worker.CancelAsync();
            this.SetRunningState(ConstantTable.GetInt32(0) != 0);
            statusLabel.Text = StringTable.GetString(10895);
            return;
        }

        return;
    }

    /// <summary>
    /// The Cancel button's visibility follows the flag directly, while Retry's comes from comparing
    /// the flag with a table constant. Both buttons share one location, so only the visible one is
    /// seen.
    /// </summary>
    private void SetRunningState(bool running)
    {
        retryButton.Visible = (running ? 1 : 0) == ConstantTable.GetInt32(0);
        cancelButton.Visible = running;
        if (running)
        {
            cancelButton.Focus();
            progressBar.MarqueeAnimationSpeed = ConstantTable.GetInt32(14);
            return;
        }

        retryButton.Focus();
        progressBar.Value = progressBar.Minimum;
        progressBar.MarqueeAnimationSpeed = ConstantTable.GetInt32(0);
    }

    /// <summary>
    /// While the worker is busy, closing is blocked in two cases. With Cancel visible, the busy
    /// message is shown. With Cancel and Retry both hidden, the cancelling message is shown.
    /// Otherwise the close goes ahead.
    /// </summary>
    private void ProgressForm_FormClosing(object sender, FormClosingEventArgs e)
    {
        if (worker.IsBusy)
        {
            if (!cancelButton.Visible)
            {
                if (worker.IsBusy && !retryButton.Visible)
                {
                    MessageBox.Show(cancellingMessage, StringTable.GetString(10882), (MessageBoxButtons)ConstantTable.GetInt32(0), (MessageBoxIcon)ConstantTable.GetInt32(61));
                    e.Cancel = ConstantTable.GetInt32(1) != 0;
                }
                return;
            }
            MessageBox.Show(busyMessage, StringTable.GetString(10882), (MessageBoxButtons)ConstantTable.GetInt32(0), (MessageBoxIcon)ConstantTable.GetInt32(61));
            e.Cancel = ConstantTable.GetInt32(1) != 0;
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
    /// Builds the controls, adds them to the form, and wires the button clicks and FormClosing.
    /// Retry and Cancel get identical locations and sizes, so SetRunningState's visibility toggling
    /// decides which one appears.
    /// </summary>
    private void InitializeComponent()
    {
        progressBar = new ProgressBar();
        headerLabel = new Label();
        detailLabel = new Label();
        statusLabel = new Label();
        retryButton = new Button();
        cancelButton = new Button();
        bottomPanel = new Panel();
        SuspendLayout();
        progressBar.Anchor = (AnchorStyles)ConstantTable.GetInt32(62);
        progressBar.ForeColor = SystemColors.ControlText;
        progressBar.Location = new Point(ConstantTable.GetInt32(63), ConstantTable.GetInt32(64));
        progressBar.Margin = new Padding(ConstantTable.GetInt32(5));
        progressBar.Name = StringTable.GetString(10926);
        progressBar.Size = new Size(ConstantTable.GetInt32(65), ConstantTable.GetInt32(66));
        progressBar.TabIndex = ConstantTable.GetInt32(47);
        headerLabel.Anchor = (AnchorStyles)ConstantTable.GetInt32(9);
        headerLabel.AutoSize = ConstantTable.GetInt32(1) != 0;
        headerLabel.ForeColor = SystemColors.ControlText;
        headerLabel.Location = new Point(ConstantTable.GetInt32(18), ConstantTable.GetInt32(67));
        headerLabel.Margin = new Padding(ConstantTable.GetInt32(5), ConstantTable.GetInt32(0), ConstantTable.GetInt32(5), ConstantTable.GetInt32(0));
        headerLabel.Name = StringTable.GetString(10914);
        headerLabel.Size = new Size(ConstantTable.GetInt32(68), ConstantTable.GetInt32(9));
        headerLabel.TabIndex = ConstantTable.GetInt32(12);
        headerLabel.Text = StringTable.GetString(10931);
        detailLabel.Anchor = (AnchorStyles)ConstantTable.GetInt32(9);
        detailLabel.AutoSize = ConstantTable.GetInt32(1) != 0;
        detailLabel.ForeColor = SystemColors.ControlText;
        detailLabel.Location = new Point(ConstantTable.GetInt32(18), ConstantTable.GetInt32(47));
        detailLabel.Margin = new Padding(ConstantTable.GetInt32(5), ConstantTable.GetInt32(0), ConstantTable.GetInt32(5), ConstantTable.GetInt32(0));
        detailLabel.Name = StringTable.GetString(11075);
        detailLabel.Size = new Size(ConstantTable.GetInt32(69), ConstantTable.GetInt32(9));
        detailLabel.TabIndex = ConstantTable.GetInt32(11);
        detailLabel.Text = StringTable.GetString(11091);
        statusLabel.Anchor = (AnchorStyles)ConstantTable.GetInt32(62);
        statusLabel.ForeColor = SystemColors.ControlText;
        statusLabel.Location = new Point(ConstantTable.GetInt32(18), ConstantTable.GetInt32(55));
        statusLabel.Margin = new Padding(ConstantTable.GetInt32(5), ConstantTable.GetInt32(0), ConstantTable.GetInt32(5), ConstantTable.GetInt32(0));
        statusLabel.Name = StringTable.GetString(11106);
        statusLabel.Size = new Size(ConstantTable.GetInt32(70), ConstantTable.GetInt32(71));
        statusLabel.TabIndex = ConstantTable.GetInt32(22);
        statusLabel.Text = StringTable.GetString(11124);
        retryButton.Anchor = (AnchorStyles)ConstantTable.GetInt32(47);
        retryButton.BackColor = SystemColors.Control;
        retryButton.FlatAppearance.BorderColor = Color.Black;
        retryButton.Font = new Font(StringTable.GetString(11017), ConstantTable.GetSingle(3), (FontStyle)ConstantTable.GetInt32(0), (GraphicsUnit)ConstantTable.GetInt32(4), (byte)ConstantTable.GetInt32(48));
        retryButton.ForeColor = SystemColors.ControlText;
        retryButton.Location = new Point(ConstantTable.GetInt32(72), ConstantTable.GetInt32(73));
        retryButton.Margin = new Padding(ConstantTable.GetInt32(5));
        retryButton.Name = StringTable.GetString(11028);
        retryButton.Size = new Size(ConstantTable.GetInt32(51), ConstantTable.GetInt32(52));
        retryButton.TabIndex = ConstantTable.GetInt32(1);
        retryButton.Text = StringTable.GetString(11049);
        retryButton.UseVisualStyleBackColor = (ConstantTable.GetInt32(0) != 0);
        retryButton.Click += new EventHandler(this.RetryButton_Click);
        cancelButton.Anchor = (AnchorStyles)ConstantTable.GetInt32(47);
        cancelButton.BackColor = SystemColors.Control;
        cancelButton.FlatAppearance.BorderColor = Color.Black;
        cancelButton.Font = new Font(StringTable.GetString(11017), ConstantTable.GetSingle(3), (FontStyle)ConstantTable.GetInt32(0), (GraphicsUnit)ConstantTable.GetInt32(4), (byte)ConstantTable.GetInt32(48));
        cancelButton.ForeColor = SystemColors.ControlText;
        cancelButton.Location = new Point(ConstantTable.GetInt32(72), ConstantTable.GetInt32(73));
        cancelButton.Margin = new Padding(ConstantTable.GetInt32(5));
        cancelButton.Name = StringTable.GetString(11041);
        cancelButton.Size = new Size(ConstantTable.GetInt32(51), ConstantTable.GetInt32(52));
        cancelButton.TabIndex = ConstantTable.GetInt32(0);
        cancelButton.Text = StringTable.GetString(11067);
        cancelButton.UseVisualStyleBackColor = (ConstantTable.GetInt32(0) != 0);
        cancelButton.Click += new EventHandler(this.CancelButton_Click);
        bottomPanel.BackColor = Color.FromArgb(ConstantTable.GetInt32(0), ConstantTable.GetInt32(19), ConstantTable.GetInt32(20));
        bottomPanel.Dock = (DockStyle)ConstantTable.GetInt32(5);
        bottomPanel.ForeColor = SystemColors.ControlText;
        bottomPanel.Location = new Point(ConstantTable.GetInt32(0), ConstantTable.GetInt32(74));
        bottomPanel.Margin = new Padding(ConstantTable.GetInt32(5));
        bottomPanel.Name = StringTable.GetString(11056);
        bottomPanel.Size = new Size(ConstantTable.GetInt32(75), ConstantTable.GetInt32(11));
        bottomPanel.TabIndex = ConstantTable.GetInt32(32);
        AutoScaleDimensions = new SizeF(ConstantTable.GetSingle(1), ConstantTable.GetSingle(2));
        AutoScaleMode = (AutoScaleMode)ConstantTable.GetInt32(1);
        ClientSize = new Size(ConstantTable.GetInt32(75), ConstantTable.GetInt32(76));
        Controls.Add(bottomPanel);
        Controls.Add(statusLabel);
        Controls.Add(detailLabel);
        Controls.Add(headerLabel);
        Controls.Add(progressBar);
        Controls.Add(cancelButton);
        Controls.Add(retryButton);
        FormBorderStyle = (FormBorderStyle)ConstantTable.GetInt32(22);
        Margin = new Padding(ConstantTable.GetInt32(5));
        MinimumSize = new Size(ConstantTable.GetInt32(77), ConstantTable.GetInt32(78));
        Name = StringTable.GetString(11209);
        Opacity = ConstantTable.GetDouble(0);
        ShowIcon = (ConstantTable.GetInt32(0) != 0);
        StartPosition = (FormStartPosition)ConstantTable.GetInt32(0);
        Text = StringTable.GetString(11230);
        FormClosing += new FormClosingEventHandler(this.ProgressForm_FormClosing);
        ResumeLayout((ConstantTable.GetInt32(0) != 0));
        PerformLayout();
    }
}
