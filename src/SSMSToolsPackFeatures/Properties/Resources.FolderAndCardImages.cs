namespace SSMSToolsPackFeatures.Properties {
    // 013's custom folders' folder icon and a favourite card's button images (delete, Object
    // Explorer, new query, change connection), under 013's names for them; their art is not in the
    // first commit, so each is a blank placeholder of the size a tree or button shows (as in 015's Resources.ControlImages.cs).
    internal sealed partial class Resources {
        internal static System.Drawing.Bitmap GetBitmap18() { return Blank(16); }
        internal static System.Drawing.Bitmap GetBitmap03() { return Blank(16); }
        internal static System.Drawing.Bitmap GetBitmap05() { return Blank(16); }
        internal static System.Drawing.Bitmap GetBitmap06() { return Blank(16); }
        internal static System.Drawing.Bitmap GetBitmap07() { return Blank(16); }
    }
}
