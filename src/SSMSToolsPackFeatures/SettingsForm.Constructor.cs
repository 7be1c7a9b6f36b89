using SSMSToolsPackFeatures.Licensing;

internal sealed partial class SettingsForm
{
  /// <summary>
  /// The form's other half: no copy holds its constructor. The check box shows the setting that
  /// Close stores.
  /// </summary>
  public SettingsForm()
  {
    this.InitializeComponent();
    this.confirmHandler = new ConfirmHandler();
    this.chbStartup.Checked = LicensingSettings.GetInstance().ShowAtStartup;
  }
}
