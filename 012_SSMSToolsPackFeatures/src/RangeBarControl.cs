/*
 * A docked user control shows two truncated names, two count pairs and two markers placed along a
 * horizontal bar. UpdateValues reads everything from one RangeCache. It writes the label texts
 * first and then moves each marker and its label, so label widths are current when positions are
 * computed. InitializeComponent must run before any update, because it creates every panel and
 * label.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#region RangeBarControl
public class RangeBarControl : UserControl
{
	IContainer components;

	#region ctor
	[SSMSPackage_ExceptionHandler]
	public RangeBarControl()
	{
		this.InitializeComponent();
		Dock = DockStyle.Fill;
	}
	#endregion

	#region UpdateValues
	[SSMSPackage_ExceptionHandler]
	public void UpdateValues(RangeCache args)
	{
		this.pnl_progress.BackColor = Color.FromArgb(0, 103, 102);
		// Math.Min keeps Substring in range, so names shorter than 194 characters pass through
		// whole and longer ones are cut to 194.
		string firstName = args.First.Substring(0, Math.Min(args.First.Length, 194));
		string secondName = ((TallyMap<string>)args).Second.Substring(0, Math.Min(((TallyMap<string>)args).Second.Length, 194));
		lbl_name_after_progress.Text = "- " + firstName;
		lbl_name_before_progress.Text = "+ " + secondName;
		lbl_time_remaining.Text = "rem " + args.High.ToString("N0");
		lbl_progress.Text = "tot " + args.Offset.ToString("N0");
		this.label2.Text = string.Format("{0} / {1}", args.Entries.Value, args.Entries.Key);
		this.label3.Text = string.Format("{0} / {1}", args.Second.Value, args.Second.Key);
		// This runs after the text is set because AutoSize changes label3's width, and it pins the
		// label's right edge 19 pixels inside panel1.
		this.label3.Left = this.panel1.Width - this.label3.Width - 19;
		double progress = (args.High - args.Entries.Value) / ((args.Second.Value - args.Entries.Value) * 100);
		// A NaN or infinite ratio is treated as 1, which puts the marker at the bar's right end.
		if (double.IsNaN(progress) || double.IsInfinity(progress))
		{
			progress = 1;
		}
		// The ratio becomes a pixel offset from the bar's left edge: with Left 34, Width 451 and
		// ratio 0.2, Left becomes 34 + 90 = 124.
		pnl_progress_in_prog.Left = pnl_progress.Left + Convert.ToInt32(progress * pnl_progress.Width);
		if (progress > 0.5)
		{
			pnl_progress_in_prog.Left = pnl_progress_in_prog.Left - pnl_progress.Left;
		}
		// If the label would run past panel1's right side, it sits left of the marker; otherwise
		// it sits just right of it.
		if ((pnl_progress_in_prog.Left > this.panel1.Width - lbl_time_remaining.Width))
		{
			lbl_time_remaining.Left = pnl_progress_in_prog.Left - lbl_time_remaining.Width;
		}
		else {
			lbl_time_remaining.Left = pnl_progress_in_prog.Right;
		}
		// The second marker and lbl_progress use the same ratio, fallback and placement steps,
		// driven by Offset instead of High.
		var progAfterSawe = (args.Offset - args.Entries.Value) / ((args.Second.Value - args.Entries.Value) * 100);
		if (double.IsNaN(progAfterSawe) || double.IsInfinity(progAfterSawe))
		{
			progAfterSawe = 1;
		}
		pnl_progress_done.Left = pnl_progress.Left + Convert.ToInt32(progAfterSawe * pnl_progress.Width);
		if (progAfterSawe > 0.5)
		{
			pnl_progress_done.Left = pnl_progress_done.Left - pnl_progress.Left;
		}
		if ((pnl_progress_done.Left > this.panel1.Width - lbl_progress.Width))
		{
			lbl_progress.Left = pnl_progress_done.Left - lbl_progress.Width;
		}
		else
		{
			lbl_progress.Left = pnl_progress_done.Right;
		}
	}
	#endregion

	#region Dispose
	/// <summary>
	/// The components container is released only on an explicit dispose, and the base class is
	/// always called afterwards.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	#endregion

	#region InitializeComponent
	[SSMSPackage_ExceptionHandler]
	void InitializeComponent()
	{
		this.panel1 = new System.Windows.Forms.Panel();
		this.label3 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.pnl_progress_in_prog = new System.Windows.Forms.Panel();
		this.pnl_progress_done = new System.Windows.Forms.Panel();
		this.pnl_progress = new System.Windows.Forms.Panel();
		this.lbl_name_after_progress = new System.Windows.Forms.Label();
		this.lbl_name_before_progress = new System.Windows.Forms.Label();
		this.lbl_time_remaining = new System.Windows.Forms.Label();
		this.lbl_progress = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Control;
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.label3);
		this.panel1.Controls.Add(this.label2);
		this.panel1.Controls.Add(this.pnl_progress_in_prog);
		this.panel1.Controls.Add(this.pnl_progress_done);
		this.panel1.Controls.Add(this.pnl_progress);
		this.panel1.Controls.Add(this.lbl_name_after_progress);
		this.panel1.Controls.Add(this.lbl_name_before_progress);
		this.panel1.Controls.Add(this.lbl_time_remaining);
		this.panel1.Controls.Add(this.lbl_progress);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(398, 261);
		this.panel1.TabIndex = 0;
		// 
		// label3
		// 
		this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.label3.AutoSize = true;
		this.label3.Location = new System.Drawing.Point(406, 34);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(88, 21);
		this.label3.TabIndex = 29;
		this.label3.Text = "progress_%";
		// 
		// label2
		// 
		this.label2.AutoSize = true;
		this.label2.Location = new System.Drawing.Point(18, 34);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(353, 21);
		this.label2.TabIndex = 314;
		this.label2.Text = "... %status% ...";
		// 
		// pnl_progress_in_prog
		// 
		this.pnl_progress_in_prog.BackColor = System.Drawing.Color.Green;
		this.pnl_progress_in_prog.Location = new System.Drawing.Point(445, 238);
		this.pnl_progress_in_prog.Name = "pnl_progress_in_prog";
		this.pnl_progress_in_prog.Size = new System.Drawing.Size(4, 20);
		this.pnl_progress_in_prog.TabIndex = 440;
		// 
		// pnl_progress_done
		// 
		this.pnl_progress_done.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(103)))));
		this.pnl_progress_done.ForeColor = System.Drawing.SystemColors.ControlText;
		this.pnl_progress_done.Location = new System.Drawing.Point(445, 243);
		this.pnl_progress_done.Name = "pnl_progress_done";
		this.pnl_progress_done.Size = new System.Drawing.Size(4, 20);
		this.pnl_progress_done.TabIndex = 438;
		// 
		// pnl_progress
		// 
		this.pnl_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.pnl_progress.BackColor = System.Drawing.SystemColors.Control;
		this.pnl_progress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.pnl_progress.Location = new System.Drawing.Point(34, 168);
		this.pnl_progress.Name = "pnl_progress";
		this.pnl_progress.Size = new System.Drawing.Size(451, 19);
		this.pnl_progress.TabIndex = 1;
		// 
		// lbl_name_after_progress
		// 
		this.lbl_name_after_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.lbl_name_after_progress.AutoEllipsis = true;
		this.lbl_name_after_progress.Location = new System.Drawing.Point(18, 80);
		this.lbl_name_after_progress.Name = "lbl_name_after_progress";
		this.lbl_name_after_progress.Size = new System.Drawing.Size(452, 21);
		this.lbl_name_after_progress.TabIndex = 4;
		this.lbl_name_after_progress.Text = "name_after";
		// 
		// lbl_name_before_progress
		// 
		this.lbl_name_before_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
		this.lbl_name_before_progress.AutoEllipsis = true;
		this.lbl_name_before_progress.Location = new System.Drawing.Point(18, 89);
		this.lbl_name_before_progress.Name = "lbl_name_before_progress";
		this.lbl_name_before_progress.Size = new System.Drawing.Size(452, 21);
		this.lbl_name_before_progress.TabIndex = 19;
		this.lbl_name_before_progress.Text = "name_before";
		// 
		// lbl_time_remaining
		// 
		this.lbl_time_remaining.AutoSize = true;
		this.lbl_time_remaining.BackColor = System.Drawing.SystemColors.Control;
		this.lbl_time_remaining.ForeColor = System.Drawing.Color.Green;
		this.lbl_time_remaining.Location = new System.Drawing.Point(18, 212);
		this.lbl_time_remaining.Name = "lbl_time_remaining";
		this.lbl_time_remaining.Size = new System.Drawing.Size(79, 21);
		this.lbl_time_remaining.TabIndex = 33;
		this.lbl_time_remaining.Text = "rem h:mm";
		// 
		// lbl_progress
		// 
		this.lbl_progress.AutoSize = true;
		this.lbl_progress.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(102)))), ((int)(((byte)(103)))));
		this.lbl_progress.Location = new System.Drawing.Point(18, 243);
		this.lbl_progress.Name = "lbl_progress";
		this.lbl_progress.Size = new System.Drawing.Size(70, 21);
		this.lbl_progress.TabIndex = 23;
		this.lbl_progress.Text = "percent";
		// 
		// MsgProgressLine
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.panel1);
		this.Name = "MsgProgressLine";
		this.Size = new System.Drawing.Size(398, 261);
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.ResumeLayout(false);

	}
	#endregion

	#region Fields
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.Panel pnl_progress_in_prog;
	private System.Windows.Forms.Panel pnl_progress_done;
	private System.Windows.Forms.Panel pnl_progress;
	private System.Windows.Forms.Label lbl_name_after_progress;
	private System.Windows.Forms.Label lbl_name_before_progress;
	private System.Windows.Forms.Label lbl_time_remaining;
	private System.Windows.Forms.Label lbl_progress;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label label2;
	#endregion
}
#endregion
