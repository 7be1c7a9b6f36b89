using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

/// <summary>
/// Walks the controls under a control.
/// </summary>
public static class ControlTree
{
    /// <summary>
    /// Every control under the given one, at any depth; deeper controls come before the direct
    /// children.
    /// </summary>
    public static IEnumerable<Control> GetAllChildren(Control control)
    {
        IEnumerable<Control> children = control.Controls.Cast<Control>();
        return children.SelectMany(child => GetAllChildren(child)).Concat(children);
    }

    public static IEnumerable<Control> GetControlTreeAsListByChildren(Control control)
    {
        return GetAllChildren(control);
    }
}
