// 016's SettingDefinition is 012's Setting (012's DefaultSettings is the one built)
global using SettingDefinition = Setting;
using System.Collections.Generic;
using PostSharp.Aspects;

/// <summary>
/// The plan analyzer's settings page, its other half (not in the first commit): the analyzer's
/// settings command (012 EpaToolsPackage.ShowSettings) opens it with the analyze command as its
/// run handler; it loads the settings when it is made.
/// </summary>
internal sealed partial class EpaSettingsForm
{
    public EpaSettingsForm(CommandBinder.ClickHandler runHandler)
        : base(runHandler)
    {
        this.InitializeComponent();
        this.LoadSettings();
    }
}

namespace SSMSToolsPackGeneral
{
    /// <summary>016's option-page base (declared nowhere): the option-page base under the names its plan analyzer page uses.</summary>
    internal class SettingsPageBase : SettingsDialogBase
    {
        public SettingsPageBase(CommandBinder.ClickHandler runHandler)
            : base(runHandler)
        {
        }

        /// <summary>Saves the page's settings; the dialog's OK and Apply run it.</summary>
        protected virtual bool SaveSettings()
        {
            return base.ApplySettings();
        }

        protected override bool ApplySettings()
        {
            return this.SaveSettings();
        }

        /// <summary>Called when the page turns the analyzer off; its body is not in the first commit and no caller tells what it does, so it does nothing.</summary>
        internal static void OnAnalyzerTurnedOff()
        {
        }
    }
}

/// <summary>The aspects woven into EpaSettingsForm's methods; PostSharp is not served, so they run as written.</summary>
internal static class AdviceTable27
{
    internal static readonly WovenAspect LoadSettingsAspect = new WovenAspect(), SaveSettingsAspect = LoadSettingsAspect, NumericTextBoxKeyPressAspect = LoadSettingsAspect, InitializeComponentAspect = LoadSettingsAspect;

    internal static void Warmup()
    {
    }
}

internal sealed partial class DefaultSettings
{
    /// <summary>The defaults under the name 016's plan analyzer page reads them by.</summary>
    internal static List<Setting> Definitions
    {
        get { return Settings; }
    }
}

internal sealed partial class Setting
{
    /// <summary>The default's label (its value), under 016's name.</summary>
    internal string GetLabel()
    {
        return this.GetValue();
    }
}
