using System.Drawing;
using System.Globalization;
using System.Resources;

namespace SSMSToolsPackFeatures.Properties {
    [System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    internal sealed class Resources {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources() {
        }

        internal static ResourceManager GetResourceManager() {
            if (resourceMan == null) {
                resourceMan = new ResourceManager(typeof(Resources).FullName, typeof(Resources).Assembly);
            }
            return resourceMan;
        }

        internal static Bitmap GetBitmap01() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap01", resourceCulture);
        }

        internal static Bitmap GetBitmap02() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap02", resourceCulture);
        }

        internal static Bitmap GetBitmap03() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap03", resourceCulture);
        }

        internal static Bitmap GetBitmap04() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap04", resourceCulture);
        }

        internal static Bitmap GetBitmap05() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap05", resourceCulture);
        }

        internal static Bitmap GetBitmap06() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap06", resourceCulture);
        }

        internal static Bitmap GetBitmap07() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap07", resourceCulture);
        }

        internal static Bitmap GetBitmap08() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap08", resourceCulture);
        }

        internal static Bitmap GetBitmap09() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap09", resourceCulture);
        }

        internal static Bitmap GetBitmap10() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap10", resourceCulture);
        }

        internal static Bitmap GetBitmap11() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap11", resourceCulture);
        }

        internal static Bitmap GetBitmap12() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap12", resourceCulture);
        }

        internal static Bitmap GetBitmap13() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap13", resourceCulture);
        }

        internal static Bitmap GetBitmap14() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap14", resourceCulture);
        }

        internal static Bitmap GetBitmap15() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap15", resourceCulture);
        }

        internal static Bitmap GetBitmap16() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap16", resourceCulture);
        }

        internal static Bitmap GetBitmap17() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap17", resourceCulture);
        }

        internal static Bitmap GetBitmap18() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap18", resourceCulture);
        }

        internal static Bitmap GetBitmap19() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap19", resourceCulture);
        }

        internal static Bitmap GetBitmap20() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap20", resourceCulture);
        }

        internal static Bitmap GetBitmap21() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap21", resourceCulture);
        }

        internal static Bitmap GetBitmap22() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap22", resourceCulture);
        }

        internal static Bitmap GetBitmap23() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap23", resourceCulture);
        }

        internal static Bitmap GetBitmap24() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap24", resourceCulture);
        }

        internal static Bitmap GetBitmap25() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap25", resourceCulture);
        }

        internal static Bitmap GetBitmap26() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap26", resourceCulture);
        }

        internal static Bitmap GetBitmap27() {
            return (Bitmap)GetResourceManager().GetObject("Bitmap27", resourceCulture);
        }
    }
}
