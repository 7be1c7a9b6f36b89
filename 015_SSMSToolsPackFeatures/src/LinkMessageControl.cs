/*
 * A user control that shows a link above a message label and sizes itself from their measured
 * heights. Clicking the link opens the stored url, and a left-button press on either panel or on
 * the label is passed to the parent form's handle through Dyad calls. Every method except Dispose
 * wraps its body in entry, exception and exit calls on a MethodRegistry20 member. After a failure,
 * that member's FlowBehavior decides whether the exception is swallowed, the exception it supplies
 * is thrown, or the original is rethrown.
 */
using System;
using System.Windows.Forms;
using PostSharp.Aspects.Internals;
using PostSharp.Aspects;


public class LinkMessageControl : UserControl {

    /// <summary>
    /// Set in the constructor and read only by OnLinkClicked.
    /// </summary>
    private string url;

    private System.ComponentModel.IContainer components;

    private Panel latestPanel;

    private LinkLabel latestLink;

    private Panel aboutPanel;

    private Label messageLabel;

    static LinkMessageControl() {
        MethodRegistry20.Initialize();
    }

    /// <summary>
    /// InitializeComponent must run first, because every later step reads or sizes controls it
    /// creates.
    /// </summary>
    public LinkMessageControl(string linkText, string url, string message) {
        MethodExecutionArgs method = new MethodExecutionArgs(null, new Arguments<string, string, string> { Arg0 = linkText, Arg1 = url, Arg2 = message });
        MethodRegistry20.b.OnEntry(method);
        try {
            this.InitializeComponent();
            this.url = url;
            this.latestLink.Text = linkText;
            // Link height plus a 30 pixel margin: a 15 pixel link gives a 45 pixel panel.
            this.latestPanel.Height = (this.latestLink.Height + 30);
            this.messageLabel.Text = message;
            // Leaves 15 pixels to the right of the label, so a width of 300 with the label at 63
            // allows 222; height 0 lets the label grow with its wrapped text.
            this.messageLabel.MaximumSize = new System.Drawing.Size((this.Width - this.messageLabel.Left - 15), 0);
            // Runs after the text and width limit are set, so it uses the label's wrapped height.
            this.Height = this.latestPanel.Height + this.messageLabel.Height;
        }
        catch (System.Exception ex) {
            method.Exception = ex;
            MethodRegistry20.b.OnException(method);
            switch(method.FlowBehavior)
            {
                case FlowBehavior.Continue:
                // Both clear the exception and return early, skipping any sizing steps not yet
                // done.
                case FlowBehavior.Return: method.Exception = null; return;
                case FlowBehavior.ThrowException: throw method.Exception;
                default: throw;
            }
        }
        finally {
            MethodRegistry20.b.OnExit(method);
        }
    }

