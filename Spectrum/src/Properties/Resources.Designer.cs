namespace Spectrum.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [DebuggerNonUserCode]
    internal class Resources
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resources()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("Spectrum.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = manager;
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

        internal static Bitmap _20120904042640995_easyicon_cn_256
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("20120904042640995_easyicon_cn_256", resourceCulture);
            }
        }

        internal static Bitmap ArrowUp
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("ArrowUp", resourceCulture);
            }
        }

        internal static Bitmap contrast
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("contrast", resourceCulture);
            }
        }

        internal static Bitmap invert
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("invert", resourceCulture);
            }
        }

        internal static Bitmap random
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("random", resourceCulture);
            }
        }

        internal static Bitmap Refresh
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Refresh", resourceCulture);
            }
        }

        internal static Bitmap Round
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Round", resourceCulture);
            }
        }

        internal static Bitmap spectrumlogo2
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("spectrumlogo2", resourceCulture);
            }
        }

        internal static Bitmap TopLeft
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("TopLeft", resourceCulture);
            }
        }

        internal static Bitmap TopRight
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("TopRight", resourceCulture);
            }
        }

        internal static Bitmap voice1
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("voice1", resourceCulture);
            }
        }

        internal static Bitmap voice2
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("voice2", resourceCulture);
            }
        }

        internal static Bitmap voice3
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("voice3", resourceCulture);
            }
        }

        internal static Bitmap voice4
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("voice4", resourceCulture);
            }
        }

        internal static Bitmap Wheelchair_Blue_L
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Wheelchair_Blue_L", resourceCulture);
            }
        }

        internal static Bitmap Wheelchair_White_L
        {
            get
            {
                return (Bitmap) ResourceManager.GetObject("Wheelchair_White_L", resourceCulture);
            }
        }
    }
}
