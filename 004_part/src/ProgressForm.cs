/*
 * Runs a caller-supplied WorkHandler on a DatabaseWorker in the background and shows its progress
 * in a small tool window. The constructor wires the worker's DoWork, ProgressChanged and
 * RunWorkerCompleted events to this form. Start optionally shows the form, then launches the
 * worker. The handler reports through the worker's Message and Caption, which are copied into the
 * labels. The completion callback shows a cancelled, failed or completed state and runs the
 * optional completed handler only on success.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class ProgressForm : Form
{
    private IContainer components;
    private ProgressBar progressBar;
    private Label labelBottom;
    private Label labelTop;
    private Label labelUpdate;
    private Button buttonCancel;
    private Button buttonClose;
    private Panel panelSolidLine;
    /// <summary>
    /// Shown when closing is attempted while the Close button is visible.
    /// </summary>
    private string cancelConfirmMessage = "Are you sure you wish to cancel this operation? (You might leave the database in an undefined and/or inconsistent state.)";
    /// <summary>
    /// Shown when cancellation is already pending, and when closing is attempted while the Cancel
    /// button is visible.
    /// </summary>
    private string cannotCancelMessage = "This operation cannot be cancelled.";
    private DatabaseWorker worker;
    private WorkHandler workHandler;
    private WorkHandler completedHandler;
    /// <summary>
    /// When true, only a successful run closes the form; a cancelled or failed run leaves it open.
    /// </summary>
    private bool closeWhenDone;

    public ProgressForm()
    {
        this.InitializeComponent();
    }

    public ProgressForm(WorkHandler work, string caption) : this(work, caption, false)
    {
    }

    public ProgressForm(WorkHandler work, string caption, bool closeWhenDone) : this(work, null, caption, closeWhenDone)
    {
    }

    /// <summary>
    /// InitializeComponent runs first so that base.Size holds the designer size used to place the
    /// form.
    /// </summary>
    public ProgressForm(WorkHandler work, WorkHandler completed, string caption, bool closeWhenDone)
    {
        this.InitializeComponent();
        this.completedHandler = completed;
        // Places the form's bottom edge on the working area's bottom. For example, a bottom of
        // 1040 and a height of 90 give a top of 950; StartPosition is Manual so this Location is
        // kept.
        Rectangle rectangle = Screen.GetWorkingArea(this);
        this.Location = new System.Drawing.Point(rectangle.Left, rectangle.Bottom - base.Size.Height);
        this.closeWhenDone = closeWhenDone;
        this.Detail = string.Empty;
        this.Status = string.Empty;
        this.worker = new DatabaseWorker();
        this.worker.ProgressChanged += new ProgressChangedEventHandler(this.OnProgressChanged);
        this.worker.DoWork += new DoWorkEventHandler(this.OnDoWork);
        this.worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);
        // Enables progress reports and cancellation requests, which OnProgressChanged and
        // OnCloseButtonClick depend on.
        this.worker.WorkerReportsProgress = true;
        this.worker.WorkerSupportsCancellation = true;
        this.workHandler = work;
        this.Text = caption;
        this.StartPosition = FormStartPosition.Manual;
    }

    public string Detail
    {
        get
        {
            return this.labelTop.Text;
        }
        set
        {
            // InvokeRequired is true when the work handler sets this from the worker thread.
            // Invoke then waits until the UI thread has applied the text.
            if (!this.labelTop.InvokeRequired)
            {
                this.SetDetailText(value);
            }
            else
            {
                StatusUpdater method = new StatusUpdater(this.SetDetailText);
                object[] args = new object[] { value };
                base.Invoke(method, args);
            }
        }
    }
    public string Status
    {
        get
        {
            return this.labelBottom.Text;
        }
        set
        {
            if (!this.labelBottom.InvokeRequired)
            {
                this.SetStatusText(value);
            }
            else
            {
                StatusUpdater method = new StatusUpdater(this.SetStatusText);
                object[] args = new object[] { value };
                base.Invoke(method, args);
            }
        }
    }
    /// <summary>
    /// Returning true lets the form appear without taking focus from the window that is active.
    /// </summary>
    protected override bool ShowWithoutActivation
    {
        get
        {
            return true;
        }
    }
    /// <summary>
    /// Runs on the worker thread. Returning false marks the run as cancelled.
    /// </summary>
    public delegate bool WorkHandler(DatabaseWorker worker);
    private delegate void StatusUpdater(string text);

    /// <summary>
    /// Call before Start; the bar then animates instead of showing a percentage.
    /// </summary>
    public void UseMarqueeStyle()
    {
        this.progressBar.Style = ProgressBarStyle.Marquee;
        this.progressBar.MarqueeAnimationSpeed = 100;
    }

    private void SetDetailText(string text)
    {
        this.labelTop.Text = text;
    }

    private void SetStatusText(string text)
    {
        this.labelBottom.Text = text;
    }

    /// <summary>
    /// Call before Start so the work handler can read the value from the worker's Data.
    /// </summary>
    public void SetData(object data)
    {
        this.worker.Data = data;
    }

    /// <summary>
    /// When hidden is false, DoEvents lets the form paint before the background work begins.
    /// </summary>
    public void Start(bool hidden)
    {
        if (!hidden)
        {
            base.Show(ServiceLocator.MainShellWindow);
            Application.DoEvents();
        }
        this.worker.RunWorkerAsync();
    }

    public void Start()
    {
        this.Start(false);
    }

    private void OnDoWork(object sender, DoWorkEventArgs e)
    {
        // A false result sets e.Cancel, so completion takes the Cancelled branch.
        if (!this.workHandler(sender as DatabaseWorker))
        {
            e.Cancel = true;
            return;
        }
    }

    private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
        // The cancelled case is checked before the error case, and the completed handler runs only
        // when neither applies.
        if (e.Cancelled)
        {
            this.labelUpdate.Text = ResourceStringLoader.GetString(31754);
            this.ShowCloseButton(false);
            return;
        }
        if (e.Error != null)
        {
            // Line breaks in the error text become spaces so the whole message stays on the label
            // after the fixed first line.
            this.labelUpdate.Text = "Operation failed; see error console for more information." + Environment.NewLine + e.Error.Message.ToString().Replace(Environment.NewLine, " ");
            this.ShowCloseButton(false);
            TraceLogger.LogException(ResourceStringLoader.GetString(31767), sender.ToString() + " : " + e.ToString(), e.Error);
            return;
        }
        if (this.completedHandler != null)
        {
            this.completedHandler(sender as DatabaseWorker);
        }
        this.labelUpdate.Text = "Operation completed.";
        this.ShowCloseButton(false);
        // ShowCloseButton(false) has just reset the bar to its minimum, so the bar is filled again
        // here to show success.
        this.progressBar.Value = this.progressBar.Maximum;
        if (this.closeWhenDone)
        {
            base.Close();
            return;
        }
        this.Focus();
    }

    private void OnProgressChanged(object sender, ProgressChangedEventArgs e)
    {
        // The designer sets no range, so the bar keeps 0 to 100. A percentage outside it makes the
        // Value setter throw.
        this.progressBar.Value = e.ProgressPercentage;
        // An empty Message or Caption keeps the previous label text.
        if (!string.IsNullOrEmpty(this.worker.Message))
        {
            this.Status = this.worker.Message;
        }
        if (!string.IsNullOrEmpty(this.worker.Caption))
        {
            this.Detail = this.worker.Caption;
        }
    }

    private void OnCancelButtonClick(object sender, EventArgs e)
    {
        if (this.worker.CancellationPending)
        {
            MessageBox.Show(this.cannotCancelMessage, "Too Late", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }
        this.worker.RunWorkerAsync();
        this.progressBar.Value = 0;
        this.ShowCloseButton(true);
        this.labelUpdate.Text = "Rerunning...";
    }

    /// <summary>
    /// A second click while cancellation is pending does nothing.
    /// </summary>
    private void OnCloseButtonClick(object sender, EventArgs e)
    {
        if (this.worker.CancellationPending)
        {
            return;
        }
        this.worker.CancelAndRelease();
        this.worker.CancelAsync();
        this.ShowCloseButton(false);
        this.labelUpdate.Text = "*Requested Cancellation*";
    }

    /// <summary>
    /// Both buttons share one location and size, so exactly one of them is visible. True shows
    /// Close and runs the marquee at speed 100; false shows Cancel, resets the bar to its minimum
    /// and stops the marquee.
    /// </summary>
    private void ShowCloseButton(bool visible)
    {
        this.buttonCancel.Visible = !visible;
        this.buttonClose.Visible = visible;
        if (!visible)
        {
            this.buttonCancel.Focus();
            this.progressBar.Value = this.progressBar.Minimum;
            this.progressBar.MarqueeAnimationSpeed = 0;
        }
        else
        {
            this.buttonClose.Focus();
            this.progressBar.MarqueeAnimationSpeed = 100;
        }
    }

    /// <summary>
    /// Closing proceeds only when the worker is idle. While it is busy, closing is refused with a
    /// message whichever button is showing.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        if (!this.worker.IsBusy)
        {
            return;
        }
        if (this.worker.IsBusy && this.buttonClose.Visible)
        {
            MessageBox.Show(this.cancelConfirmMessage, "Cancel Operation?", MessageBoxButtons.OK, MessageBoxIcon.Information);
            e.Cancel = true;
            return;
        }
        if (this.worker.IsBusy && this.buttonCancel.Visible)
        {
            MessageBox.Show(this.cannotCancelMessage, "Cancel Operation?", MessageBoxButtons.OK, MessageBoxIcon.Information);
            e.Cancel = true;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // InitializeComponent never assigns components, so this check guards against null.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.progressBar = new ProgressBar();
        this.labelBottom = new Label();
        this.labelTop = new Label();
        this.labelUpdate = new Label();
        this.buttonCancel = new Button();
        this.buttonClose = new Button();
        this.panelSolidLine = new Panel();
        base.SuspendLayout();
        this.progressBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.progressBar.ForeColor = SystemColors.ControlText;
        this.progressBar.Location = new System.Drawing.Point(9, 77);
        this.progressBar.Margin = new Padding(2);
        this.progressBar.Name = "progressBarReplicating";
        this.progressBar.Size = new Size(78, 79);
        this.progressBar.TabIndex = 10;
        this.labelBottom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.labelBottom.AutoSize = true;
        this.labelBottom.ForeColor = SystemColors.ControlText;
        this.labelBottom.Location = new System.Drawing.Point(7, 80);
        this.labelBottom.Margin = new Padding(2, 0, 2, 0);
        this.labelBottom.Name = "labelBottom";
        this.labelBottom.Size = new Size(81, 13);
        this.labelBottom.TabIndex = 12;
        this.labelBottom.Text = "0 of 0 Complete";
        this.labelTop.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
        this.labelTop.AutoSize = true;
        this.labelTop.ForeColor = SystemColors.ControlText;
        this.labelTop.Location = new System.Drawing.Point(7, 10);
        this.labelTop.Margin = new Padding(2, 0, 2, 0);
        this.labelTop.Name = "labelTop";
        this.labelTop.Size = new Size(48, 13);
        this.labelTop.TabIndex = 5;
        this.labelTop.Text = "Preparing";
        this.labelUpdate.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.labelUpdate.ForeColor = SystemColors.ControlText;
        this.labelUpdate.Location = new System.Drawing.Point(7, 70);
        this.labelUpdate.Margin = new Padding(2, 0, 2, 0);
        this.labelUpdate.Name = "labelUpdate";
        this.labelUpdate.Size = new Size(82, 83);
        this.labelUpdate.TabIndex = 6;
        this.labelUpdate.Text = "waiting to start";
        this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonCancel.BackColor = SystemColors.Control;
        this.buttonCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.buttonCancel.Font = new System.Drawing.Font("Segoe UI Semilight", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.buttonCancel.ForeColor = SystemColors.ControlText;
        this.buttonCancel.Location = new System.Drawing.Point(84, 85);
        this.buttonCancel.Margin = new Padding(2);
        this.buttonCancel.Name = "buttonCancel";
        this.buttonCancel.Size = new Size(66, 67);
        this.buttonCancel.TabIndex = 1;
        this.buttonCancel.Text = "Cancel";
        this.buttonCancel.UseVisualStyleBackColor = false;
        this.buttonCancel.Click += new EventHandler(this.OnCancelButtonClick);
        this.buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.buttonClose.BackColor = SystemColors.Control;
        this.buttonClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.buttonClose.Font = new System.Drawing.Font("Segoe UI Semilight", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.buttonClose.ForeColor = SystemColors.ControlText;
        this.buttonClose.Location = new System.Drawing.Point(84, 85);
        this.buttonClose.Margin = new Padding(2);
        this.buttonClose.Name = "buttonClose";
        this.buttonClose.Size = new Size(66, 67);
        this.buttonClose.TabIndex = 0;
        this.buttonClose.Text = "Close";
        this.buttonClose.UseVisualStyleBackColor = false;
        this.buttonClose.Click += new EventHandler(this.OnCloseButtonClick);
        this.panelSolidLine.BackColor = System.Drawing.Color.FromArgb(0, 19, 20);
        this.panelSolidLine.Dock = DockStyle.Bottom;
        this.panelSolidLine.ForeColor = SystemColors.ControlText;
        this.panelSolidLine.Location = new System.Drawing.Point(0, 86);
        this.panelSolidLine.Margin = new Padding(2);
        this.panelSolidLine.Name = "panelSolidLineDGColor";
        this.panelSolidLine.Size = new Size(87, 11);
        this.panelSolidLine.TabIndex = 33;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = AutoScaleMode.Font;
        base.ClientSize = new Size(87, 88);
        base.Controls.Add(this.panelSolidLine);
        base.Controls.Add(this.labelUpdate);
        base.Controls.Add(this.labelTop);
        base.Controls.Add(this.labelBottom);
        base.Controls.Add(this.progressBar);
        base.Controls.Add(this.buttonClose);
        base.Controls.Add(this.buttonCancel);
        base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
        base.Margin = new Padding(2);
        base.MinimumSize = new Size(89, 90);
        base.Name = "DialogSplash";
        base.Opacity = 1;
        base.ShowIcon = false;
        base.StartPosition = FormStartPosition.Manual;
        this.Text = "Processing";
        base.FormClosing += new FormClosingEventHandler(this.OnFormClosing);
        base.ResumeLayout(false);
        base.PerformLayout();
    }
}
