/*
 * Wraps a single IDE Command and the command bar controls placed for it. InsertControl creates
 * controls and records them in m_controls, and cmd_Execute forwards to the callback given to
 * SetCallback. RemoveControls deletes every recorded control, unregisters the command from the
 * menu command service and the proffer service, and clears m_cmd.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell.Interop;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Class to manage command registration and control placement.
/// </summary>
public sealed class ToolbarCommand
{
    //#############################################################################
    public delegate bool ItemCallback();

    private Command m_cmd;
    /// <summary>
    /// Every control InsertControl creates is listed here so RemoveControls can delete it.
    /// </summary>
    private List<CommandBarControl> m_controls = new List<CommandBarControl>();
    /// <summary>
    /// cmd_Execute calls this without a null check, so SetCallback must run first.
    /// </summary>
    private ItemCallback m_eh = null;

    private IVsProfferCommands3 m_profferCommands = null;
    private IMenuCommandService m_menuCommandService = null;

    #region Constructors & Initialization
    public Command Command
    {
        get
        {
            return m_cmd;
        }
    }

    public void SetCallback(ItemCallback pCallback)
    {
        m_eh = pCallback;
    }

    // ------------------------------------------------------------------
    void cmd_BeforeQueryStatus(object sender, EventArgs e)
    {
    }

    // ------------------------------------------------------------------
    void cmd_Execute(object sender, EventArgs e)
    {
        // The callback's bool result is discarded.
        m_eh();
    }
    #endregion

    #region Command Control Add and Remove
    // ------------------------------------------------------------------
    public bool ShouldShowControl()
    {
        return true;
    }

    public CommandBarControl AddControlToBar(CommandBar pCommandBar)
    {
        // Command bar indexes start at 1, so Count + 1 places the control after the last one.
        return InsertControl(pCommandBar, pCommandBar.Controls.Count + 1, false);
    }

    public CommandBarControl InsertControl(CommandBar pCommandBar, int iIndex, bool beginGroup)
    {
        CommandBarControl control = (CommandBarControl)m_cmd.AddControl(pCommandBar, iIndex);

        control.BeginGroup = beginGroup;
        m_controls.Add(control);

        return control;
    }

    public void RemoveControls()
    {
        CommandID cmdId = null;
        MenuCommand menuCommand = null;

        // Walking backward keeps the loop valid while RemoveControl shrinks m_controls.
        for (int i = m_controls.Count - 1; i >= 0; i--)
        {
            CommandBarControl bcControl = (CommandBarControl)m_controls[i];
            RemoveControl(bcControl);
        }

        // The command ID pairs a fixed command-set GUID with m_cmd.ID, which must match how the
        // command was registered.
        cmdId = new CommandID(new Guid("{7ead5bed-828a-4dee-adff-0cf871ba4cd8}"), m_cmd.ID);
        menuCommand = m_menuCommandService.FindCommand(cmdId);
        m_menuCommandService.RemoveCommand(menuCommand);

        m_profferCommands.RemoveNamedCommand(m_cmd.Name);

        // After this, the Command property returns null.
        m_cmd = null;
    }

    public void RemoveControl(CommandBarControl pBCToRemove)
    {
        // Exceptions are swallowed, so one control that fails to delete does not stop
        // RemoveControls.
        try
        {
            m_controls.Remove(pBCToRemove);
            pBCToRemove.Delete(true);
        }
        catch (Exception)
        {
        }
    }
    #endregion
}
