using SSMSToolsPackFeatures.Licensing;

internal sealed partial class LicenseForm
{
	/// <summary>
	/// The form's other half: no copy holds its constructor. The messages' font is the one the
	/// designer gives, and the check box shows the inverse of the setting that Close stores.
	/// </summary>
	public LicenseForm()
	{
		InitializeComponent();
		fixedDpiFont = textBoxMessages.Font;
		confirmHandler = new ConfirmHandler();
		checkBoxDisplayAtStartup.Checked = !LicensingSettings.GetInstance().ShowAtStartup;
	}
}
