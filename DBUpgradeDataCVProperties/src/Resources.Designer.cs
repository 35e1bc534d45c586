#pragma warning disable 1591

namespace DBUpgradeDataCV.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public partial class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DBUpgradeDataCV.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_01_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_01_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_02_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_02_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_03_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_03_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_04_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_04_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_05_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_05_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_06_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_06_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_07_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_07_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_08_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_08_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_09_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_09_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _36_YB_Slide_10_White_High {
            get {
                object obj = ResourceManager.GetObject("_36_YB_Slide_10_White_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap _60___Gross_Stereopsis___B {
            get {
                object obj = ResourceManager.GetObject("_60___Gross_Stereopsis___B", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap color {
            get {
                object obj = ResourceManager.GetObject("color", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap No_3_Control_screen__copy {
            get {
                object obj = ResourceManager.GetObject("No_3_Control_screen__copy", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_01_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_01_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_02_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_02_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_03_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_03_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_04_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_04_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_05_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_05_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_06_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_06_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_07_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_07_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_08_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_08_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_09_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_09_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }

        public static global::System.Drawing.Bitmap RG_Slide_10_High {
            get {
                object obj = ResourceManager.GetObject("RG_Slide_10_High", resourceCulture);
                return ((global::System.Drawing.Bitmap)(obj));
            }
        }
    }
}
#pragma warning restore 1591
