namespace SSMSToolsPackFeatures.Properties {
    // 013's custom folders' folder icon, under 013's name for it; its art is not in the first
    // commit, so it is a blank placeholder of the size a tree shows (as in Resources.2.cs).
    internal sealed partial class Resources {
        internal static System.Drawing.Bitmap GetBitmap18() { return Blank(16); }
    }
}