    private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
        MethodExecutionArgs method = new MethodExecutionArgs(null, new Arguments<object, LinkLabelLinkClickedEventArgs> { Arg0 = sender, Arg1 = e });
        MethodRegistry20.d.OnEntry(method);
        try {
            // Process.Start hands the url to the shell to open.
            System.Diagnostics.Process.Start(this.url);
        }
        catch (System.Exception ex) {
            method.Exception = ex;
            MethodRegistry20.d.OnException(method);
            switch(method.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return: method.Exception = null; return;
                case FlowBehavior.ThrowException: throw method.Exception;
                default: throw;
            }
        }
        finally {
            MethodRegistry20.d.OnExit(method);
        }
    }

    private void OnDragMouseDown(object sender, MouseEventArgs e) {
        MethodExecutionArgs method = new MethodExecutionArgs(null, new Arguments<object, MouseEventArgs> { Arg0 = sender, Arg1 = e });
        MethodRegistry20.f.OnEntry(method);
        try {
            // Presses with any other button do nothing.
            if (e.Button == MouseButtons.Left) {
                Dyad.e();
                // Needs the control to be on a form; if ParentForm is null, the resulting
                // exception goes to the handler below.
                Dyad.c(this.ParentForm.Handle, 161, 2, 0);
            }
        }
        catch (System.Exception ex) {
            method.Exception = ex;
            MethodRegistry20.f.OnException(method);
            switch(method.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return: method.Exception = null; return;
                case FlowBehavior.ThrowException: throw method.Exception;
                default: throw;
            }
        }
        finally {
            MethodRegistry20.f.OnExit(method);
        }
    }

    protected override void Dispose(bool disposing) {
        // Designer components are released only on an explicit dispose, not from a finalizer.
        if (disposing && (this.components != null)) {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Docks the link panel at the top and fills the rest with the message panel; both panels and
    /// the label, but not the link, route MouseDown to OnDragMouseDown.
    /// </summary>
    private void InitializeComponent() {
        MethodExecutionArgs method = new MethodExecutionArgs(null, Arguments.Empty);
        MethodRegistry20.h.OnEntry(method);
        try {
            this.latestPanel = new System.Windows.Forms.Panel();
            this.latestLink = new System.Windows.Forms.LinkLabel();
            this.aboutPanel = new System.Windows.Forms.Panel();
            this.messageLabel = new System.Windows.Forms.Label();
            this.latestPanel.SuspendLayout();
            this.aboutPanel.SuspendLayout();
            this.SuspendLayout();
            this.latestPanel.BackColor = System.Drawing.SystemColors.Control;
            this.latestPanel.Controls.Add(this.latestLink);
            this.latestPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.latestPanel.Location = new System.Drawing.Point(0, 0);
            this.latestPanel.Name = "pnLastest";
            this.latestPanel.Size = new System.Drawing.Size(112, 281);
            this.latestPanel.TabIndex = 0;
            this.latestPanel.MouseDown += new MouseEventHandler(this.OnDragMouseDown);
            this.latestLink.ActiveLinkColor = System.Drawing.Color.FromArgb(0, 127, 128);
            this.latestLink.AutoSize = true;
            this.latestLink.BackColor = System.Drawing.SystemColors.Control;
            this.latestLink.DisabledLinkColor = System.Drawing.Color.FromArgb(0, 127, 128);
            this.latestLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.latestLink.LinkColor = System.Drawing.Color.FromArgb(0, 127, 128);
            this.latestLink.Location = new System.Drawing.Point(47, 47);
            this.latestLink.Name = "lnkLatest";
            this.latestLink.Size = new System.Drawing.Size(153, 30);
            this.latestLink.TabIndex = 1;
            this.latestLink.TabStop = true;
            this.latestLink.Text = "Strings.Web_CheckForUpdates";
            this.latestLink.VisitedLinkColor = System.Drawing.Color.FromArgb(0, 127, 128);
            this.latestLink.LinkClicked += new LinkLabelLinkClickedEventHandler(this.OnLinkClicked);
            this.aboutPanel.BackColor = System.Drawing.SystemColors.Control;
            this.aboutPanel.Controls.Add(this.messageLabel);
            this.aboutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.aboutPanel.Location = new System.Drawing.Point(0, 281);
            this.aboutPanel.Name = "pnAbout";
            this.aboutPanel.Size = new System.Drawing.Size(112, 203);
            this.aboutPanel.TabIndex = 1;
            this.aboutPanel.MouseDown += new MouseEventHandler(this.OnDragMouseDown);
            this.messageLabel.AutoSize = true;
            this.messageLabel.BackColor = System.Drawing.SystemColors.Control;
            this.messageLabel.Location = new System.Drawing.Point(63, 0);
            this.messageLabel.Name = "lblMessage";
            this.messageLabel.Size = new System.Drawing.Size(186, 31);
            this.messageLabel.TabIndex = 0;
            this.messageLabel.MouseDown += new MouseEventHandler(this.OnDragMouseDown);
            this.messageLabel.Text = "label1";
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 8F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.aboutPanel);
            this.Controls.Add(this.latestPanel);
            this.Name = "About";
            this.Size = new System.Drawing.Size(112, 166);
            this.latestPanel.ResumeLayout(false);
            this.latestPanel.PerformLayout();
            this.aboutPanel.ResumeLayout(false);
            this.aboutPanel.PerformLayout();
            this.ResumeLayout(false);
        }
        catch (System.Exception ex) {
            method.Exception = ex;
            MethodRegistry20.h.OnException(method);
            switch(method.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return: method.Exception = null; return;
                case FlowBehavior.ThrowException: throw method.Exception;
                default: throw;
            }
        }
        finally {
            MethodRegistry20.h.OnExit(method);
        }
    }
}
