using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

/// <summary>
/// Class: Form to run a long process in a background worker while showing its progress
/// </summary>
public class ProgressForm : Form
{
   private QueryWorker _bkgw;
   private ItemFilter _aWorker; // delegate for the worker
   private ItemFilter _aCompleteMethod;
   private bool _closeOnComplete;
   private System.ComponentModel.IContainer components;
   private System.Windows.Forms.ProgressBar _pbr;
   private System.Windows.Forms.Label _lblProgressMsg;
   private System.Windows.Forms.Label _lblItemMsg;
   private System.Windows.Forms.Label _lblRunSummary;
   private Button _btnStop;
   private Button _btnClose;
   private System.Windows.Forms.Panel _p3Dlineblue;

   private string cCloseConfirmMsg = "trvwundocheckout has been running.  Are you sure you want to cancel processing trvwundocheckout?";
   private string cStopConfirmMsg = "The Undo-Checkout process has been running.  If you cancel, the process will stop but any undos already completed will remain undone.  The remaining undos will have to be done manually.\r\n\r\nAre you sure you want to cancel?";

   public ProgressForm() : base()
   {
      InitializeComponent();
   }

   /// <summary>
   /// Method: Constructor
   /// Parameters: aWorker - Delegate to do the work, CloseMessage - Title of the form
   /// Return: Nil
   /// </summary>
   public ProgressForm(ItemFilter aWorker, string CloseMessage) : this(aWorker, CloseMessage, false)
   {
   } // End of Method

   /// <summary>
   /// Method: Constructor overload
   /// Parameters: aWorker - Delegate to do the work, CloseMessage - Title of the form, closeOnComplete - whether to close the form when the work completes
   /// Return: Nil
   /// </summary>
   public ProgressForm(ItemFilter aWorker, string CloseMessage, bool closeOnComplete) : this(aWorker, null, CloseMessage, closeOnComplete)
   {
   } // End of Method

