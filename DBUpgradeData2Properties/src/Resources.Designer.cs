namespace DBUpgradeData2.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        public Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DBUpgradeData2.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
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

        public static System.Drawing.Bitmap anaglyph
        {
            get
            {
                object obj = ResourceManager.GetObject("anaglyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap anaglyph_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("anaglyph_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap auxilary
        {
            get
            {
                object obj = ResourceManager.GetObject("auxilary", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap auxilary_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("auxilary_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Balance
        {
            get
            {
                object obj = ResourceManager.GetObject("Balance", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap BalanceFeatured
        {
            get
            {
                object obj = ResourceManager.GetObject("BalanceFeatured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap binoc
        {
            get
            {
                object obj = ResourceManager.GetObject("binoc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap binoc_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("binoc_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap contest
        {
            get
            {
                object obj = ResourceManager.GetObject("contest", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap contest_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("contest_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap contrast
        {
            get
            {
                object obj = ResourceManager.GetObject("contrast", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap contrast_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("contrast_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Digital_Optometry_Flyer_01s
        {
            get
            {
                object obj = ResourceManager.GetObject("Digital_Optometry_Flyer_01s", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap dispencing
        {
            get
            {
                object obj = ResourceManager.GetObject("dispencing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Dispencing_highlighted
        {
            get
            {
                object obj = ResourceManager.GetObject("Dispencing_highlighted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Driverwear_InfoCentre_lowres
        {
            get
            {
                object obj = ResourceManager.GetObject("Driverwear_InfoCentre_lowres", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap drivewear
        {
            get
            {
                object obj = ResourceManager.GetObject("drivewear", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap drivewear_highlight
        {
            get
            {
                object obj = ResourceManager.GetObject("drivewear_highlight", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap duocir
        {
            get
            {
                object obj = ResourceManager.GetObject("duocir", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap duocirFeatured
        {
            get
            {
                object obj = ResourceManager.GetObject("duocirFeatured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap EDTRS_1
        {
            get
            {
                object obj = ResourceManager.GetObject("EDTRS_1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap EDTRS_1_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("EDTRS_1_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap EDTRS_2
        {
            get
            {
                object obj = ResourceManager.GetObject("EDTRS_2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap EDTRS_2_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("EDTRS_2_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap EDTRS_R
        {
            get
            {
                object obj = ResourceManager.GetObject("EDTRS_R", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap EDTRS_R_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("EDTRS_R_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap ETDRS
        {
            get
            {
                object obj = ResourceManager.GetObject("ETDRS", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap ETDRS_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("ETDRS_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap IxvoRix
        {
            get
            {
                object obj = ResourceManager.GetObject("IxvoRix", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap IxvoRixFeatured
        {
            get
            {
                object obj = ResourceManager.GetObject("IxvoRixFeatured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap fdhor_b_new
        {
            get
            {
                object obj = ResourceManager.GetObject("fdhor_b_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap fdhor_w_new
        {
            get
            {
                object obj = ResourceManager.GetObject("fdhor_w_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap fdvert_b_new
        {
            get
            {
                object obj = ResourceManager.GetObject("fdvert_b_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap fdvert_w_new
        {
            get
            {
                object obj = ResourceManager.GetObject("fdvert_w_new", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap glyph
        {
            get
            {
                object obj = ResourceManager.GetObject("glyph", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap glyph_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("glyph_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap hess
        {
            get
            {
                object obj = ResourceManager.GetObject("hess", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap HESS_Backgrounds_square
        {
            get
            {
                object obj = ResourceManager.GetObject("HESS_Backgrounds_square", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap HESS_Backgrounds_wide
        {
            get
            {
                object obj = ResourceManager.GetObject("HESS_Backgrounds_wide", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap hess_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("hess_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info
        {
            get
            {
                object obj = ResourceManager.GetObject("info", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_anatomy_of_lens
        {
            get
            {
                object obj = ResourceManager.GetObject("info_anatomy_of_lens", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_angle
        {
            get
            {
                object obj = ResourceManager.GetObject("info_angle", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_arc
        {
            get
            {
                object obj = ResourceManager.GetObject("info_arc", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_astig
        {
            get
            {
                object obj = ResourceManager.GetObject("info_astig", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_bf
        {
            get
            {
                object obj = ResourceManager.GetObject("info_bf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_cataract
        {
            get
            {
                object obj = ResourceManager.GetObject("info_cataract", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Info_Centre_T6_1280x1024c
        {
            get
            {
                object obj = ResourceManager.GetObject("Info_Centre_T6_1280x1024c", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_cornea
        {
            get
            {
                object obj = ResourceManager.GetObject("info_cornea", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_diabetic
        {
            get
            {
                object obj = ResourceManager.GetObject("info_diabetic", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_dryeye
        {
            get
            {
                object obj = ResourceManager.GetObject("info_dryeye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_eom
        {
            get
            {
                object obj = ResourceManager.GetObject("info_eom", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_glaucoma
        {
            get
            {
                object obj = ResourceManager.GetObject("info_glaucoma", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_highlighted
        {
            get
            {
                object obj = ResourceManager.GetObject("info_highlighted", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_htn
        {
            get
            {
                object obj = ResourceManager.GetObject("info_htn", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_hyperopia
        {
            get
            {
                object obj = ResourceManager.GetObject("info_hyperopia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_kconus
        {
            get
            {
                object obj = ResourceManager.GetObject("info_kconus", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_macula
        {
            get
            {
                object obj = ResourceManager.GetObject("info_macula", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_maculadegen
        {
            get
            {
                object obj = ResourceManager.GetObject("info_maculadegen", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_mf
        {
            get
            {
                object obj = ResourceManager.GetObject("info_mf", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_myopia
        {
            get
            {
                object obj = ResourceManager.GetObject("info_myopia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_normaleye
        {
            get
            {
                object obj = ResourceManager.GetObject("info_normaleye", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_onh
        {
            get
            {
                object obj = ResourceManager.GetObject("info_onh", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_presbyopia
        {
            get
            {
                object obj = ResourceManager.GetObject("info_presbyopia", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_reader
        {
            get
            {
                object obj = ResourceManager.GetObject("info_reader", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_retina
        {
            get
            {
                object obj = ResourceManager.GetObject("info_retina", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_sv
        {
            get
            {
                object obj = ResourceManager.GetObject("info_sv", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap info_tearlayer
        {
            get
            {
                object obj = ResourceManager.GetObject("info_tearlayer", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap invert
        {
            get
            {
                object obj = ResourceManager.GetObject("invert", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap no_video
        {
            get
            {
                object obj = ResourceManager.GetObject("no_video", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap rg8_w
        {
            get
            {
                object obj = ResourceManager.GetObject("rg8_w", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap rg8_w_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("rg8_w_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap support_icon
        {
            get
            {
                object obj = ResourceManager.GetObject("support_icon", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap T6_man_web
        {
            get
            {
                object obj = ResourceManager.GetObject("T6_man_web", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap T6_woman_web
        {
            get
            {
                object obj = ResourceManager.GetObject("T6_woman_web", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Transitions
        {
            get
            {
                object obj = ResourceManager.GetObject("Transitions", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap Transitions_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("Transitions_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TVII_InfoCentre_lowres
        {
            get
            {
                object obj = ResourceManager.GetObject("TVII_InfoCentre_lowres", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TXA
        {
            get
            {
                object obj = ResourceManager.GetObject("TXA", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TXA_web
        {
            get
            {
                object obj = ResourceManager.GetObject("TXA_web", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TXActive
        {
            get
            {
                object obj = ResourceManager.GetObject("TXActive", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TXActive_selected
        {
            get
            {
                object obj = ResourceManager.GetObject("TXActive_selected", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap TXActive2
        {
            get
            {
                object obj = ResourceManager.GetObject("TXActive2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap va
        {
            get
            {
                object obj = ResourceManager.GetObject("va", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap VA_featured
        {
            get
            {
                object obj = ResourceManager.GetObject("VA_featured", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video
        {
            get
            {
                object obj = ResourceManager.GetObject("video", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video_background
        {
            get
            {
                object obj = ResourceManager.GetObject("video_background", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video_is_playing
        {
            get
            {
                object obj = ResourceManager.GetObject("video_is_playing", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video1
        {
            get
            {
                object obj = ResourceManager.GetObject("video1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video2
        {
            get
            {
                object obj = ResourceManager.GetObject("video2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video3
        {
            get
            {
                object obj = ResourceManager.GetObject("video3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video4
        {
            get
            {
                object obj = ResourceManager.GetObject("video4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video5
        {
            get
            {
                object obj = ResourceManager.GetObject("video5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video6
        {
            get
            {
                object obj = ResourceManager.GetObject("video6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video7
        {
            get
            {
                object obj = ResourceManager.GetObject("video7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap video8
        {
            get
            {
                object obj = ResourceManager.GetObject("video8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        public static System.Drawing.Bitmap XTRActive_InfoCentre_lowres
        {
            get
            {
                object obj = ResourceManager.GetObject("XTRActive_InfoCentre_lowres", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
