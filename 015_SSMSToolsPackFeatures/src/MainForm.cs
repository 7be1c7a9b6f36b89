/*
 * A window with a docked panel and a RegexSearchView that closes itself when the pressed key's
 * code matches a value from ResourceTables. The KeyDown handler and InitializeComponent each wrap
 * their bodies in aspect hooks: OnEntry first, OnException on failure, and OnExit in every case.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

internal sealed class MainForm : Form
{
    private IContainer components = null;
    private Panel panel1;
    private RegexSearchView aromaticRingDisplay1;

    private void MainForm_KeyDown(object sender, KeyEventArgs e)
    {
        MethodExecutionArgs args;
        Arguments<object, KeyEventArgs> arguments = new Arguments<object, KeyEventArgs> {
            Arg0 = sender,
            Arg1 = e
        };
        // A null instance is passed, so the hooks see only sender and e.
        args = new MethodExecutionArgs(null, arguments);
        MethodCacheHolder20.KeyDownAspect.OnEntry(args);
        try
        {
            if ((int)e.KeyCode == ResourceTables.GetInt(146))
            {
                this.Close();
            }
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodCacheHolder20.KeyDownAspect.OnException(args);
            // Continue and Return swallow the error, ThrowException throws the aspect's exception,
            // and anything else rethrows the original.
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodCacheHolder20.KeyDownAspect.OnExit(args);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    [DebuggerAspectGeneratedCode]
    static MainForm()
    {
        // The static constructor runs before the type's first use, so the aspect holders exist
        // before any hook runs.
        MethodCacheHolder20.Initialize();
    }

    private void InitializeComponent()
    {
        MethodExecutionArgs args;
        Arguments empty = Arguments.Empty;
        args = new MethodExecutionArgs(null, empty);
        MethodCacheHolder20.InitializeComponentAspect.OnEntry(args);
        try
        {
            this.panel1 = new Panel();
            this.aromaticRingDisplay1 = new RegexSearchView();
            base.SuspendLayout();

            this.panel1.BackColor = Color.FromArgb(ResourceTables.GetInt(0), ResourceTables.GetInt(127), ResourceTables.GetInt(128));
            this.panel1.Dock = (DockStyle)ResourceTables.GetInt(4);
            this.panel1.Location = new Point(ResourceTables.GetInt(0), ResourceTables.GetInt(319));
            this.panel1.Margin = new Padding(ResourceTables.GetInt(4));
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(ResourceTables.GetInt(320), ResourceTables.GetInt(25));
            this.panel1.TabIndex = ResourceTables.GetInt(38);

            this.aromaticRingDisplay1.Dock = (DockStyle)ResourceTables.GetInt(25);
            this.aromaticRingDisplay1.Location = new Point(ResourceTables.GetInt(0), ResourceTables.GetInt(0));
            this.aromaticRingDisplay1.Name = "aromaticRingDisplay1";
            this.aromaticRingDisplay1.Size = new Size(ResourceTables.GetInt(320), ResourceTables.GetInt(319));
            this.aromaticRingDisplay1.TabIndex = ResourceTables.GetInt(132);

            base.AutoScaleDimensions = new SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
            base.AutoScaleMode = (AutoScaleMode)ResourceTables.GetInt(1);
            base.ClientSize = new Size(ResourceTables.GetInt(320), ResourceTables.GetInt(321));
            base.Controls.Add(this.aromaticRingDisplay1);
            base.Controls.Add(this.panel1);
            base.KeyPreview = ResourceTables.GetInt(1) != 0;
            base.Name = "AsyncMessageForm";
            base.ShowIcon = ResourceTables.GetInt(0) != 0;
            base.StartPosition = (FormStartPosition)ResourceTables.GetInt(1);
            this.Text = "Molecule Preview";
            base.KeyDown += new KeyEventHandler(this.MainForm_KeyDown);
            base.ResumeLayout(ResourceTables.GetInt(0) != 0);
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodCacheHolder20.InitializeComponentAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    return;

                case FlowBehavior.ThrowException:
                    throw args.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            MethodCacheHolder20.InitializeComponentAspect.OnExit(args);
        }
    }
}
