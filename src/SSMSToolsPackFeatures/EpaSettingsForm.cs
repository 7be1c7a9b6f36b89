/*
 * Settings page for execution plan analysis. LoadSettings copies each value from the
 * EPACustomSettings singleton into its control and fills the comparison combo from
 * DefaultSettings.Definitions. SaveSettings writes the controls back, parsing the text boxes and
 * calling the base page's save partway through. Four text boxes share one KeyPress filter that
 * admits only digits and backspace. LoadSettings, SaveSettings, the KeyPress handler and
 * InitializeComponent all run inside the same aspect sequence: OnEntry, the body, OnException on
 * failure with FlowBehavior choosing to rethrow, throw a replacement or swallow, and OnExit in
 * finally.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class EpaSettingsForm : SSMSToolsPackGeneral.SettingsPageBase
{
	private IContainer components;

	private TextBox highNumberOfRowsTextBox;

	private Label defaultComparisonPropertyLabel;

	private ComboBox defaultComparisonPropertyComboBox;

	private NumericUpDown defaultNumberOfRowsUpDown;

	private Label defaultNumberOfRowsLabel;

	private Label titleLabel;

	private NumericUpDown diffActualEstimatedUpDown;

	private Label maxRowsForSortLabel;

	private TextBox maxCompileMemoryTextBox;

	private Label maxCompileMemoryLabel;

	private TextBox maxRowsForSortTextBox;

	private TextBox maxPlanOperatorsTextBox;

	private Label maxPlanOperatorsLabel;

	private NumericUpDown sliderPercentageUpDown;

	private Label sliderPercentageLabel;

	private Label diffActualEstimatedLabel;

	private CheckBox enabledCheckBox;

	private void LoadSettings()
	{
		// One arguments object is shared by OnEntry, OnException and OnExit, so the handler can
		// read and change Exception and FlowBehavior between them.
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		AdviceTable27.LoadSettingsAspect.OnEntry(methodExecutionArgs);
		try
		{
			// LocalSettings points the base page at the same singleton that each control below is
			// read from.
			base.LocalSettings = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance();
			// NumericUpDown throws ArgumentOutOfRangeException for a value outside
			// Minimum..Maximum, which InitializeComponent leaves at the 0 to 100 defaults; a
			// stored 150, for example, ends in the catch below.
			this.sliderPercentageUpDown.Value = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().SliderStartingPercentage;
			this.diffActualEstimatedUpDown.Value = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DiffBetweenActualAndEstimatedForAnyOperator;
			this.enabledCheckBox.Checked = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().Enabled;
			// The text boxes receive the plain ToString form, replacing the designer text such as
			// "1,000,000".
			this.highNumberOfRowsTextBox.Text = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().HighNumberOfRows.ToString();
			this.maxPlanOperatorsTextBox.Text = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxNumberOfPlanOperators.ToString();
			this.maxRowsForSortTextBox.Text = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxRowsForSort.ToString();
			this.maxCompileMemoryTextBox.Text = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxCompileMemory.ToString();
			ComboBox comboBox = this.defaultComparisonPropertyComboBox;
			List<SettingDefinition> definitions = DefaultSettings.Definitions;
			// DataSource must be set before SelectedIndex, since the index refers to this list of
			// one label per definition, in Definitions order.
			comboBox.DataSource = definitions.Select(definition => definition.GetLabel()).ToList();
			// The stored index must lie within -1..count-1 of that list, or ComboBox throws
			// ArgumentOutOfRangeException.
			this.defaultComparisonPropertyComboBox.SelectedIndex = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DefaultOperatorComparisonPropertyIndex;
		}
		catch (Exception exception1)
		{
			Exception exception = exception1;
			methodExecutionArgs.Exception = exception;
			AdviceTable27.LoadSettingsAspect.OnException(methodExecutionArgs);
			FlowBehavior flowBehavior = methodExecutionArgs.FlowBehavior;
			// Default and RethrowException rethrow with the original stack, and ThrowException
			// throws whatever Exception the handler left in the arguments. Continue and Return
			// swallow the failure, leaving the remaining controls unloaded.
			if (flowBehavior == FlowBehavior.Default || flowBehavior == FlowBehavior.RethrowException)
			{
				throw;
			}
			else if (flowBehavior == FlowBehavior.Continue || flowBehavior == FlowBehavior.Return)
			{
				methodExecutionArgs.Exception = null;
				return;
			}
			else if (flowBehavior == FlowBehavior.ThrowException)
			{
				throw methodExecutionArgs.Exception;
			}
			else
			{
				throw;
			}
		}
		finally
		{
			// Runs after every outcome, including the early return and each throw.
			AdviceTable27.LoadSettingsAspect.OnExit(methodExecutionArgs);
		}
	}

	protected override bool SaveSettings()
	{
		bool saved = false;
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		AdviceTable27.SaveSettingsAspect.OnEntry(methodExecutionArgs);
		try
		{
			// When analysis is switched off, OnAnalyzerTurnedOff runs before Enabled is stored as false.
			if (!this.enabledCheckBox.Checked)
			{
				SSMSToolsPackGeneral.SettingsPageBase.OnAnalyzerTurnedOff();
			}
			SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().Enabled = this.enabledCheckBox.Checked;
			// Convert.ToInt32 rounds the decimal, but with no decimal places set the value is
			// already whole.
			SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().SliderStartingPercentage = Convert.ToInt32(this.sliderPercentageUpDown.Value);
			int parsed;
			// A failed parse, such as empty text, leaves the stored value unchanged. MaxLength 4
			// caps this box at 9999.
			if (int.TryParse(this.maxPlanOperatorsTextBox.Text, out parsed)) SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxNumberOfPlanOperators = parsed;
			// saved is the base page's result alone; the assignments after this line do not change
			// it.
			saved = base.SaveSettings();
			if (int.TryParse(this.highNumberOfRowsTextBox.Text, out parsed)) SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().HighNumberOfRows = parsed;
			SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DefaultOperatorComparisonPropertyIndex = this.defaultComparisonPropertyComboBox.SelectedIndex;
			// MaxLength 10 admits "9999999999", which exceeds int.MaxValue (2147483647), so
			// TryParse returns false and MaxRowsForSort keeps its old value.
			if (int.TryParse(this.maxRowsForSortTextBox.Text, out parsed)) SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxRowsForSort = parsed;
			SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DiffBetweenActualAndEstimatedForAnyOperator = Convert.ToInt32(this.diffActualEstimatedUpDown.Value);
			if (int.TryParse(this.maxCompileMemoryTextBox.Text, out parsed)) SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxCompileMemory = parsed;
		}
		catch (Exception exception1)
		{
			Exception exception = exception1;
			methodExecutionArgs.Exception = exception;
			AdviceTable27.SaveSettingsAspect.OnException(methodExecutionArgs);
			FlowBehavior flowBehavior = methodExecutionArgs.FlowBehavior;
			if (flowBehavior == FlowBehavior.Default || flowBehavior == FlowBehavior.RethrowException)
			{
				throw;
			}
			else if (flowBehavior == FlowBehavior.Continue || flowBehavior == FlowBehavior.Return)
			{
				// The exception is swallowed here, and saved keeps whatever value it held when the
				// exception was thrown.
				methodExecutionArgs.Exception = null;
			}
			else if (flowBehavior == FlowBehavior.ThrowException)
			{
				throw methodExecutionArgs.Exception;
			}
			else
			{
				throw;
			}
		}
		finally
		{
			AdviceTable27.SaveSettingsAspect.OnExit(methodExecutionArgs);
		}
		// Reached both on success and after a swallowed exception.
		return saved;
	}

	/// <summary>
	/// Lets through only keystrokes that parse as a single digit, plus the key checked below.
	/// </summary>
	private void NumericTextBox_KeyPress(object sender, KeyPressEventArgs e)
	{
		MethodExecutionArgs methodExecutionArgs;
		Arguments<object, KeyPressEventArgs> arguments = new Arguments<object, KeyPressEventArgs>();
		arguments.Arg0 = sender;
		arguments.Arg1 = e;
		methodExecutionArgs = new MethodExecutionArgs(null, arguments);
		AdviceTable27.NumericTextBoxKeyPressAspect.OnEntry(methodExecutionArgs);
		try
		{
			// KeyChar is compared as a Keys value. Backspace (8) matches Keys.Back.
			Keys keyData = (Keys)e.KeyChar;
			if (keyData == Keys.Back)
			{
				return;
			}
			int digit = 0;
			KeyPressEventArgs keyPressArgs = e;
			char keyChar = e.KeyChar;
			// Handled set to true drops the character. '7' parses, so it is kept, while ',', '-'
			// or a letter fail and are dropped, so grouped or negative numbers cannot be typed.
			keyPressArgs.Handled = int.TryParse(keyChar.ToString(), out digit) == false;
		}
		catch (Exception exception1)
		{
			Exception exception = exception1;
			methodExecutionArgs.Exception = exception;
			AdviceTable27.NumericTextBoxKeyPressAspect.OnException(methodExecutionArgs);
			FlowBehavior flowBehavior = methodExecutionArgs.FlowBehavior;
			if (flowBehavior == FlowBehavior.Default || flowBehavior == FlowBehavior.RethrowException)
			{
				throw;
			}
			else if (flowBehavior == FlowBehavior.Continue || flowBehavior == FlowBehavior.Return)
			{
				methodExecutionArgs.Exception = null;
				return;
			}
			else if (flowBehavior == FlowBehavior.ThrowException)
			{
				throw methodExecutionArgs.Exception;
			}
			else
			{
				throw;
			}
		}
		finally
		{
			AdviceTable27.NumericTextBoxKeyPressAspect.OnExit(methodExecutionArgs);
		}
	}

	protected override void Dispose(bool disposing)
	{
		// components is disposed only on the disposing path, before the base class releases the
		// page itself.
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Builds and lays out the 17 controls. BeginInit/EndInit defer NumericUpDown value checks
	/// until all properties are set. The SetChildIndex(…, 0) calls run in reverse of the Add order,
	/// so these controls end at the front of the z-order in the order they were added. Only the
	/// four text boxes get the digit-only KeyPress handler.
	/// </summary>
	private void InitializeComponent()
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		AdviceTable27.InitializeComponentAspect.OnEntry(methodExecutionArgs);
		try
		{
			this.highNumberOfRowsTextBox = new TextBox();
			this.defaultComparisonPropertyLabel = new Label();
			this.defaultComparisonPropertyComboBox = new ComboBox();
			this.defaultNumberOfRowsUpDown = new NumericUpDown();
			this.defaultNumberOfRowsLabel = new Label();
			this.titleLabel = new Label();
			this.diffActualEstimatedUpDown = new NumericUpDown();
			this.maxRowsForSortLabel = new Label();
			this.maxCompileMemoryTextBox = new TextBox();
			this.maxCompileMemoryLabel = new Label();
			this.maxRowsForSortTextBox = new TextBox();
			this.maxPlanOperatorsTextBox = new TextBox();
			this.maxPlanOperatorsLabel = new Label();
			this.sliderPercentageUpDown = new NumericUpDown();
			this.sliderPercentageLabel = new Label();
			this.diffActualEstimatedLabel = new Label();
			this.enabledCheckBox = new CheckBox();
			((ISupportInitialize)this.defaultNumberOfRowsUpDown).BeginInit();
			((ISupportInitialize)this.diffActualEstimatedUpDown).BeginInit();
			((ISupportInitialize)this.sliderPercentageUpDown).BeginInit();
			base.SuspendLayout();
			this.highNumberOfRowsTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.highNumberOfRowsTextBox.Location = new Point(49, 202);
			this.highNumberOfRowsTextBox.MaxLength = 40;
			this.highNumberOfRowsTextBox.Name = "_tbSQLEpaHighNumberOfRows";
			this.highNumberOfRowsTextBox.Size = new System.Drawing.Size(204, 28);
			this.highNumberOfRowsTextBox.TabIndex = 74;
			this.highNumberOfRowsTextBox.Text = "1,000,000";
			this.highNumberOfRowsTextBox.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
			this.defaultComparisonPropertyLabel.AutoSize = true;
			this.defaultComparisonPropertyLabel.Location = new Point(244, 333);
			this.defaultComparisonPropertyLabel.Name = "_labelSQLEpaDefaultOperatorComparisonProperty";
			this.defaultComparisonPropertyLabel.Size = new System.Drawing.Size(334, 36);
			this.defaultComparisonPropertyLabel.TabIndex = 87;
			this.defaultComparisonPropertyLabel.Text = " Default Operator Comparison Property";
			this.defaultComparisonPropertyComboBox.DropDownHeight = 93;
			this.defaultComparisonPropertyComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.defaultComparisonPropertyComboBox.DropDownWidth = 185;
			this.defaultComparisonPropertyComboBox.FormattingEnabled = true;
			this.defaultComparisonPropertyComboBox.IntegralHeight = false;
			this.defaultComparisonPropertyComboBox.Location = new Point(49, 254);
			this.defaultComparisonPropertyComboBox.Name = "_cbSQLEpaDefaultOperatorComparisonProperty";
			this.defaultComparisonPropertyComboBox.Size = new System.Drawing.Size(335, 58);
			this.defaultComparisonPropertyComboBox.TabIndex = 72;
			this.defaultNumberOfRowsUpDown.BorderStyle = BorderStyle.FixedSingle;
			this.defaultNumberOfRowsUpDown.Location = new Point(49, 253);
			this.defaultNumberOfRowsUpDown.Name = "_tbSQLEpaDefaultNumberOfRows";
			this.defaultNumberOfRowsUpDown.Size = new System.Drawing.Size(204, 28);
			this.defaultNumberOfRowsUpDown.TabIndex = 0xB7;
			this.defaultNumberOfRowsUpDown.Value = new decimal(new int[] { 22, 0, 0, 0 });
			this.defaultNumberOfRowsUpDown.Visible = false;
			this.defaultNumberOfRowsLabel.AutoSize = true;
			this.defaultNumberOfRowsLabel.Location = new Point(244, 286);
			this.defaultNumberOfRowsLabel.Name = "_labelSQLEpaDefaultNumberOfRowsForMTS";
			this.defaultNumberOfRowsLabel.Size = new System.Drawing.Size(336, 36);
			this.defaultNumberOfRowsLabel.TabIndex = 79;
			this.defaultNumberOfRowsLabel.Text = " Default value for estimated # of rows";
			this.defaultNumberOfRowsLabel.Visible = false;
			this.titleLabel.AutoSize = true;
			this.titleLabel.Location = new Point(54, 49);
			this.titleLabel.Name = "_labelSQLEpaEnable";
			this.titleLabel.Size = new System.Drawing.Size(337, 36);
			this.titleLabel.TabIndex = 81;
			this.titleLabel.Text = "SQL Execution Plan Analysis";
			this.diffActualEstimatedUpDown.BorderStyle = BorderStyle.FixedSingle;
			this.diffActualEstimatedUpDown.Location = new Point(49, 42);
			this.diffActualEstimatedUpDown.Name = "_tbSQLEpaDiffActualEstimated";
			this.diffActualEstimatedUpDown.Size = new System.Drawing.Size(204, 28);
			this.diffActualEstimatedUpDown.TabIndex = 255;
			this.diffActualEstimatedUpDown.Value = new decimal(new int[] { 40, 0, 0, 0 });
			this.maxRowsForSortLabel.AutoSize = true;
			this.maxRowsForSortLabel.Location = new Point(244, 149);
			this.maxRowsForSortLabel.Name = "_labelSQLEpaMaxRowsForSort";
			this.maxRowsForSortLabel.Size = new System.Drawing.Size(338, 36);
			this.maxRowsForSortLabel.TabIndex = 246;
			this.maxRowsForSortLabel.Text = " MAX number of estimated rows for a Sort";
			this.maxCompileMemoryTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.maxCompileMemoryTextBox.Location = new Point(49, 339);
			this.maxCompileMemoryTextBox.MaxLength = 22;
			this.maxCompileMemoryTextBox.Name = "_tbSSMSToolsMaxOLMemoryForSQLEpa";
			this.maxCompileMemoryTextBox.Size = new System.Drawing.Size(204, 28);
			this.maxCompileMemoryTextBox.TabIndex = 216;
			this.maxCompileMemoryTextBox.Text = "0";
			this.maxCompileMemoryTextBox.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
			this.maxCompileMemoryLabel.AutoSize = true;
			this.maxCompileMemoryLabel.Location = new Point(244, 340);
			this.maxCompileMemoryLabel.Name = "_labelSQLEpaMaxResSizeForSQLEpa";
			this.maxCompileMemoryLabel.Size = new System.Drawing.Size(341, 36);
			this.maxCompileMemoryLabel.TabIndex = 185;
			this.maxCompileMemoryLabel.Text = " MAX memory reserved for OL analysis";
			this.maxRowsForSortTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.maxRowsForSortTextBox.Location = new Point(49, 131);
			this.maxRowsForSortTextBox.MaxLength = 10;
			this.maxRowsForSortTextBox.Name = "tbSQLEpaMaxRowsForSort";
			this.maxRowsForSortTextBox.Size = new System.Drawing.Size(204, 28);
			this.maxRowsForSortTextBox.TabIndex = 4;
			this.maxRowsForSortTextBox.Text = "10,000,000";
			this.maxRowsForSortTextBox.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
			this.maxPlanOperatorsTextBox.BorderStyle = BorderStyle.FixedSingle;
			this.maxPlanOperatorsTextBox.Location = new Point(49, 109);
			this.maxPlanOperatorsTextBox.MaxLength = 4;
			this.maxPlanOperatorsTextBox.Name = "linkTbSQLEpaMaxExecPlanNodes";
			this.maxPlanOperatorsTextBox.Size = new System.Drawing.Size(204, 28);
			this.maxPlanOperatorsTextBox.TabIndex = 0x43;
			this.maxPlanOperatorsTextBox.Text = "10,000";
			this.maxPlanOperatorsTextBox.KeyPress += new KeyPressEventHandler(this.NumericTextBox_KeyPress);
			this.maxPlanOperatorsLabel.AutoSize = true;
			this.maxPlanOperatorsLabel.Location = new Point(244, 79);
			this.maxPlanOperatorsLabel.Name = "label23";
			this.maxPlanOperatorsLabel.Size = new System.Drawing.Size(164, 36);
			this.maxPlanOperatorsLabel.TabIndex = 342;
			this.maxPlanOperatorsLabel.Text = "MAX allowed Plan Operators ";
			this.sliderPercentageUpDown.BorderStyle = BorderStyle.FixedSingle;
			this.sliderPercentageUpDown.Location = new Point(49, 59);
			this.sliderPercentageUpDown.Name = "_tbSQLEpaSliderStartingPercentage";
			this.sliderPercentageUpDown.Size = new System.Drawing.Size(204, 28);
			this.sliderPercentageUpDown.TabIndex = 113;
			this.sliderPercentageUpDown.Value = new decimal(new int[] { 63, 0, 0, 0 });
			this.sliderPercentageLabel.AutoSize = true;
			this.sliderPercentageLabel.Location = new Point(244, 177);
			this.sliderPercentageLabel.Name = "_labelSQLEpaSliderstartingPercentage";
			this.sliderPercentageLabel.Size = new System.Drawing.Size(343, 36);
			this.sliderPercentageLabel.TabIndex = 113;
			this.sliderPercentageLabel.Text = " Plan Explorer Filter Slider Percentage";
			this.diffActualEstimatedLabel.AutoSize = true;
			this.diffActualEstimatedLabel.Location = new Point(244, 77);
			this.diffActualEstimatedLabel.Name = "label6";
			this.diffActualEstimatedLabel.Size = new System.Drawing.Size(332, 36);
			this.diffActualEstimatedLabel.TabIndex = 0x10C;
			this.diffActualEstimatedLabel.Text = " Diff between Actual & Estimated Rows";
			this.enabledCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
			this.enabledCheckBox.AutoSize = true;
			this.enabledCheckBox.BackColor = SystemColors.Control;
			this.enabledCheckBox.FlatAppearance.BorderColor = Color.Black;
			this.enabledCheckBox.ForeColor = SystemColors.ControlText;
			this.enabledCheckBox.Location = new Point(75, 76);
			this.enabledCheckBox.Name = "_labelSQLEpaEnable";
			this.enabledCheckBox.Padding = new System.Windows.Forms.Padding(22, 0, 0, 0);
			this.enabledCheckBox.Size = new System.Drawing.Size(77, 78);
			this.enabledCheckBox.TabIndex = 0xB7;
			this.enabledCheckBox.Text = "enabled";
			this.enabledCheckBox.UseVisualStyleBackColor = false;
			base.AutoScaleDimensions = new SizeF(7f, 8f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new System.Drawing.Size(634, 725);
			base.Controls.Add(this.highNumberOfRowsTextBox);
			base.Controls.Add(this.enabledCheckBox);
			base.Controls.Add(this.defaultComparisonPropertyLabel);
			base.Controls.Add(this.defaultComparisonPropertyComboBox);
			base.Controls.Add(this.defaultNumberOfRowsUpDown);
			base.Controls.Add(this.defaultNumberOfRowsLabel);
			base.Controls.Add(this.titleLabel);
			base.Controls.Add(this.diffActualEstimatedUpDown);
			base.Controls.Add(this.maxRowsForSortLabel);
			base.Controls.Add(this.maxCompileMemoryTextBox);
			base.Controls.Add(this.diffActualEstimatedLabel);
			base.Controls.Add(this.maxCompileMemoryLabel);
			base.Controls.Add(this.sliderPercentageLabel);
			base.Controls.Add(this.maxRowsForSortTextBox);
			base.Controls.Add(this.sliderPercentageUpDown);
			base.Controls.Add(this.maxPlanOperatorsTextBox);
			base.Controls.Add(this.maxPlanOperatorsLabel);
			base.Name = "OptionsToolsPackSQLEpaControl";
			this.Text = "OptionsToolsPackSQLEpaControl";
			base.Controls.SetChildIndex(this.maxPlanOperatorsLabel, 0);
			base.Controls.SetChildIndex(this.maxPlanOperatorsTextBox, 0);
			base.Controls.SetChildIndex(this.sliderPercentageUpDown, 0);
			base.Controls.SetChildIndex(this.maxRowsForSortTextBox, 0);
			base.Controls.SetChildIndex(this.sliderPercentageLabel, 0);
			base.Controls.SetChildIndex(this.maxCompileMemoryLabel, 0);
			base.Controls.SetChildIndex(this.diffActualEstimatedLabel, 0);
			base.Controls.SetChildIndex(this.maxCompileMemoryTextBox, 0);
			base.Controls.SetChildIndex(this.maxRowsForSortLabel, 0);
			base.Controls.SetChildIndex(this.diffActualEstimatedUpDown, 0);
			base.Controls.SetChildIndex(this.titleLabel, 0);
			base.Controls.SetChildIndex(this.defaultNumberOfRowsLabel, 0);
			base.Controls.SetChildIndex(this.defaultNumberOfRowsUpDown, 0);
			base.Controls.SetChildIndex(this.defaultComparisonPropertyComboBox, 0);
			base.Controls.SetChildIndex(this.defaultComparisonPropertyLabel, 0);
			base.Controls.SetChildIndex(this.enabledCheckBox, 0);
			base.Controls.SetChildIndex(this.highNumberOfRowsTextBox, 0);
			((ISupportInitialize)this.defaultNumberOfRowsUpDown).EndInit();
			((ISupportInitialize)this.diffActualEstimatedUpDown).EndInit();
			((ISupportInitialize)this.sliderPercentageUpDown).EndInit();
			base.ResumeLayout(false);
			base.PerformLayout();
		}
		catch (Exception exception1)
		{
			Exception exception = exception1;
			methodExecutionArgs.Exception = exception;
			AdviceTable27.InitializeComponentAspect.OnException(methodExecutionArgs);
			FlowBehavior flowBehavior = methodExecutionArgs.FlowBehavior;
			if (flowBehavior == FlowBehavior.Default || flowBehavior == FlowBehavior.RethrowException)
			{
				throw;
			}
			else if (flowBehavior == FlowBehavior.Continue || flowBehavior == FlowBehavior.Return)
			{
				methodExecutionArgs.Exception = null;
				return;
			}
			else if (flowBehavior == FlowBehavior.ThrowException)
			{
				throw methodExecutionArgs.Exception;
			}
			else
			{
				throw;
			}
		}
		finally
		{
			AdviceTable27.InitializeComponentAspect.OnExit(methodExecutionArgs);
		}
	}

	[DebuggerAspectGeneratedCode]
	static EpaSettingsForm()
	{
		// A static constructor runs once, before the first instance is created or a static member
		// is used, so Warmup precedes every wrapped method of this class.
		AdviceTable27.Warmup();
	}
}
