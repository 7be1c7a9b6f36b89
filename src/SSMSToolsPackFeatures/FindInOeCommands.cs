/*
 * Registers two buttons, one at the end of the Tools menu with an optional key binding and one in
 * the editor context menu, and wires each to its own click handler. The two enablement checks
 * share a gate: both feature flags in the settings singleton must be on. Only then does
 * CanShowInOE decide, given either the active window's frame or the focused grid object.
 */
using EnvDTE80;
using System;
using SSMSToolsPackFeatures.EdPlus;

internal sealed partial class FindInOeCommands
{
    private void AddMenuShowInOEExplorer()
    {
        // Trimming makes a whitespace-only setting count as empty, and the prefix is added only
        // when something remains, so an empty setting never becomes a bare prefix.
        String shortCut = EdPlusSettings.GetInstance().FindInOEShortCut.Trim();

        if (shortCut != "")
            shortCut = Global.CommandEvents.KeyBindingShortCutPrefix + shortCut;

        CommandBinder cmd = Global.MenuHelper.CommandManager.AddCommand(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(66558), StringTable.GetString(66503), StringTable.GetString(66503), 0, shortCut, vsCommandStyle.vsCommandStyleText);
        cmd.SetExecuteHandler(new CommandBinder.ClickHandler(OnShowInOEExecute));
        // Using Count + 1 places the button after every control already on the Tools menu.
        cmd.AddButtonAt(Global.MenuHelper.ToolsMenu, Global.MenuHelper.ToolsMenu.Controls.Count + 1, false);
    }

    private void AddContextMenuShowInOE()
    {
        CommandBinder cmd = Global.MenuHelper.CommandManager.AddCommand(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(66479), StringTable.GetString(66437), StringTable.GetString(66413), 0, "", vsCommandStyle.vsCommandStyleText);
        cmd.SetExecuteHandler(new CommandBinder.ClickHandler(OnShowInOEContextExecute));
        cmd.AddControlTo(Global.MenuHelper.CommandManager.EditorContextMenu);
    }

    internal bool IsFindInOeEnabled()
    {
        // Both the master Enabled flag and EnableFindInOE must be true, otherwise the active
        // window is never inspected.
        if (!EdPlusSettings.GetInstance().Enabled || !EdPlusSettings.GetInstance().EnableFindInOE)
            return false;

        return CanShowInOE(EdPlusWorkspaceManager.GetWindowFrame(Global.ApplicationObject.ActiveWindow));
    }

    internal bool IsFindInOeEnabledForWindow()
    {
        if (!EdPlusSettings.GetInstance().Enabled || !EdPlusSettings.GetInstance().EnableFindInOE)
            return false;

        // This differs from IsFindInOeEnabled only in handing the focused grid object, rather than
        // the active window frame, to CanShowInOE.
        return CanShowInOE(GetFocusedGridObject());
    }
}
