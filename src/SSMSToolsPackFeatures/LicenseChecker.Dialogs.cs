using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// The licence checker as the connector creates it at its start: its register button goes on the
/// add-in's menu. Nothing in the first commit calls its expiry check or its licence check.
/// </summary>
public partial class LicenseChecker
{
  public LicenseChecker(AddInConnector owner) : base(owner)
  {
    this.AddMenuButton();
  }
}

/// <summary>
/// The notice the expiry check shows when this build is newer than the licensed version (no part
/// declares it): the versions and the days left.
/// </summary>
internal sealed class ExpiryDialog : Form
{
  public ExpiryDialog(int currentMajor, int licensedMajor, int daysLeft, LicenseChecker checker)
  {
    this.Text = "Licence";
    this.ClientSize = new Size(360, 110);
    this.FormBorderStyle = FormBorderStyle.FixedDialog;
    this.StartPosition = FormStartPosition.CenterParent;
    Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel, Location = new Point(270, 75) };
    this.Controls.Add(new Label { Name = "messageLabel", Location = new Point(12, 12), Size = new Size(336, 55), Text = "This is version " + currentMajor + "; the licence is for version " + licensedMajor + ". Days left: " + daysLeft + "." });
    this.Controls.Add(close);
    this.CancelButton = close;
  }
}

/// <summary>The licence checker's registration dialog is the activation dialog (016 SettingsForm).</summary>
internal sealed partial class SettingsForm
{
  public SettingsForm(LicenseChecker checker) : this()
  {
  }
}
