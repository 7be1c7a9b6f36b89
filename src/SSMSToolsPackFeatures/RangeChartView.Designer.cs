using System.Windows.Forms;

partial class RangeChartView
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool starDisposing)
    {
        if (starDisposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(starDisposing);
    }

    #region código generado por el Diseñador de componentes

    private void InitializeComponent()
    {
        this.panel1 = new System.Windows.Forms.Panel();
        this.lblLegend = new System.Windows.Forms.Label();
        this.panelSecondCpuBar = new System.Windows.Forms.Panel();
        this.lblSecondCpu = new System.Windows.Forms.Label();
        this.panelSecondTimingBar = new System.Windows.Forms.Panel();
        this.lblSecondDuration = new System.Windows.Forms.Label();
        this.panelAvgCpuBar = new System.Windows.Forms.Panel();
        this.panelAvgTimingBar = new System.Windows.Forms.Panel();
        this.panelCpuBar = new System.Windows.Forms.Panel();
        this.lblAvgCpu = new System.Windows.Forms.Label();
        this.lblAvgDuration = new System.Windows.Forms.Label();
        this.lblMaxDuration = new System.Windows.Forms.Label();
        this.lblMinDuration = new System.Windows.Forms.Label();
        this.lblMinCpu = new System.Windows.Forms.Label();
        this.lblMaxCpu = new System.Windows.Forms.Label();
        this.panelDurationBar = new System.Windows.Forms.Panel();
        this.lblType = new System.Windows.Forms.Label();
        this.lblLineAndStatement = new System.Windows.Forms.Label();
        this.panel1.SuspendLayout();
        this.SuspendLayout();
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.SystemColors.Control;
        this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panel1.Controls.Add(this.lblLegend);
        this.panel1.Controls.Add(this.panelSecondCpuBar);
        this.panel1.Controls.Add(this.lblSecondCpu);
        this.panel1.Controls.Add(this.panelSecondTimingBar);
        this.panel1.Controls.Add(this.lblSecondDuration);
        this.panel1.Controls.Add(this.panelAvgCpuBar);
        this.panel1.Controls.Add(this.panelAvgTimingBar);
        this.panel1.Controls.Add(this.panelCpuBar);
        this.panel1.Controls.Add(this.lblAvgCpu);
        this.panel1.Controls.Add(this.lblAvgDuration);
        this.panel1.Controls.Add(this.lblMaxDuration);
        this.panel1.Controls.Add(this.lblMinDuration);
        this.panel1.Controls.Add(this.lblMinCpu);
        this.panel1.Controls.Add(this.lblMaxCpu);
        this.panel1.Controls.Add(this.panelDurationBar);
        this.panel1.Controls.Add(this.lblType);
        this.panel1.Controls.Add(this.lblLineAndStatement);
        this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
        this.panel1.Location = new System.Drawing.Point(0, 0);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(451, 337);
        this.panel1.TabIndex = 496;
        // 
        // lblLegend
        // 
        this.lblLegend.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.lblLegend.AutoSize = true;
        this.lblLegend.ForeColor = System.Drawing.Color.Red;
        this.lblLegend.Location = new System.Drawing.Point(393, 113);
        this.lblLegend.Name = "lblLegend";
        this.lblLegend.Size = new System.Drawing.Size(271, 36);
        this.lblLegend.TabIndex = 524;
        this.lblLegend.Text = "Duration";
        // 
        // panelSecondCpuBar
        // 
        this.panelSecondCpuBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(131)))), ((int)(((byte)(132)))));
        this.panelSecondCpuBar.ForeColor = System.Drawing.SystemColors.ControlText;
        this.panelSecondCpuBar.Location = new System.Drawing.Point(405, 98);
        this.panelSecondCpuBar.Name = "panelSecondCpuBar";
        this.panelSecondCpuBar.Size = new System.Drawing.Size(4, 35);
        this.panelSecondCpuBar.TabIndex = 495;
        // 
        // lblSecondCpu
        // 
        this.lblSecondCpu.AutoSize = true;
        this.lblSecondCpu.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(131)))), ((int)(((byte)(132)))));
        this.lblSecondCpu.Location = new System.Drawing.Point(17, 98);
        this.lblSecondCpu.Name = "lblSecondCpu";
        this.lblSecondCpu.Size = new System.Drawing.Size(81, 36);
        this.lblSecondCpu.TabIndex = 333;
        this.lblSecondCpu.Text = "Max: 0";
        // 
        // panelSecondTimingBar
        // 
        this.panelSecondTimingBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(131)))), ((int)(((byte)(132)))));
        this.panelSecondTimingBar.ForeColor = System.Drawing.SystemColors.ControlText;
        this.panelSecondTimingBar.Location = new System.Drawing.Point(405, 263);
        this.panelSecondTimingBar.Name = "panelSecondTimingBar";
        this.panelSecondTimingBar.Size = new System.Drawing.Size(4, 35);
        this.panelSecondTimingBar.TabIndex = 276;
        // 
        // lblSecondDuration
        // 
        this.lblSecondDuration.AutoSize = true;
        this.lblSecondDuration.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(131)))), ((int)(((byte)(132)))));
        this.lblSecondDuration.Location = new System.Drawing.Point(17, 263);
        this.lblSecondDuration.Name = "lblSecondDuration";
        this.lblSecondDuration.Size = new System.Drawing.Size(115, 36);
        this.lblSecondDuration.TabIndex = 202;
        this.lblSecondDuration.Text = "Min: 99.25";
        // 
        // panelAvgCpuBar
        // 
        this.panelAvgCpuBar.BackColor = System.Drawing.Color.Green;
        this.panelAvgCpuBar.Location = new System.Drawing.Point(405, 110);
        this.panelAvgCpuBar.Name = "panelAvgCpuBar";
        this.panelAvgCpuBar.Size = new System.Drawing.Size(4, 35);
        this.panelAvgCpuBar.TabIndex = 243;
        // 
        // panelAvgTimingBar
        // 
        this.panelAvgTimingBar.BackColor = System.Drawing.Color.Green;
        this.panelAvgTimingBar.Location = new System.Drawing.Point(405, 260);
        this.panelAvgTimingBar.Name = "panelAvgTimingBar";
        this.panelAvgTimingBar.Size = new System.Drawing.Size(4, 35);
        this.panelAvgTimingBar.TabIndex = 124;
        // 
        // panelCpuBar
        // 
        this.panelCpuBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.panelCpuBar.BackColor = System.Drawing.SystemColors.Control;
        this.panelCpuBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelCpuBar.Location = new System.Drawing.Point(46, 131);
        this.panelCpuBar.Name = "panelCpuBar";
        this.panelCpuBar.Size = new System.Drawing.Size(520, 16);
        this.panelCpuBar.TabIndex = 17;
        // 
        // lblAvgCpu
        // 
        this.lblAvgCpu.AutoSize = true;
        this.lblAvgCpu.ForeColor = System.Drawing.Color.Green;
        this.lblAvgCpu.Location = new System.Drawing.Point(16, 525);
        this.lblAvgCpu.Name = "lblAvgCpu";
        this.lblAvgCpu.Size = new System.Drawing.Size(91, 36);
        this.lblAvgCpu.TabIndex = 41;
        this.lblAvgCpu.Text = "This operator WAS SLOW";
        // 
        // lblAvgDuration
        // 
        this.lblAvgDuration.AutoSize = true;
        this.lblAvgDuration.ForeColor = System.Drawing.Color.Green;
        this.lblAvgDuration.Location = new System.Drawing.Point(17, 241);
        this.lblAvgDuration.Name = "lblAvgDuration";
        this.lblAvgDuration.Size = new System.Drawing.Size(110, 36);
        this.lblAvgDuration.TabIndex = 346;
        this.lblAvgDuration.Text = "Min: 99.25";
        // 
        // lblMaxDuration
        // 
        this.lblMaxDuration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMaxDuration.ForeColor = System.Drawing.Color.Black;
        this.lblMaxDuration.Location = new System.Drawing.Point(526, 46);
        this.lblMaxDuration.Name = "lblMaxDuration";
        this.lblMaxDuration.Size = new System.Drawing.Size(120, 35);
        this.lblMaxDuration.TabIndex = 378;
        this.lblMaxDuration.Text = "310.00 (ms)";
        this.lblMaxDuration.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // lblMinDuration
        // 
        this.lblMinDuration.AutoSize = true;
        this.lblMinDuration.ForeColor = System.Drawing.Color.Black;
        this.lblMinDuration.Location = new System.Drawing.Point(17, 46);
        this.lblMinDuration.Name = "lblMinDuration";
        this.lblMinDuration.Size = new System.Drawing.Size(255, 36);
        this.lblMinDuration.TabIndex = 227;
        this.lblMinDuration.Text = "Avg: 0";
        // 
        // lblMinCpu
        // 
        this.lblMinCpu.AutoSize = true;
        this.lblMinCpu.ForeColor = System.Drawing.Color.Black;
        this.lblMinCpu.Location = new System.Drawing.Point(17, 113);
        this.lblMinCpu.Name = "lblMinCpu";
        this.lblMinCpu.Size = new System.Drawing.Size(481, 36);
        this.lblMinCpu.TabIndex = 377;
        this.lblMinCpu.Text = "This operator took: 99.25 (8%)";
        // 
        // lblMaxCpu
        // 
        this.lblMaxCpu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblMaxCpu.ForeColor = System.Drawing.Color.Black;
        this.lblMaxCpu.Location = new System.Drawing.Point(490, 113);
        this.lblMaxCpu.Name = "lblMaxCpu";
        this.lblMaxCpu.Size = new System.Drawing.Size(273, 36);
        this.lblMaxCpu.TabIndex = 173;
        this.lblMaxCpu.Text = "Max: 0";
        this.lblMaxCpu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // panelDurationBar
        // 
        this.panelDurationBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.panelDurationBar.BackColor = System.Drawing.SystemColors.Control;
        this.panelDurationBar.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.panelDurationBar.Location = new System.Drawing.Point(46, 204);
        this.panelDurationBar.Name = "panelDurationBar";
        this.panelDurationBar.Size = new System.Drawing.Size(520, 16);
        this.panelDurationBar.TabIndex = 1;
        // 
        // lblType
        // 
        this.lblType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblType.AutoEllipsis = true;
        this.lblType.ForeColor = System.Drawing.Color.Black;
        this.lblType.Location = new System.Drawing.Point(17, 42);
        this.lblType.Name = "lblType";
        this.lblType.Size = new System.Drawing.Size(521, 36);
        this.lblType.TabIndex = 4;
        this.lblType.Text = "Type";
        // 
        // lblLineAndStatement
        // 
        this.lblLineAndStatement.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
        this.lblLineAndStatement.AutoEllipsis = true;
        this.lblLineAndStatement.ForeColor = System.Drawing.Color.Black;
        this.lblLineAndStatement.Location = new System.Drawing.Point(17, 282);
        this.lblLineAndStatement.Name = "lblLineAndStatement";
        this.lblLineAndStatement.Size = new System.Drawing.Size(521, 36);
        this.lblLineAndStatement.TabIndex = 16;
        this.lblLineAndStatement.Text = "Line @ QueryText";
        // 
        // RangeChartView
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 8F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.panel1);
        this.Name = "RangeChartView";
        this.Size = new System.Drawing.Size(451, 337);
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.ResumeLayout(false);

    }

    #endregion

    private global::System.Windows.Forms.Panel panel1;
    private global::System.Windows.Forms.Panel panelDurationBar;
    private global::System.Windows.Forms.Label lblType;
    private global::System.Windows.Forms.Label lblLineAndStatement;
    private global::System.Windows.Forms.Label lblMinDuration;
    private global::System.Windows.Forms.Label lblMinCpu;
    private global::System.Windows.Forms.Label lblMaxCpu;
    private global::System.Windows.Forms.Label lblMaxDuration;
    private global::System.Windows.Forms.Label lblAvgCpu;
    private global::System.Windows.Forms.Label lblAvgDuration;
    private global::System.Windows.Forms.Panel panelCpuBar;
    private global::System.Windows.Forms.Panel panelAvgTimingBar;
    private global::System.Windows.Forms.Panel panelAvgCpuBar;
    private global::System.Windows.Forms.Panel panelSecondTimingBar;
    private global::System.Windows.Forms.Label lblSecondDuration;
    private global::System.Windows.Forms.Panel panelSecondCpuBar;
    private global::System.Windows.Forms.Label lblSecondCpu;
    private global::System.Windows.Forms.Label lblLegend;
}