   /// <summary>
   /// Method: Constructor overload
   /// Parameters: aWorker - Delegate to do the work, aComplete - Delegate - to be run when worker completes, CloseMessage - Title of the form, closeOnComplete - whether to close the form when the work completes
   /// Return: Nil
   /// </summary>
   public ProgressForm(ItemFilter aWorker, ItemFilter aComplete, string CloseMessage, bool closeOnComplete)
   {
      _closeOnComplete = closeOnComplete;
      InitializeComponent();

      this.StartPosition = FormStartPosition.Manual;
      this.Text = CloseMessage;
      // This must follow InitializeComponent, because it uses the form's designed size. The form
      // is placed at the bottom-left corner of the working area of the screen it is on.
      System.Drawing.Rectangle area = System.Windows.Forms.Screen.GetWorkingArea(this);
      this.Location = new System.Drawing.Point(area.Left, area.Bottom - this.Size.Height);
      this._lblProgressMsg.Text = "";
      this._lblItemMsg.Text = "";

      _aWorker = aWorker;
      _aCompleteMethod = aComplete;
      _bkgw = new QueryWorker();
      _bkgw.WorkerReportsProgress = true;
      _bkgw.WorkerSupportsCancellation = true;
      _bkgw.ProgressChanged += new ProgressChangedEventHandler(bkgw_UpdateProgress);
      _bkgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bkgw_Completed);
      _bkgw.DoWork += new DoWorkEventHandler(_bkgw_DoWork);
   } // End of Method to Create ProgressForm

   /// <summary>
   /// The form is shown without taking focus away from the window that was active.
   /// </summary>
   protected override bool ShowWithoutActivation
   {
      get
      {
         return true;
      }
   } // End of Property to Return Whether to Show Without Activation

   /// <summary>
   /// Property: To Set Subtitle message 
   /// Return: Nil
   /// This Property to set Subtitle message 
   /// </summary>
   public string SubtitleText
   {
      get
      {
         return _lblProgressMsg.Text;
      }
      set
      {
         // Invoke blocks the calling thread until the UI thread has set the label, so a caller off
         // the UI thread sees the new text once the setter returns.
         if (_lblProgressMsg.InvokeRequired) {
            StatusSetter d = new StatusSetter(this.SetProgressMsg);
            this.Invoke(d, new object[] { value });
            return;
         }
         this.SetProgressMsg(value);
      }
   } // end of Property to Set Subtitle message

   /// <summary>
   /// Property: To Set message 
   /// Return: Nil
   /// This Property to set message 
   /// </summary>
   public string MessageText
   {
      get
      {
         return this._lblItemMsg.Text;
      }
      set
      {
         if (this._lblItemMsg.InvokeRequired) {
            StatusSetter d = new StatusSetter(this.SetItemMsg);
            this.Invoke(d, new object[] { value });
            return;
         }
         this.SetItemMsg(value);
      }
   } // end of Property to Set message

   /// <summary>
   /// Method: Set the progress Bar style to marquee
   /// Return: Nil
   /// </summary>
   public void StartMarquee()
   {
      _pbr.Style = ProgressBarStyle.Marquee;
      _pbr.MarqueeAnimationSpeed = 35;
   } // End of Method to set the progress Bar style

   /// <summary>
   /// Method: Set the subtitle label text
   /// Return: Nil
   /// </summary>
   private void SetProgressMsg(string msg)
   {
      this._lblProgressMsg.Text = msg;
   } // End of Method to set the subtitle label text

   /// <summary>
   /// Method: Set the message label text
   /// Return: Nil
   /// </summary>
   private void SetItemMsg(string msg)
   {
      this._lblItemMsg.Text = msg;
   } // End of Method to set the message label text

   /// <summary>
   /// Method: To set the worker argument
   /// Parameters: arg -  a parameter that can be used inside the worker
   /// Return: Nil
   /// </summary>
   public void SetWorkArgument(object arg)
   {
      // The worker delegate gets the worker as its argument, so it can read this value back from
      // Tag.
      _bkgw.Tag = arg;
   } // end of Method to set the worker argument

   /// <summary>
   /// This passes false, so the progress window is still shown.
   /// </summary>
   public void StartWorkerSilently()
   {
      StartWorker(false);
   } // end of Method to Run Worker

   /// <summary>
   /// Method: Run the worker via the RunWorkerAsync()
   /// Parameters - noProgressUi - true to not show the progress UI
   /// Return: Nil
   /// </summary>
   public void StartWorker(bool noProgressUi)
   {
      // When noProgressUi is true the form is never shown, but progress and completion still
      // update its controls.
      if (!noProgressUi) {
         Show(SharedServices.MainShellWindow);
         // Pumping messages once lets the form paint before the work starts.
         System.Windows.Forms.Application.DoEvents();
      }
      _bkgw.RunWorkerAsync();
   } // end of Method to run the worker

   /// <summary>
   /// Method: Handle the work
   /// Parameters: sender - original source, e - Event Data for work requested event
   /// Return: Nil
   /// </summary>
   private void _bkgw_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
   {
      // A false return from the work delegate marks the run as cancelled, so the completion
      // handler shows "Cancelled" rather than a failure. An exception thrown by the delegate
      // reaches the completion handler as e.Error instead.
      if (_aWorker(sender as QueryWorker) == false)
      {
         e.Cancel = true;
         return;
      }
   } // End of method to handle the work

   /// <summary>
   /// Method: To Handle the complete of the worker 
   /// Parameters: sender - original sender, e - event data for work completed
   /// Return: Nil
   /// </summary>
   private void bkgw_Completed(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
   {
      // Cancellation is checked before errors, so a cancelled run never shows "Fail". The
      // completion delegate runs only when the run neither cancelled nor failed.
      if (e.Cancelled)
      { // The process had been cancelled.
         _lblRunSummary.Text = "Cancelled";
         SetButtons(false);
         return;
      }
      else if (e.Error != null)
      { // The process has run into an error
         // Newlines are folded into spaces so a multi-line message stays on the single summary
         // line.
         _lblRunSummary.Text = "Fail: " + e.Error.Message.ToString().Replace(System.Environment.NewLine, " ");
         SetButtons(false);
         // The sender and event args are logged along with the exception, because the label shows
         // only the message.
         TraceLogger.LogException("ProgressForm", sender.ToString() + "\r\n" + e.ToString(), e.Error);
         return;
      }

      // Completed Successfully.
      if (_aCompleteMethod != null) {
         // This runs before the summary text and button reset, so the delegate sees the form still
         // in its running state.
         _aCompleteMethod(sender as QueryWorker);
      }
      _lblRunSummary.Text = "Completed Successfully";
      SetButtons(false);
      // SetButtons(false) resets the bar to Minimum, so this has to come after it for a successful
      // run to end with a full bar.
      _pbr.Value = _pbr.Maximum;

      if (_closeOnComplete)
      {
         // With closeOnComplete set, the form closes only on success. Cancelled and failed runs
         // return early and leave the form open with the summary.
         Close();
      }
      else
      {
         this.Focus();
      }
   } // End of Method to Handle Completion of Work - Worker Completed

   /// <summary>
   /// Method: To Handle the progress change event of the worker
   /// Parameters: sender - original sender,  e - event data for Progress updates during run of the worker
   /// Return: Nil
   /// </summary>
   private void bkgw_UpdateProgress(object sender, System.ComponentModel.ProgressChangedEventArgs e)
   {
      // The percentage has to lie between the bar's Minimum and Maximum, or setting Value throws.
      _pbr.Value = e.ProgressPercentage;
      // An empty or null status or caption keeps the previous label text instead of blanking it.
      if (!string.IsNullOrEmpty(_bkgw.StatusText)) { SubtitleText = _bkgw.StatusText; }
      if (!string.IsNullOrEmpty(_bkgw.Caption)) { MessageText = _bkgw.Caption; }
   } // End of Method to Handle Progress Change

   /// <summary>
   /// Method: To Handle the Stop button click, which runs the worker again
   /// Parameters: sender - original sender, e - Event Data
   /// Return: Nil
   /// </summary>
   private void btnStop_Click(object sender, System.EventArgs e)
   {
      if (this._bkgw.CancellationPending)
      {
         MessageBox.Show(cStopConfirmMsg, "SSMS Tools Pack", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         return;
      }
      else
      {
         _bkgw.RunWorkerAsync();
         _pbr.Value = 0;
         SetButtons(true);
         _lblRunSummary.Text = "Stopping the process...";
      }
   } // end if Method to Handle Stop Button Click

   /// <summary>
   /// Method: To Handle the Close button click, which cancels the worker
   /// Parameters: sender - original sender, e - Event Data
   /// Return: Nil
   /// </summary>
   private void btnClose_Click(object sender, System.EventArgs e)
   {
      if (this._bkgw.CancellationPending)
      {
         return;
      }
      else
      {
         // The worker's own command is cancelled before the cancellation request is raised. The
         // CancellationPending check above keeps a second click from repeating both calls.
         _bkgw.CancelCommand();
         _bkgw.CancelAsync();
         SetButtons(false);
         _lblRunSummary.Text = "Trying to stop the process...";
      }
   } // End of Method to Handle the Close Button Click event

   /// <summary>
   /// Method: To set the button visibility
   /// Parameter - ShowClose - whether to show close button
   /// Return: Nil
   /// </summary>
   private void SetButtons(bool ShowClose)
   {
      // True is the running state: only Done is shown and the marquee animates. False is the idle
      // state: only Stop is shown and the bar is reset.
      if (ShowClose)
      {
         _btnStop.Visible = false;
         _btnClose.Visible = true;
         _btnClose.Focus();
         _pbr.MarqueeAnimationSpeed = 35;
      }
      else
      {
         _btnStop.Visible = true;
         _btnClose.Visible = false;
         _btnStop.Focus();
         _pbr.Value = _pbr.Minimum;
         _pbr.MarqueeAnimationSpeed = 0;
      }
   } // end of Method to set the button visibility

   /// <summary>
   /// Method: To Handle the Closing event of Form
   /// Parameters: sender - trigger source, e - Event Data
   /// Return: Nil
   /// </summary>
   private void RunBkGForm_Closing(object sender, System.Windows.Forms.FormClosingEventArgs e)
   {
      // Closing is always allowed when no work is running.
      if (!_bkgw.IsBusy) { return; } // OK to close the form if no work is running

      // A visible Done button means the work is still running normally. A visible Stop button
      // while busy means a stop is already under way. Either way the close is refused.
      if (_btnClose.Visible)
      { // On going work. Show the message box.
         MessageBox.Show(cCloseConfirmMsg, "SSMS Tools Pack", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         e.Cancel = true;
      }
      else if (_bkgw.IsBusy && _btnStop.Visible)
      { // Work is being stopped.
         MessageBox.Show(cStopConfirmMsg, "SSMS Tools Pack", MessageBoxButtons.OK, MessageBoxIcon.Warning);
         e.Cancel = true;
      }
   } // End of Method to Handle Closing event of Form

   /// <summary>
   /// Method: To dispose objects used in form
   /// Parameters: disposing - whether disposal complete
   /// Return: Nil
   /// </summary>
   protected override void Dispose(bool disposing)
   {
      if (disposing && (components != null))
      {
         components.Dispose();
      }
      base.Dispose(disposing);
   } // end of Method to dispose objects

   /// <summary>
   /// Method: To initialize form components
   /// Return: Nil
   /// </summary>
   private void InitializeComponent()
   {
      _pbr = new System.Windows.Forms.ProgressBar();
      _lblProgressMsg = new System.Windows.Forms.Label();
      _lblItemMsg = new System.Windows.Forms.Label();
      _lblRunSummary = new System.Windows.Forms.Label();
      _btnStop = new System.Windows.Forms.Button();
      _btnClose = new System.Windows.Forms.Button();
      _p3Dlineblue = new System.Windows.Forms.Panel();
      SuspendLayout();
      // Progressbar1
      this._pbr.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this._pbr.ForeColor = SystemColors.ControlText;
      this._pbr.Location = new Point(13, 27);
      this._pbr.Margin = new System.Windows.Forms.Padding(2);
      this._pbr.Name = "_pbr";
      this._pbr.Size = new Size(633, 36);
      this._pbr.TabIndex = 10;
      // this._lblProgressMsg
      this._lblProgressMsg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._lblProgressMsg.AutoSize = true;
      this._lblProgressMsg.ForeColor = SystemColors.ControlText;
      this._lblProgressMsg.Location = new Point(16, 65);
      this._lblProgressMsg.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this._lblProgressMsg.Name = "_lblProgressMsg";
      this._lblProgressMsg.Size = new Size(80, 13);
      this._lblProgressMsg.TabIndex = 4;
      this._lblProgressMsg.Text = "Progress Msg";
      // lblItemMsg
      this._lblItemMsg.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      this._lblItemMsg.AutoSize = true;
      this._lblItemMsg.ForeColor = SystemColors.ControlText;
      this._lblItemMsg.Location = new Point(16, 10);
      this._lblItemMsg.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this._lblItemMsg.Name = "_lblItemMsg";
      this._lblItemMsg.Size = new Size(53, 13);
      this._lblItemMsg.TabIndex = 5;
      this._lblItemMsg.Text = "Item Msg";
      // _lblRunSummary
      this._lblRunSummary.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      this._lblRunSummary.ForeColor = SystemColors.ControlText;
      this._lblRunSummary.Location = new Point(16, 40);
      this._lblRunSummary.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
      this._lblRunSummary.Name = "_lblRunSummary";
      this._lblRunSummary.Size = new Size(602, 20);
      this._lblRunSummary.TabIndex = 6;
      this._lblRunSummary.Text = "Run Summary";
      // btnStop
      this._btnStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this._btnStop.BackColor = SystemColors.Control;
      this._btnStop.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this._btnStop.Font = new Font(@"Tahoma", (float)12.0f, (FontStyle)System.Drawing.FontStyle.Regular, (GraphicsUnit)System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._btnStop.ForeColor = SystemColors.ControlText;
      this._btnStop.Location = new Point(73, 86);
      this._btnStop.Margin = new System.Windows.Forms.Padding(2);
      this._btnStop.Name = "_btnStop";
      this._btnStop.Size = new Size(46, 39);
      this._btnStop.TabIndex = 1;
      this._btnStop.Text = "Stop";
      this._btnStop.UseVisualStyleBackColor = false;
      this._btnStop.Click += new EventHandler(this.btnStop_Click);
      // btnClose
      this._btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this._btnClose.BackColor = SystemColors.Control;
      this._btnClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
      this._btnClose.Font = new Font(@"Tahoma", (float)12.0f, (FontStyle)System.Drawing.FontStyle.Regular, (GraphicsUnit)System.Drawing.GraphicsUnit.Point, ((byte)0));
      this._btnClose.ForeColor = SystemColors.ControlText;
      this._btnClose.Location = new Point(73, 86);
      this._btnClose.Margin = new System.Windows.Forms.Padding(2);
      this._btnClose.Name = "_btnClose";
      this._btnClose.Size = new Size(46, 39);
      this._btnClose.TabIndex = 0;
      this._btnClose.Text = "Done";
      this._btnClose.UseVisualStyleBackColor = false;
      this._btnClose.Click += new EventHandler(btnClose_Click);
      // Panel1
      this._p3Dlineblue.BackColor = Color.FromArgb(0, 19, 20);
      this._p3Dlineblue.Dock = DockStyle.Bottom;
      this._p3Dlineblue.ForeColor = SystemColors.ControlText;
      this._p3Dlineblue.Location = new Point(0, 76);
      this._p3Dlineblue.Margin = new System.Windows.Forms.Padding(2);
      this._p3Dlineblue.Name = "_p3Dlineblue";
      this._p3Dlineblue.Size = new Size(658, 5);
      this._p3Dlineblue.TabIndex = 31;
      // Me
      this.AutoScaleDimensions = new System.Drawing.SizeF((float)6.0f, (float)13.0f);
      this.AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(658, 85);
      this.Controls.Add(this._p3Dlineblue);
      this.Controls.Add(this._lblRunSummary);
      this.Controls.Add(this._lblItemMsg);
      this.Controls.Add(this._lblProgressMsg);
      this.Controls.Add(this._pbr);
      this.Controls.Add(this._btnClose);
      this.Controls.Add(this._btnStop);
      this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
      this.Margin = new System.Windows.Forms.Padding(2);
      this.MinimumSize = new Size(440, 80);
      this.Name = "ProgressForm";
      this.Opacity = .95;
      this.ShowIcon = false;
      this.StartPosition = FormStartPosition.Manual;
      this.Text = "Form Header Text Goes Here";
      this.FormClosing += new FormClosingEventHandler(this.RunBkGForm_Closing);
      ResumeLayout(false);
      PerformLayout();
   } // End of Method to Initialize Form Components

   /// <summary>
   /// The bool result tells the form whether the work finished or should be reported as cancelled.
   /// </summary>
   public delegate bool ItemFilter(QueryWorker BkgWorker);
   private delegate void StatusSetter(string arg);
} // End of Class ProgressForm
