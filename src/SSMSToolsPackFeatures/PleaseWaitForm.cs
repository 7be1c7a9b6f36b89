/*
 * Shows a borderless wait window centered on its parent that, once displayed, runs the supplied
 * callback with the stored message and flag, then closes itself. The constructor stores the
 * callback arguments before building the controls, and InitializeComponent subscribes the Shown
 * handler that uses them. Each method reports entry, exception and exit to its own AspectHelper
 * aspect, whose FlowBehavior decides whether an exception is swallowed, replaced or rethrown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

internal sealed class PleaseWaitForm : Form
{
  private WorkCallback callback;

  private string message;

  private bool callbackFlag;

  private IContainer components;

  private Panel mainPanel;

  private Panel bottomPanel;

  private Label pleaseWaitLabel;

  private Label headerLabel;

  private Label messageLabel;

  public PleaseWaitForm(WorkCallback callback, string message, bool callbackFlag)
  {
    Arguments<WorkCallback, string, bool> arguments = new Arguments<WorkCallback, string, bool>();
    arguments.Arg0 = callback;
    arguments.Arg1 = message;
    arguments.Arg2 = callbackFlag;
    MethodExecutionArgs eventArgs = new MethodExecutionArgs((object) null, (Arguments) arguments);
    AspectHelper.ConstructorAspect.OnEntry(eventArgs);
    try
    {
      this.message = message;
      this.callback = callback;
      this.callbackFlag = callbackFlag;
      InitializeComponent();
      this.messageLabel.Text = this.message;
    }
    catch (Exception ex)
    {
      eventArgs.Exception = ex;
      AspectHelper.ConstructorAspect.OnException(eventArgs);
      // Continue and Return swallow the exception and leave early; ThrowException throws whatever
      // the aspect placed in eventArgs.Exception; any other value rethrows the original with its
      // stack trace.
      switch (eventArgs.FlowBehavior)
      {
        case FlowBehavior.Continue:
        case FlowBehavior.Return:
          eventArgs.Exception = (Exception) null;
          return;
        case FlowBehavior.ThrowException:
          throw eventArgs.Exception;
        default:
          throw;
      }
    }
    finally
    {
      AspectHelper.ConstructorAspect.OnExit(eventArgs);
    }
  }

  private void PleaseWaitForm_Shown(object sender, EventArgs e)
  {
    Arguments<object, EventArgs> arguments = new Arguments<object, EventArgs>();
    arguments.Arg0 = sender;
    arguments.Arg1 = e;
    MethodExecutionArgs eventArgs = new MethodExecutionArgs((object) null, (Arguments) arguments);
    AspectHelper.PleaseWaitFormShownAspect.OnEntry(eventArgs);
    try
    {
      // The callback runs synchronously on the UI thread, so pumping messages first lets the form
      // paint, and pumping again afterwards handles pending messages before Close.
      Application.DoEvents();
      this.callback(this.message, this.callbackFlag);
      Application.DoEvents();
      Close();
    }
    catch (Exception ex)
    {
      eventArgs.Exception = ex;
      AspectHelper.PleaseWaitFormShownAspect.OnException(eventArgs);
      switch (eventArgs.FlowBehavior)
      {
        case FlowBehavior.Continue:
        case FlowBehavior.Return:
          eventArgs.Exception = (Exception) null;
          return;
        case FlowBehavior.ThrowException:
          throw eventArgs.Exception;
        default:
          throw;
      }
    }
    finally
    {
      AspectHelper.PleaseWaitFormShownAspect.OnExit(eventArgs);
    }
  }

  /// <summary>
  /// The designer container is disposed only on an explicit Dispose call, not from a finalizer.
  /// </summary>
  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (this.components != null)
        this.components.Dispose();
    }
    base.Dispose(disposing);
  }

  private void InitializeComponent()
  {
    MethodExecutionArgs eventArgs = new MethodExecutionArgs((object) null, Arguments.Empty);
    AspectHelper.InitializeComponentAspect.OnEntry(eventArgs);
    try
    {
      this.mainPanel = new Panel();
      this.bottomPanel = new Panel();
      this.pleaseWaitLabel = new Label();
      this.headerLabel = new Label();
      this.messageLabel = new Label();
      this.mainPanel.SuspendLayout();
      this.SuspendLayout();
      this.mainPanel.BorderStyle = BorderStyle.FixedSingle;
      this.mainPanel.Controls.Add(this.pleaseWaitLabel);
      this.mainPanel.Controls.Add(this.messageLabel);
      this.mainPanel.Controls.Add(this.headerLabel);
      this.mainPanel.Controls.Add(this.bottomPanel);
      this.mainPanel.Dock = DockStyle.Fill;
      this.mainPanel.Location = new Point(0, 0);
      this.mainPanel.Name = StringTable.fh(47060);
      this.mainPanel.Size = new Size(263, 302);
      this.mainPanel.TabIndex = 30;
      this.bottomPanel.BackColor = Color.FromArgb(0, 102, 103);
      this.bottomPanel.Dock = DockStyle.Bottom;
      this.bottomPanel.Location = new Point(0, 219);
      this.bottomPanel.Margin = new Padding(4);
      this.bottomPanel.Name = StringTable.fh(46941);
      this.bottomPanel.Size = new Size(488, 17);
      this.bottomPanel.TabIndex = 30;
      this.pleaseWaitLabel.Dock = DockStyle.Fill;
      this.pleaseWaitLabel.Font = new Font(StringTable.fh(46866), 18f, FontStyle.Bold, GraphicsUnit.Point, 0);
      this.pleaseWaitLabel.Location = new Point(0, 83);
      this.pleaseWaitLabel.Name = StringTable.fh(46857);
      this.pleaseWaitLabel.Size = new Size(488, 126);
      this.pleaseWaitLabel.TabIndex = 31;
      this.pleaseWaitLabel.Text = StringTable.fh(47069);
      this.pleaseWaitLabel.TextAlign = ContentAlignment.TopCenter;
      this.headerLabel.BackColor = Color.FromArgb(0, 102, 103);
      this.headerLabel.Dock = DockStyle.Top;
      this.headerLabel.Font = new Font(StringTable.fh(46866), 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.headerLabel.ForeColor = Color.White;
      this.headerLabel.Location = new Point(0, 0);
      this.headerLabel.Name = StringTable.fh(46223);
      this.headerLabel.Size = new Size(488, 83);
      this.headerLabel.TabIndex = 30;
      this.headerLabel.Text = StringTable.fh(46885);
      this.headerLabel.TextAlign = ContentAlignment.TopCenter;
      this.messageLabel.AutoEllipsis = true;
      this.messageLabel.BackColor = SystemColors.Control;
      this.messageLabel.Dock = DockStyle.Bottom;
      this.messageLabel.Font = new Font(StringTable.fh(46866), 8f, FontStyle.Regular, GraphicsUnit.Point, 0);
      this.messageLabel.ForeColor = SystemColors.ControlText;
      this.messageLabel.Location = new Point(0, 353);
      this.messageLabel.Name = StringTable.fh(46950);
      this.messageLabel.Size = new Size(488, 161);
      this.messageLabel.TabIndex = 30;
      this.messageLabel.TextAlign = ContentAlignment.TopCenter;
      this.AutoScaleDimensions = new SizeF(96f, 96f);
      this.AutoScaleMode = AutoScaleMode.Dpi;
      this.ClientSize = new Size(263, 302);
      this.Controls.Add(this.mainPanel);
      this.FormBorderStyle = FormBorderStyle.None;
      this.Name = StringTable.fh(46962);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = StringTable.fh(47086);
      this.Shown += new EventHandler(this.PleaseWaitForm_Shown);
      this.mainPanel.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    catch (Exception ex)
    {
      eventArgs.Exception = ex;
      AspectHelper.InitializeComponentAspect.OnException(eventArgs);
      switch (eventArgs.FlowBehavior)
      {
        case FlowBehavior.Continue:
        case FlowBehavior.Return:
          eventArgs.Exception = (Exception) null;
          return;
        case FlowBehavior.ThrowException:
          throw eventArgs.Exception;
        default:
          throw;
      }
    }
    finally
    {
      AspectHelper.InitializeComponentAspect.OnExit(eventArgs);
    }
  }

  /// <summary>
  /// Runs AspectHelper.Initialize once, before the first instance is built or any static member is
  /// used.
  /// </summary>
  static PleaseWaitForm()
  {
    AspectHelper.Initialize();
  }
}
