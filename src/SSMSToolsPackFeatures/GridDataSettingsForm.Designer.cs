partial class GridDataSettingsForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        this.Enabled = new System.Windows.Forms.CheckBox();
        this.TopValues = new System.Windows.Forms.NumericUpDown();
        this.TopValuesLabel = new System.Windows.Forms.Label();
        this.DecimalNumbers = new System.Windows.Forms.NumericUpDown();
        this.LabelMaxDecimal = new System.Windows.Forms.Label();
        this.MaxCells = new System.Windows.Forms.NumericUpDown();
        this.LabelDesc = new System.Windows.Forms.Label();
        ((System.ComponentModel.ISupportInitialize)(this.TopValues)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.DecimalNumbers)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.MaxCells)).BeginInit();
        this.SuspendLayout();
        // 
        // Enabled
        // 
        this.Enabled.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.Enabled.AutoSize = true;
        this.Enabled.BackColor = System.Drawing.SystemColors.Control;
        this.Enabled.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.Enabled.ForeColor = System.Drawing.SystemColors.ControlText;
        this.Enabled.Location = new System.Drawing.Point(30, 40);
        this.Enabled.Name = "Enabled";
        this.Enabled.Padding = new System.Windows.Forms.Padding(9, 0, 0, 0);
        this.Enabled.Size = new System.Drawing.Size(182, 24);
        this.Enabled.TabIndex = 3;
        this.Enabled.Text = "Enable Grid Data Operations";
        this.Enabled.UseVisualStyleBackColor = false;
        // 
        // TopValues
        // 
        this.TopValues.Location = new System.Drawing.Point(241, 66);
        this.TopValues.Maximum = new decimal(new int[] {
        10000,
        0,
        0,
        0});
        this.TopValues.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.TopValues.Name = "TopValues";
        this.TopValues.Size = new System.Drawing.Size(94, 28);
        this.TopValues.TabIndex = 2;
        this.TopValues.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.TopValues.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        // 
        // TopValuesLabel
        // 
        this.TopValuesLabel.AutoSize = true;
        this.TopValuesLabel.Location = new System.Drawing.Point(30, 68);
        this.TopValuesLabel.Name = "TopValuesLabel";
        this.TopValuesLabel.Size = new System.Drawing.Size(205, 20);
        this.TopValuesLabel.TabIndex = 108;
        this.TopValuesLabel.Text = "Max. Number of Distinct Values:";
        // 
        // DecimalNumbers
        // 
        this.DecimalNumbers.Location = new System.Drawing.Point(241, 100);
        this.DecimalNumbers.Maximum = new decimal(new int[] {
        15,
        0,
        0,
        0});
        this.DecimalNumbers.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.DecimalNumbers.Name = "DecimalNumbers";
        this.DecimalNumbers.Size = new System.Drawing.Size(94, 28);
        this.DecimalNumbers.TabIndex = 1;
        this.DecimalNumbers.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.DecimalNumbers.Value = new decimal(new int[] {
        1,
        0,
        0,
        0});
        // 
        // LabelMaxDecimal
        // 
        this.LabelMaxDecimal.AutoSize = true;
        this.LabelMaxDecimal.Location = new System.Drawing.Point(30, 102);
        this.LabelMaxDecimal.Name = "LabelMaxDecimal";
        this.LabelMaxDecimal.Size = new System.Drawing.Size(171, 20);
        this.LabelMaxDecimal.TabIndex = 118;
        this.LabelMaxDecimal.Text = "No. of Decimal Places:";
        // 
        // MaxCells
        // 
        this.MaxCells.Location = new System.Drawing.Point(241, 134);
        this.MaxCells.Maximum = new decimal(new int[] {
        750000,
        0,
        0,
        0});
        this.MaxCells.Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.MaxCells.Name = "MaxCells";
        this.MaxCells.Size = new System.Drawing.Size(92, 28);
        this.MaxCells.TabIndex = 140;
        this.MaxCells.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.MaxCells.Value = new decimal(new int[] {
        750000,
        0,
        0,
        0});
        // 
        // LabelDesc
        // 
        this.LabelDesc.AutoSize = true;
        this.LabelDesc.Location = new System.Drawing.Point(30, 136);
        this.LabelDesc.Name = "LabelDesc";
        this.LabelDesc.Size = new System.Drawing.Size(257, 20);
        this.LabelDesc.TabIndex = 139;
        this.LabelDesc.Text = "Max. Cells to Keep in Clipboard:";
        // 
        // GridDataSettingsForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(363, 154);
        this.Controls.Add(this.MaxCells);
        this.Controls.Add(this.LabelDesc);
        this.Controls.Add(this.LabelMaxDecimal);
        this.Controls.Add(this.DecimalNumbers);
        this.Controls.Add(this.TopValuesLabel);
        this.Controls.Add(this.TopValues);
        this.Controls.Add(this.Enabled);
        this.Name = "GridDataOperationsSettingsDialog";
        this.Text = "Grid Data Operations";
        this.Controls.SetChildIndex(this.Enabled, 0);
        this.Controls.SetChildIndex(this.TopValues, 0);
        this.Controls.SetChildIndex(this.TopValuesLabel, 0);
        this.Controls.SetChildIndex(this.DecimalNumbers, 0);
        this.Controls.SetChildIndex(this.LabelMaxDecimal, 0);
        this.Controls.SetChildIndex(this.LabelDesc, 0);
        this.Controls.SetChildIndex(this.MaxCells, 0);
        ((System.ComponentModel.ISupportInitialize)(this.TopValues)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.DecimalNumbers)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.MaxCells)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.CheckBox Enabled;
    private System.Windows.Forms.NumericUpDown TopValues;
    private System.Windows.Forms.Label TopValuesLabel;
    private System.Windows.Forms.NumericUpDown DecimalNumbers;
    private System.Windows.Forms.Label LabelMaxDecimal;
    private System.Windows.Forms.NumericUpDown MaxCells;
    private System.Windows.Forms.Label LabelDesc;
}
