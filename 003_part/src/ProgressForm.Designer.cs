using System;
using System.Drawing;
using System.Windows.Forms;

public class ProgressForm : Form
{
  public delegate bool WorkPredicate(DatabaseWorker Package);
  private delegate void TextSetter(string text);

  DatabaseWorker backgroundWorker1;
  WorkPredicate PackageAction;
  WorkPredicate CompleteAction;
  bool SelectTopButton;
  string RunningMessage = "Please wait until the operation has finished.";
  string CancelPendingMessage = "Please wait until the operation has stopped.";

  private System.ComponentModel.IContainer components;
  private ProgressBar progressBar1;
  private Label StepLabel;
  private Label OverallLabel;
  private Label DetailsLabel;
  private Button MiddleButton;
  private Button TopButton;
  private Panel panel1;

  public ProgressForm()
  {
    InitializeComponent();
  }

  public ProgressForm(WorkPredicate Action, string ScreenName)
    : this(Action, ScreenName, false)
  {
  }

  public ProgressForm(WorkPredicate Action, string ScreenName, bool SelectTop)
    : this(Action, null, ScreenName, SelectTop)
  {
  }

  public ProgressForm(
    WorkPredicate Action, 
    WorkPredicate OnCompleteAction, 
    string ScreenName, 
    bool SelectTop)
  {
    InitializeComponent();
    PackageAction = Action;
    CompleteAction = OnCompleteAction;
    SelectTopButton = SelectTop;
    this.Text = ScreenName;

    Rectangle r = Screen.GetWorkingArea(this);
    Location = new Point(r.Left, r.Bottom - Size.Height);
    StartPosition = FormStartPosition.Manual;

    this.backgroundWorker1 = new DatabaseWorker();
    this.backgroundWorker1.WorkerReportsProgress = true;
    this.backgroundWorker1.WorkerSupportsCancellation = true;
    this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnDoWork);
    this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnProgressChanged);
    this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnRunWorkerCompleted);
    this.StepLabel.Text = "";
    this.OverallLabel.Text = "";
  }

  protected override bool ShowWithoutActivation
  {
    get { return true; }
  }
  public string MessageText
  {
    get { return OverallLabel.Text; }
    set 
    {
      if (OverallLabel.InvokeRequired == true)
      {
        var action = new TextSetter(__SetMessageText);
        this.Invoke(action, new object[] { value });
      }
      else
      {
        __SetMessageText(value);
      }
    }
  }
  public string StatusText
  {
    get { return StepLabel.Text; }
    set
    {
      if (StepLabel.InvokeRequired == true)
      {
        var action = new TextSetter(__SetStatusText);
        this.Invoke(action, new object[] { value });
      }
      else
      {
        __SetStatusText(value);
      }
    }
  }
  
  public void StartMarquee()
  {
    this.progressBar1.Style = ProgressBarStyle.Marquee;
    this.progressBar1.MarqueeAnimationSpeed = 15;
  }
  private void __SetMessageText(string text)
  {
    this.OverallLabel.Text = text;
  }
  private void __SetStatusText(string text)
  {
    this.StepLabel.Text = text;
  }
  public void SetWorkerArgument(object Parameter)
  {
    this.backgroundWorker1.Payload = Parameter;
  }
  public void RunWorker(bool WaitForClose)
  {
    if (WaitForClose == false)
    {
      this.Show(VsServices.MainShellWindow);
      Application.DoEvents();
    }
    backgroundWorker1.RunWorkerAsync();
  }
  public void Start()
  {
    this.RunWorker(false);
  }
  void OnDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
  {
    if (PackageAction(sender as DatabaseWorker) == true)
    {
      return; // Everything worked, just return
    }
    e.Cancel = true;
  }
  void OnRunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
  {
    if (e.Cancelled == true)
    {
      DetailsLabel.Text = "Closing...";
      this.SetFormForRunStatus(false);
      return;
    }
    if (e.Error != null)
    {
      DetailsLabel.Text = "Exception: " + e.Error.Message.ToString().Replace(Environment.NewLine, "  ");
      Logger.e("Exception", sender.ToString() + " Completed: " + e.ToString(), e.Error);
      this.SetFormForRunStatus(false);
      return;
    }
    // Call the completion action if we registered one
    if (CompleteAction != null)
    {
      CompleteAction(sender as DatabaseWorker);
    }

    DetailsLabel.Text = "Done";
    this.SetFormForRunStatus(false);
    this.progressBar1.Value = progressBar1.Maximum;

    if (SelectTopButton == true)
    {
      Close();
    }
    else
    {
      this.Focus();
    }
  }
  void OnProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
  {
    this.progressBar1.Value = e.ProgressPercentage;
    if (!string.IsNullOrEmpty(this.backgroundWorker1.Label))
    {
      this.StatusText = this.backgroundWorker1.Label;
    }
    if (!string.IsNullOrEmpty(this.backgroundWorker1.Title))
    {
      this.MessageText = this.backgroundWorker1.Title;
    }
  }
  void OnRetryClick(object sender, EventArgs e)
  {
    if (backgroundWorker1.CancellationPending == true)
    {
      MessageBox.Show(CancelPendingMessage, "Cancel Disabled", MessageBoxButtons.OK, MessageBoxIcon.Information);
      return;
    }

    this.backgroundWorker1.RunWorkerAsync();
    this.progressBar1.Value = 0;
    this.DetailsLabel.Text = "";
    this.SetFormForRunStatus(true);
  }
  void OnCancelClick(object sender, EventArgs e)
  {
    if (backgroundWorker1.CancellationPending == true)
    {
      return;
    }
    this.backgroundWorker1.CancelCommand();
    this.SetFormForRunStatus(false);
    this.backgroundWorker1.CancelAsync();
    DetailsLabel.Text = "Stopping...";
  }

  void SetFormForRunStatus(bool Running)
  {
    this.MiddleButton.Visible = Running == false;
    this.TopButton.Visible = Running;

    if (Running == true)
    {
      this.TopButton.Focus();
      this.progressBar1.MarqueeAnimationSpeed = 15;
      return;
    }

    this.MiddleButton.Focus();
    this.progressBar1.MarqueeAnimationSpeed = 0;
    this.progressBar1.Value = progressBar1.Minimum;
  }

  void OnFormClosing(object sender, FormClosingEventArgs e)
  {
    if (backgroundWorker1.IsBusy == false)
    {
      return;
    }

    if (TopButton.Visible == true)
    {
      MessageBox.Show(RunningMessage, "Stop and Close", MessageBoxButtons.OK, MessageBoxIcon.Information);
      e.Cancel = true;
      return;
    }

    if (backgroundWorker1.IsBusy == true && MiddleButton.Visible == true)
    {
      MessageBox.Show(CancelPendingMessage, "Stop and Close", MessageBoxButtons.OK, MessageBoxIcon.Information);
      e.Cancel = true;
    }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  #region Windows Form Designer generated code

  /// <summary>
  /// Required method for Designer support - do not modify
  /// the contents of this method with the code editor.
  /// </summary>
  private void InitializeComponent()
  {
    this.progressBar1 = new System.Windows.Forms.ProgressBar();
    this.StepLabel = new System.Windows.Forms.Label();
    this.OverallLabel = new System.Windows.Forms.Label();
    this.DetailsLabel = new System.Windows.Forms.Label();
    this.MiddleButton = new System.Windows.Forms.Button();
    this.TopButton = new System.Windows.Forms.Button();
    this.panel1 = new System.Windows.Forms.Panel();
    this.SuspendLayout();
    // 
    // progressBar1
    // 
    this.progressBar1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
    this.progressBar1.ForeColor = System.Drawing.SystemColors.ControlText;
    this.progressBar1.Location = new System.Drawing.Point(80, 23);
    this.progressBar1.Margin = new System.Windows.Forms.Padding(2);
    this.progressBar1.Name = "progressBar1";
    this.progressBar1.Size = new System.Drawing.Size(471, 27);
    this.progressBar1.TabIndex = 10;
    // 
    // StepLabel
    // 
    this.StepLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
    this.StepLabel.AutoSize = true;
    this.StepLabel.ForeColor = System.Drawing.SystemColors.ControlText;
    this.StepLabel.Location = new System.Drawing.Point(16, 23);
    this.StepLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.StepLabel.Name = "StepLabel";
    this.StepLabel.Size = new System.Drawing.Size(52, 5);
    this.StepLabel.TabIndex = 12;
    this.StepLabel.Text = "working...";
    // 
    // OverallLabel
    // 
    this.OverallLabel.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left)));
    this.OverallLabel.AutoSize = true;
    this.OverallLabel.ForeColor = System.Drawing.SystemColors.ControlText;
    this.OverallLabel.Location = new System.Drawing.Point(16, 10);
    this.OverallLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.OverallLabel.Name = "OverallLabel";
    this.OverallLabel.Size = new System.Drawing.Size(46, 5);
    this.OverallLabel.TabIndex = 15;
    this.OverallLabel.Text = "label2";
    // 
    // DetailsLabel
    // 
    this.DetailsLabel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
    this.DetailsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
    this.DetailsLabel.Location = new System.Drawing.Point(16, 12);
    this.DetailsLabel.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
    this.DetailsLabel.Name = "DetailsLabel";
    this.DetailsLabel.Size = new System.Drawing.Size(635, 33);
    this.DetailsLabel.TabIndex = 5;
    this.DetailsLabel.Text = "Details.";
    // 
    // TopButton
    // 
    this.TopButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.TopButton.BackColor = System.Drawing.SystemColors.Control;
    this.TopButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
    this.TopButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(63)));
    this.TopButton.ForeColor = System.Drawing.SystemColors.ControlText;
    this.TopButton.Location = new System.Drawing.Point(88, 85);
    this.TopButton.Margin = new System.Windows.Forms.Padding(2);
    this.TopButton.Name = "TopButton";
    this.TopButton.Size = new System.Drawing.Size(88, 28);
    this.TopButton.TabIndex = 0;
    this.TopButton.Text = "Abort";
    this.TopButton.UseVisualStyleBackColor = false;
    this.TopButton.Click += new System.EventHandler(this.OnCancelClick);
    // 
    // MiddleButton
    // 
    this.MiddleButton.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
    this.MiddleButton.BackColor = System.Drawing.SystemColors.Control;
    this.MiddleButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
    this.MiddleButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(63)));
    this.MiddleButton.ForeColor = System.Drawing.SystemColors.ControlText;
    this.MiddleButton.Location = new System.Drawing.Point(88, 85);
    this.MiddleButton.Margin = new System.Windows.Forms.Padding(2);
    this.MiddleButton.Name = "MiddleButton";
    this.MiddleButton.Size = new System.Drawing.Size(88, 28);
    this.MiddleButton.TabIndex = 1;
    this.MiddleButton.Text = "Retry";
    this.MiddleButton.UseVisualStyleBackColor = false;
    this.MiddleButton.Click += new System.EventHandler(this.OnRetryClick);
    // 
    // panel1
    // 
    this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(19)))), ((int)(((byte)(20)))));
    this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
    this.panel1.ForeColor = System.Drawing.SystemColors.ControlText;
    this.panel1.Location = new System.Drawing.Point(0, 95);
    this.panel1.Margin = new System.Windows.Forms.Padding(2);
    this.panel1.Name = "panel1";
    this.panel1.Size = new System.Drawing.Size(683, 15);
    this.panel1.TabIndex = 33;
    // 
    // ProgressForm
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.ClientSize = new System.Drawing.Size(683, 110);
    this.Controls.Add(this.panel1);
    this.Controls.Add(this.DetailsLabel);
    this.Controls.Add(this.OverallLabel);
    this.Controls.Add(this.StepLabel);
    this.Controls.Add(this.progressBar1);
    this.Controls.Add(this.TopButton);
    this.Controls.Add(this.MiddleButton);
    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
    this.Margin = new System.Windows.Forms.Padding(2);
    this.MinimumSize = new System.Drawing.Size(580, 110);
    this.Name = "ProgressModalForm";
    this.Opacity = 1D;
    this.ShowIcon = false;
    this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
    this.Text = "working...";
    this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
    this.ResumeLayout(false);
    this.PerformLayout();
  }

  #endregion
}
