namespace SSMSToolsPackFeatures.Properties {
    // The plan analyzer's summary indicator (012 StatusIndicatorPanel): with and without plan-wide findings.
    // Their art is not in the first commit, so each is a blank placeholder (as in 015's Resources.ControlImages.cs).
    internal sealed partial class Resources {
        internal static System.Drawing.Bitmap GetActiveImage() { return Blank(38); }
        internal static System.Drawing.Bitmap GetInactiveImage() { return Blank(38); }
        // The column filter panel's histograms' copy button (012 HistogramControl), blank as well.
        internal static System.Drawing.Bitmap GetCopyImage() { return Blank(16); }
    }
}
