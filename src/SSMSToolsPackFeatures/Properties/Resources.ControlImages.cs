namespace SSMSToolsPackFeatures.Properties {
    // The other half of Resources: images drawn by 012's FindBarControl, FloatingTip and RadioOptionPanel.
    // Their art is not in the first commit, so each is a blank placeholder of the size the control shows.
    internal sealed partial class Resources {
        private static System.Drawing.Bitmap Blank(int size) {
            return new System.Drawing.Bitmap(size, size);
        }

        internal static System.Drawing.Bitmap CloseImage() { return Blank(16); }
        internal static System.Drawing.Bitmap ResultsOutputImage() { return Blank(48); }
        internal static System.Drawing.Bitmap TestOutputImage() { return Blank(48); }
        internal static System.Drawing.Bitmap SqlOutputImage() { return Blank(48); }
        internal static System.Drawing.Bitmap arrowDown_8b0905_24px { get { return Blank(24); } }
        internal static System.Drawing.Bitmap arrowDown_70b71b_24px { get { return Blank(24); } }
        internal static System.Drawing.Bitmap Down_14px { get { return Blank(14); } }
    }
}
