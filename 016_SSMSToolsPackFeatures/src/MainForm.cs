/// <summary>
/// A form shows a SearchableLogViewer filling the client area above a teal bottom strip, and with
/// KeyPreview on its KeyDown handler closes it on Escape. Each method body passes PostSharp
/// MethodExecutionArgs to OnEntry, OnException and OnExit calls; after an exception, the
/// FlowBehavior left by OnException decides whether the method returns quietly or rethrows.
/// </summary>
internal sealed class MainForm : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private SearchableLogViewer logViewer;

    static MainForm()
    {
        // A static constructor runs before the first use of MainForm, so this call completes
        // before any wrapped method below.
        AdviceTable16.Warmup();
    }

    private void InitializeComponent()
    {
        PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
        AdviceTable16.f.OnEntry(args);
        try
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.logViewer = new SearchableLogViewer();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(34, 131, 132);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 380);
            this.panel1.Margin = new System.Windows.Forms.Padding(4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(339, 32);
            this.panel1.TabIndex = 55;
            // 
            // logViewer
            // 
            this.logViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logViewer.Location = new System.Drawing.Point(0, 0);
            this.logViewer.Name = "abAdvancedQueryMapBar1";
            this.logViewer.Size = new System.Drawing.Size(339, 380);
            this.logViewer.TabIndex = 51;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(339, 398);
            this.Controls.Add(this.logViewer);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "ResultPeek";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ParseMe Result";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainForm_KeyDown);
            this.ResumeLayout(false);
        }
        catch (System.Exception ex)
        {
            args.Exception = ex;
            AdviceTable16.f.OnException(args);
            switch (args.FlowBehavior)
            {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    args.Exception = null;
                    return;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceTable16.f.OnExit(args);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void MainForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        PostSharp.Aspects.Internals.Arguments<object, System.Windows.Forms.KeyEventArgs> arguments = new PostSharp.Aspects.Internals.Arguments<object, System.Windows.Forms.KeyEventArgs>();
        arguments.Arg0 = sender;
        arguments.Arg1 = e;
        PostSharp.Aspects.MethodExecutionArgs args = new PostSharp.Aspects.MethodExecutionArgs(null, arguments);
        AdviceTable16.d.OnEntry(args);
        try
        {
            // KeyPreview lets the form see Escape even while the log viewer has focus.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape)
            {
                this.Close();
            }
        }
        catch (System.Exception ex)
        {
            args.Exception = ex;
            AdviceTable16.d.OnException(args);
            switch (args.FlowBehavior)
            {
                case PostSharp.Aspects.FlowBehavior.Continue:
                // Continue and Return both clear the exception and end the handler normally.
                case PostSharp.Aspects.FlowBehavior.Return:
                    args.Exception = null;
                    return;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    // A bare throw keeps the original stack trace, unlike throwing args.Exception.
                    throw;
            }
        }
        finally
        {
            AdviceTable16.d.OnExit(args);
        }
    }
}
