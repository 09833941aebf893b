namespace Helpers
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Reflection;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [DebuggerNonUserCode]
    internal sealed class AppResources
    {
        private static ResourceManager resourceMan = null;

        static CultureInfo resourceCulture = null;

        internal AppResources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    resourceMan = new ResourceManager(StringTable.Get(12437), typeof(AppResources).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap DftLogo
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12446), resourceCulture);
                return (System.Drawing.Bitmap)(obj);
            }
        }

        internal static System.Drawing.Bitmap GreenTick
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12461), resourceCulture);
                return (System.Drawing.Bitmap)(obj);
            }
        }

        internal static System.Drawing.Bitmap Help
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12480), resourceCulture);
                return (System.Drawing.Bitmap)(obj);
            }
        }

        internal static System.Drawing.Bitmap Loading
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12489), resourceCulture);
                return (System.Drawing.Bitmap)(obj);
            }
        }

        internal static System.Drawing.Bitmap LoadingImage
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12504), resourceCulture);
                return (System.Drawing.Bitmap)(obj);
            }
        }

        internal static System.Drawing.Bitmap Logo2
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12529), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LTOLogo
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12540), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RedCross
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12555), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap RevealPass
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12572), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Warning
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12593), resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Icon WifiWizard
        {
            get
            {
                object obj = ResourceManager.GetObject(StringTable.Get(12608), resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
    }
}
