using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace AlneNex.Licensing.Internal
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [DebuggerNonUserCode]
    internal class LicenseResources
    {
        private static ResourceManager resourceManager;
        private static CultureInfo resourceCulture;

        internal LicenseResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("A.\u0010", typeof(LicenseResources).Assembly);
                }
                return resourceManager;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static byte[] AlneNexLangenUS => (byte[])ResourceManager.GetObject("AlneNexLangenUS", resourceCulture);

        internal static byte[] AlneNexLangesES => (byte[])ResourceManager.GetObject("AlneNexLangesES", resourceCulture);

        internal static byte[] AlneNexLangfrFR => (byte[])ResourceManager.GetObject("AlneNexLangfrFR", resourceCulture);

        internal static byte[] AlneNexLangptPT => (byte[])ResourceManager.GetObject("AlneNexLangptPT", resourceCulture);

        internal static byte[] AlneNexLangzhHans => (byte[])ResourceManager.GetObject("AlneNexLangzhHans", resourceCulture);
    }
}
