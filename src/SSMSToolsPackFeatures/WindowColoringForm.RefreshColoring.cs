internal sealed partial class WindowColoringForm
{
    /// <summary>
    /// No copy holds this half. The open windows take the rules when their colouring controller
    /// reloads the settings, which it does itself once this dialog closes with OK (013's
    /// WindowColorizer); the dialog has nothing more to repaint.
    /// </summary>
    private void RefreshColoring()
    {
    }
}
