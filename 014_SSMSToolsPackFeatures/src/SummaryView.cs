/*
 * A summary control made of one bordered panel that holds a title label, a thin separator panel
 * and two text labels, filled in from an ItemSource<T> by Bind. The constructor builds the child
 * controls through InitializeComponent, so Bind can run only after construction. The constructor,
 * Bind and InitializeComponent each call the aspect's OnEntry first, OnException on failure and
 * OnExit in finally.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

public class SummaryView : UserControl
{
    private IContainer components;
    private Panel containerPanel;
    private Panel separatorPanel;
    private Label leftLabel;
    private Label rightLabel;
    private Label titleLabel;

    public SummaryView()
    {
        Arguments ___arguments = Arguments.Empty;
        MethodExecutionArgs ___aspectArgs = new MethodExecutionArgs(null, ___arguments);
        AdviceHolder35.SummaryViewConstructorAspect.OnEntry(___aspectArgs);
        try
        {
            InitializeComponent();
            AutoScaleMode = (AutoScaleMode)ResourceLookup.GetIntAt(0);
            Dock = (DockStyle)ResourceLookup.GetIntAt(25);
        }
        catch (Exception ex)
        {
            ___aspectArgs.Exception = ex;
            AdviceHolder35.SummaryViewConstructorAspect.OnException(___aspectArgs);
            // Continue and Return clear the exception and leave quietly, skipping the remaining
            // steps; ThrowException throws whatever exception the handler left on the args; any
            // other value rethrows the original.
            switch (___aspectArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    ___aspectArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw ___aspectArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHolder35.SummaryViewConstructorAspect.OnExit(___aspectArgs);
        }
    }

    public void Bind<T>(ItemSource<T> source)
    {
        Arguments<ItemSource<T>> ___arguments = new Arguments<ItemSource<T>>();
        ___arguments.Arg0 = source;
        MethodExecutionArgs ___aspectArgs = new MethodExecutionArgs(null, ___arguments);
        AdviceHolder35.SummaryViewBindAspect.OnEntry(___aspectArgs);
        try
        {
            // The title is set before it is centred because the label auto-sizes, so its Width
            // depends on the new text.
            titleLabel.Text = ResourceStringLoader.GetString(55586) + source.b;
            titleLabel.Left = (Width - titleLabel.Width) / ResourceLookup.GetIntAt(4);
            separatorPanel.BackColor = Color.FromArgb(ResourceLookup.GetIntAt(505));
            // Keeps a 4-pixel gap from the container's right edge, e.g. container width 449 and
            // label width 100 give Left 345.
            rightLabel.Left = containerPanel.Width - rightLabel.Width - 4;
            rightLabel.Text = ResourceStringLoader.GetString(55600) + source.i(source.e);
            // The cast throws if source is not a ReportBase<T>, and that exception goes to
            // OnException.
            leftLabel.Text = ResourceStringLoader.GetString(55614) + source.i(((ReportBase<T>)source).d);
        }
        catch (Exception ex)
        {
            ___aspectArgs.Exception = ex;
            AdviceHolder35.SummaryViewBindAspect.OnException(___aspectArgs);
            switch (___aspectArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    ___aspectArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw ___aspectArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHolder35.SummaryViewBindAspect.OnExit(___aspectArgs);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null) components.Dispose();
        base.Dispose(disposing);
    }

    /// <summary>
    /// Layout stays suspended while the children are sized and placed, then resumes once.
    /// </summary>
    private void InitializeComponent()
    {
        Arguments ___arguments = Arguments.Empty;
        MethodExecutionArgs ___aspectArgs = new MethodExecutionArgs(null, ___arguments);
        AdviceHolder35.SummaryViewInitializeAspect.OnEntry(___aspectArgs);
        try
        {
            containerPanel = new Panel();
            titleLabel = new Label();
            separatorPanel = new Panel();
            leftLabel = new Label();
            rightLabel = new Label();
            containerPanel.SuspendLayout();
            SuspendLayout();

            containerPanel.BackColor = SystemColors.Control;
            containerPanel.BorderStyle = BorderStyle.FixedSingle;
            containerPanel.Controls.Add(titleLabel);
            containerPanel.Controls.Add(separatorPanel);
            containerPanel.Controls.Add(leftLabel);
            containerPanel.Controls.Add(rightLabel);
            containerPanel.Dock = (DockStyle)ResourceLookup.GetIntAt(25);
            containerPanel.Location = new Point(ResourceLookup.GetIntAt(0), ResourceLookup.GetIntAt(0));
            containerPanel.Name = ResourceStringLoader.GetString(55715);
            containerPanel.Size = new Size(ResourceLookup.GetIntAt(449), ResourceLookup.GetIntAt(148));
            containerPanel.TabIndex = ResourceLookup.GetIntAt(499);

            titleLabel.Anchor = (AnchorStyles)ResourceLookup.GetIntAt(8);
            titleLabel.AutoSize = true;
            titleLabel.ForeColor = Color.Black;
            titleLabel.Location = new Point(ResourceLookup.GetIntAt(75), ResourceLookup.GetIntAt(133));
            titleLabel.Name = ResourceStringLoader.GetString(55731);
            titleLabel.Size = new Size(ResourceLookup.GetIntAt(329), ResourceLookup.GetIntAt(31));
            titleLabel.TabIndex = ResourceLookup.GetIntAt(168);
            titleLabel.Text = ResourceStringLoader.GetString(55807);
            titleLabel.TextAlign = (ContentAlignment)ResourceLookup.GetIntAt(43);

            separatorPanel.Anchor = (AnchorStyles)ResourceLookup.GetIntAt(31);
            separatorPanel.BackColor = SystemColors.Control;
            separatorPanel.BorderStyle = BorderStyle.FixedSingle;
            separatorPanel.Location = new Point(ResourceLookup.GetIntAt(45), ResourceLookup.GetIntAt(113));
            separatorPanel.Name = ResourceStringLoader.GetString(55757);
            separatorPanel.Size = new Size(ResourceLookup.GetIntAt(522), 4);
            separatorPanel.TabIndex = 1;

            leftLabel.AutoSize = true;
            leftLabel.ForeColor = Color.Black;
            leftLabel.Location = new Point(ResourceLookup.GetIntAt(8), ResourceLookup.GetIntAt(45));
            leftLabel.Name = ResourceStringLoader.GetString(55706);
            leftLabel.Size = new Size(ResourceLookup.GetIntAt(107), ResourceLookup.GetIntAt(31));
            leftLabel.TabIndex = ResourceLookup.GetIntAt(4);
            leftLabel.Text = ResourceStringLoader.GetString(55722);

            rightLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            rightLabel.ForeColor = Color.Black;
            rightLabel.Location = new Point(ResourceLookup.GetIntAt(256), ResourceLookup.GetIntAt(45));
            rightLabel.Name = ResourceStringLoader.GetString(55798);
            rightLabel.Size = new Size(ResourceLookup.GetIntAt(500), ResourceLookup.GetIntAt(31));
            rightLabel.TabIndex = 4;
            rightLabel.Text = ResourceStringLoader.GetString(55748);
            rightLabel.TextAlign = ContentAlignment.TopRight;

            AutoScaleDimensions = new SizeF(ResourceLookup.GetFloatAt(7), ResourceLookup.GetFloatAt(8));
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(containerPanel);
            ForeColor = Color.Black;
            Name = ResourceStringLoader.GetString(55760);
            Size = new Size(ResourceLookup.GetIntAt(449), ResourceLookup.GetIntAt(148));
            containerPanel.ResumeLayout(ResourceLookup.GetIntAt(0) != 0);
            containerPanel.PerformLayout();
            ResumeLayout(ResourceLookup.GetIntAt(0) != 0);
        }
        catch (Exception ex)
        {
            ___aspectArgs.Exception = ex;
            AdviceHolder35.SummaryViewInitializeAspect.OnException(___aspectArgs);
            switch (___aspectArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    ___aspectArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw ___aspectArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHolder35.SummaryViewInitializeAspect.OnExit(___aspectArgs);
        }
    }

    [DebuggerAspectGeneratedCode]
    static SummaryView()
    {
        // Runs before any instance is built, so the aspect holders exist before the first OnEntry
        // call.
        AdviceHolder35.Initialize();
    }
}
