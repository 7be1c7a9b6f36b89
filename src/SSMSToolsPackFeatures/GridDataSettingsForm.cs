/*
 * Shows the grid data operation settings in a dialog: the shared settings object fills the
 * controls on construction, and ApplySettings copies the control values back before the base
 * dialog saves. InitializeComponent must run first, since it creates the controls being filled.
 */
#region Imports

using System;
using System.Windows.Forms;

using SSMSToolsPackFeatures.GridDataOperations;

#endregion

#region GridDataSettingsForm

public partial class GridDataSettingsForm : SettingsDialog
{
    #region Constructors

    public GridDataSettingsForm()
    {
        InitializeComponent();
        InitializeSettings();
    }

    #endregion

    #region Private Methods

    private void InitializeSettings()
    {
        base.LocalSettings = GridDataOperationsSettings.GetInstance();
        Enabled.Checked = GridDataOperationsSettings.GetInstance().Enabled;
        // Setting Value throws ArgumentOutOfRangeException when a stored setting lies outside the
        // control's designer range, such as MaxCells above 750000.
        MaxCells.Value = GridDataOperationsSettings.GetInstance().MaxCells;
        TopValues.Value = GridDataOperationsSettings.GetInstance().TopNValues;
        DecimalNumbers.Value = GridDataOperationsSettings.GetInstance().NumberOfDecimalPlaces;
    }

    #endregion

    #region Setting Methods

    protected override bool ApplySettings()
    {
        GridDataOperationsSettings.GetInstance().Enabled = Enabled.Checked;
        GridDataOperationsSettings.GetInstance().TopNValues = Convert.ToInt32(TopValues.Value);
        GridDataOperationsSettings.GetInstance().MaxCells = Convert.ToInt32(MaxCells.Value);
        GridDataOperationsSettings.GetInstance().NumberOfDecimalPlaces = Convert.ToInt16(DecimalNumbers.Value);
        // This runs after the values are copied so the base save sees them.
        var saveResult = base.ApplySettings();
        return saveResult;
    }

    #endregion
}

#endregion
