/*
 * Loads one group's content from a remote XML document at URL into Products, each holding
 * FeatureEntry and GroupImageEntry lists, and SaveContent writes the same element layout to a file
 * the user picks. LoadContent first resets welcome-screen files, banner images and several
 * SpectrumSettings values through CleanUpGCM. When GCMManagementActive is false, recognised
 * feature entries are applied at once to local HTML, CSS, screensaver folders and settings instead
 * of being kept as data. Every download goes through the one shared WebClient, started
 * asynchronously and then polled until idle, so files arrive one at a time on the calling thread.
 * Status text reaches subscribers through the ContentFetchStatusUpdate event, and each download
 * target path is checked with IsInsideFolder first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Xml;
using Libraries;
using System.IO;
using System.Windows.Forms;

namespace GroupContentClient
{
    /// <summary>
    /// One group's content: its identity fields, the parsed product list with a current selection,
    /// and the methods that fetch, apply, cache and save that content.
    /// </summary>
    public class GroupItem
    {
        /// <summary>
        /// When false, LoadContent filters feature entries by license and applies recognised kinds
        /// straight to the local welcome screen, landing page, screensaver and settings, leaving
        /// them out of Products; when true, every FeatureEntry is parsed and stored without being
        /// applied.
        /// </summary>
        public bool GCMManagementActive = false;
        public delegate void ContentFetchStatusUpdateDelegate(string Message);
        /// <summary>
        /// The explicit add and remove accessors store handlers in the private fsud field, which
        /// lets this class test it for null and invoke it directly.
        /// </summary>
        public event ContentFetchStatusUpdateDelegate ContentFetchStatusUpdate
        {
            add { fsud += value; }
            remove { fsud -= value; }
        }
        /// <summary>
        /// Null until a handler is added; UpdateStatus checks for that before invoking, so status
        /// calls with no subscribers do nothing.
        /// </summary>
        private ContentFetchStatusUpdateDelegate fsud;

        /// <summary>
        /// Shared by every download in this class; each caller waits for IsBusy to clear before
        /// going on, so a second transfer is never started while one is running.
        /// </summary>
        public WebClient wClient = new WebClient();
        /// <summary>
        /// Set to the file name, or the cache ID in DownloadAndCache, just before each download
        /// starts.
        /// </summary>
        public string CurFile = "";
        /// <summary>
        /// When true, DownloadAndCache stores files under LocalCacheDir and returns local paths;
        /// when false it returns the URL text unchanged, so entries keep remote addresses.
        /// </summary>
        public bool DownloadToCache = true;
        public string Name = "";
        /// <summary>
        /// Where DownloadAndCache keeps numbered cache files, created on first use.
        /// </summary>
        public string LocalCacheDir = Application.StartupPath + "\\Resources\\ContentCache";
        /// <summary>
        /// Receives landing-page downloads; several handlers also create it before writing
        /// elsewhere.
        /// </summary>
        public string LandingPageDir = Application.StartupPath + "\\Resources\\LandingPage";
        /// <summary>
        /// Holds welcome.html, welcome_nearexpiry.html, template.html, the stylesheets folder and
        /// the gcm folder that banner, background and social images are downloaded into.
        /// </summary>
        public string WelcomeScreenDir = Application.StartupPath + "\\Resources\\WelcomeScreen";
        /// <summary>
        /// Screensaver images are placed in subfolders of this directory named after their display
        /// time.
        /// </summary>
        public string ScreensaverDir = Application.StartupPath + "\\Resources\\Screensaver";
        /// <summary>
        /// Overwritten by the ContentVersion element in LoadContent and written back out by
        /// SaveContent.
        /// </summary>
        public string Version = "1";

        /// <summary>
        /// Source passed to XmlTextReader in LoadContent; an empty or null value makes LoadContent
        /// stop right after the cleanup step.
        /// </summary>
        public string URL = "";
        public string IconURL = "";
        /// <summary>
        /// Filled only from the PasswordHash element while loading; SaveContent does not write it.
        /// </summary>
        public string PasswordHash = "";
        public Image Icon = null;
        public bool Enabled = true;
        public bool Visible = true;

        public List<Product> Products = new List<Product>();
        /// <summary>
        /// -1 means no product is selected; SelectProduct sets it to the position of a matching
        /// product.
        /// </summary>
        public int curProductIndex = -1;
        /// <summary>
        /// The getter returns null for -1 or for an index past the end, e.g. a stale index 2 after
        /// LoadContent has cleared Products down to zero items.
        /// </summary>
        public Product CurProduct
        {
            get
            {
                if (curProductIndex != -1 && curProductIndex < Products.Count)
                    return Products[curProductIndex];
                else
                    return null;
            }
            set
            {
                // No range check here, so a product must be selected first; with the index at -1
                // the List indexer throws ArgumentOutOfRangeException.
                Products[curProductIndex] = value;
            }
        }

        /// <summary>
        /// Leaves every field at its declared default.
        /// </summary>
        public GroupItem()
        {

        }

        /// <summary>
        /// Attached to DownloadFileCompleted by the download helpers but takes no action;
        /// completion is detected by polling IsBusy instead.
        /// </summary>
        private void wClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Formats progress as text, e.g. 42 becomes "42%", and passes it straight to the status
        /// delegate.
        /// </summary>
        private void wClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            fsud(e.ProgressPercentage + "%");
        }

        public GroupItem(string _Name, string _URL, string _IconURL, string _Version, bool _Enabled, bool _Visible)
        {
            Name = _Name;
            URL = _URL;
            Version = _Version;
            IconURL = _IconURL;
            Enabled = _Enabled;
            Visible = _Visible;
        }

        /// <summary>
        /// Same as the six-argument constructor except that Visible keeps its default of true.
        /// </summary>
        public GroupItem(string _Name, string _URL, string _IconURL, string _Version, bool _Enabled)
        {
            Name = _Name;
            URL = _URL;
            Version = _Version;
            IconURL = _IconURL;
            Enabled = _Enabled;
        }

        /// <summary>
        /// Asks the user for a file name and writes the group, its products and their entries as
        /// indented XML; cancelling the dialog writes nothing.
        /// </summary>
        public void SaveContent()
        {
            SaveFileDialog d = new SaveFileDialog();

            d.Filter = "XML Files | *.xml";
            d.InitialDirectory = @"C:\";

            // ShowDialog blocks until the user confirms or cancels.
            DialogResult r = d.ShowDialog();

            if (r == DialogResult.OK)
            {
                // A null encoding makes XmlTextWriter write UTF-8 and leave the encoding attribute
                // out of the declaration.
                XmlTextWriter w = new XmlTextWriter(d.FileName,null);
                w.Formatting = Formatting.Indented;

                // Emits the XML declaration before the GroupContent root element.
                w.WriteStartDocument();

                // Head / Group info.
                w.WriteStartElement("GroupContent");
                      w.WriteStartElement("GroupName");
                          w.WriteString(Name);
                      w.WriteEndElement();
                      w.WriteStartElement("ContentVersion");
                          w.WriteString(Version);
                      w.WriteEndElement();
           
                      // Products
                      w.WriteStartElement("Products");
                      // Products are written in list order, which is the order LoadContent will
                      // read them back in.
                      foreach (Product p in Products)
                      {
                           w.WriteStartElement("Product");
                              w.WriteStartElement("Name");
                                  w.WriteString(p.Name);
                              w.WriteEndElement();

                              // Feature Entries
                              w.WriteStartElement("FeatureEntries");
                              foreach (FeatureEntry fe in p.FeatureEntries)
                              {
                                  w.WriteStartElement("FeatureEntry");
                                      // ApplyToGroups must stay the first child of FeatureEntry,
                                      // because LoadContent's license check reads ChildNodes[0] by
                                      // position.
                                      w.WriteStartElement("ApplyToGroups");
                                          w.WriteString(fe.ApplyToGroups);
                                      w.WriteEndElement();
                                      // Name must stay the second child, because LoadContent reads
                                      // ChildNodes[1] as the feature kind that picks a handler
                                      // such as LandingPageContent.
                                      w.WriteStartElement("Name");
                                          w.WriteString(fe.Name);
                                      w.WriteEndElement();
                                      // ObjectID is written before IconURL so that, on reload, the
                                      // cache ID is already set when the icon is downloaded.
                                      w.WriteStartElement("ObjectID");
                                          w.WriteString(fe.ObjectID);
                                      w.WriteEndElement();
                                      w.WriteStartElement("IconURL");
                                          w.WriteString(fe.IconURL);
                                      w.WriteEndElement();
                                      w.WriteStartElement("DBFieldList");
                                          w.WriteString(fe.FieldListString);
                                      w.WriteEndElement();
                                      w.WriteStartElement("DBFieldData");
                                          // The field data is the pipe-separated text the Update
                                          // handlers split, with their payload in field 6 and
                                          // sometimes field 7.
                                          w.WriteString(fe.FieldDataString);
                                      w.WriteEndElement();
                                  w.WriteEndElement();
                              }
                              w.WriteEndElement();

                              // Group Image Entries
                              w.WriteStartElement("GroupImageEntries");
                              foreach (GroupImageEntry gie in p.GroupImageEntries)
                              {
                                  w.WriteStartElement("GroupImageEntry");
                                      w.WriteStartElement("Name");
                                          w.WriteString(gie.Name);
                                      w.WriteEndElement();
                                      w.WriteStartElement("ImageDesc");
                                          w.WriteString(gie.ImageDesc);
                                      w.WriteEndElement();
                                      // ObjectID comes before ImageURL for the same reason as in
                                      // feature entries: DownloadAndCache names cache files after
                                      // it.
                                      w.WriteStartElement("ObjectID");
                                          w.WriteString(gie.ObjectID);
                                      w.WriteEndElement();
                                      w.WriteStartElement("DBFieldList");
                                          w.WriteString(gie.FieldListString);
                                      w.WriteEndElement();
                                      w.WriteStartElement("DBFieldData");
                                          w.WriteString(gie.FieldDataString);
                                      w.WriteEndElement();
                                      w.WriteStartElement("ImageURL");
                                          // ImageURL holds whatever DownloadAndCache returned,
                                          // which can be a semicolon-joined list of local cache
                                          // paths rather than a remote address.
                                          w.WriteValue(gie.ImageURL);
                                      w.WriteEndElement();
                                  w.WriteEndElement();
                              }
                              w.WriteEndElement();
                           w.WriteEndElement();                      
                      }
                      w.WriteEndElement();
                 w.WriteEndElement();

                // WriteEndDocument closes any element still open, and Close releases the file so
                // it can be read again.
                w.WriteEndDocument();
                w.Flush();
                w.Close();
            }
            
        }

        /// <summary>
        /// Raises the status event only when at least one handler is attached.
        /// </summary>
        private void UpdateStatus(string msg)
        {
            if (fsud != null)
                fsud(msg);
        }

        /// <summary>
        /// Returns the welcome screen and related settings to their base state before new content
        /// is applied, so items missing from the new XML do not linger. Each file step has its own
        /// try block, so one failure does not stop the others.
        /// </summary>
        private void CleanUpGCM()
        {
            // These settings resets sit outside any try, so an exception from SpectrumSettings
            // here leaves LoadContent before its own try block starts.
            SpectrumSettings.Settings["-1", "CurLandigPageFileName"].Data = "";
            SpectrumSettings.Settings["-1", "CurLandigPageFileName"].Save();
            SpectrumSettings.Settings["-1", "GroupDynamicLandingPage"].Data = "";
            SpectrumSettings.Settings["-1", "GroupDynamicLandingPage"].Save();

            // Resets to the literal SADEFAULT; UpdateIxvoRixFilter overwrites it when a feature
            // entry supplies a value.
            SpectrumSettings.Settings["-1", "IxvoRixFilter"].Data = "SADEFAULT";
            SpectrumSettings.Settings["-1", "IxvoRixFilter"].Save();
            
           
            // The news parameters are cleared inside a try, so a failure here is ignored and the
            // cleanup carries on.
            try
            {
                SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Data = "";
                SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Save();
            }
            catch { }

            // If a .orig backup exists, spectrum.css is replaced by it, undoing wallpaper edits
            // made by UpdateWelcomeScreenBackground; if not, the current stylesheet is copied to
            // .orig to become the backup.
            try
            {
                if (File.Exists(WelcomeScreenDir + "\\stylesheets\\spectrum.css.orig"))
                {
                    if (File.Exists(WelcomeScreenDir + "\\stylesheets\\spectrum.css")) 
                        File.Delete(WelcomeScreenDir + "\\stylesheets\\spectrum.css");
                    File.Copy(WelcomeScreenDir + "\\stylesheets\\spectrum.css.orig", WelcomeScreenDir + "\\stylesheets\\spectrum.css"); 
                }
                else
                {
                    File.Copy(WelcomeScreenDir + "\\stylesheets\\spectrum.css", WelcomeScreenDir + "\\stylesheets\\spectrum.css.orig"); 
                }
            }
            catch { }

            // Restore original welcome screen.
            try
            {
                
                // Both welcome pages are rebuilt from template.html so the slider and social edits
                // start from plain markup; the deletes come first because File.Copy without
                // overwrite throws when the target exists.
                if (File.Exists(WelcomeScreenDir + "\\welcome.html"))
                    File.Delete(WelcomeScreenDir + "\\welcome.html");
                if (File.Exists(WelcomeScreenDir + "\\welcome_nearexpiry.html"))
                    File.Delete(WelcomeScreenDir + "\\welcome_nearexpiry.html");
                File.Copy(WelcomeScreenDir + "\\template.html", WelcomeScreenDir + "\\welcome.html");
                File.Copy(WelcomeScreenDir + "\\template.html", WelcomeScreenDir + "\\welcome_nearexpiry.html");
            }
            catch
            {

            }

            try
            {
                // Removes every downloaded banner, background and social image; a missing gcm
                // folder makes GetFiles throw, which the empty catch ignores.
                string[] banners = Directory.GetFiles(WelcomeScreenDir + "\\gcm\\");
                foreach (string bn in banners)
                {
                    File.Delete(bn);
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Reads the ExtraInfo2 column for this group from the Groups table; single quotes in Name
        /// are doubled, so a name like Sales 'A' becomes Sales ''A'' inside the SQL literal, and a
        /// null Name is queried as an empty string.
        /// </summary>
        public string GetCurrentVersion()
        {
            string CurVer = "";

            try
            {
                // Any exception from the query or the cast leaves the result as an empty string.
                CurVer = (string)DatabaseObject.GetValue("SELECT ExtraInfo2 FROM Groups WHERE GroupName = '" + (Name ?? "").Replace("'", "''") + "'");
            }
            catch
            {

            }

            return CurVer;
        }

        /// <summary>
        /// Clears Products, runs the cleanup, then reads the XML at URL and walks the GroupContent
        /// element, filling Version, PasswordHash and Products and applying feature entries as it
        /// goes. Progress and the final outcome are reported through UpdateStatus.
        /// </summary>
        public void LoadContent()
        {
            Products.Clear();

            // Remove old items.
            CleanUpGCM();

            // Checked after cleanup, so an empty URL still resets the local welcome screen and
            // settings.
            if (URL == "" || URL == null) return;
            
            UpdateStatus("Fetching Group Info XML File");

            try
            {

                // XmlTextReader accepts a URL or a file path; DtdProcessing.Ignore skips any
                // DOCTYPE declaration instead of processing it.
                XmlTextReader r = new XmlTextReader(URL);
                r.DtdProcessing = DtdProcessing.Ignore;
                XmlDocument d = new XmlDocument();
                d.Load(r);
                UpdateStatus("Starting Content Caching...");
                // The document's children include the XML declaration; only the GroupContent
                // element is handled.
                foreach (XmlNode n in d.ChildNodes)
                {

                    if (n.Name == "GroupContent")
                    {
                        foreach (XmlNode Head in n.ChildNodes)
                        {
                            switch (Head.Name)
                            {
                                case "GroupName":
                                    // A name mismatch ends the load without the Completed status;
                                    // an empty GroupName element has no FirstChild, so the
                                    // exception lands in the catch below and reports an error.
                                    if (Head.FirstChild.Value != Name)
                                        return;
                                    break;

                                case "ContentVersion":
                                    Version = Head.FirstChild.Value;
                                    break;

                                case "PasswordHash":
                                    PasswordHash = Head.FirstChild.Value;
                                    break;

                                case "Products":

                                    // The loop variable named Products hides the field, which is
                                    // why the finished product is added through this.Products.
                                    foreach (XmlNode Products in Head.ChildNodes)
                                    {
                                        if (Products.Name == "Product")
                                        {
                                            Product newProduct = new Product();

                                            foreach (XmlNode Product in Products.ChildNodes)
                                            {
                                                switch (Product.Name)
                                                {
                                                    case "Name":
                                                        newProduct.Name = Product.FirstChild.Value;
                                                        break;

                                                    case "FeatureEntries":
                                                        foreach (XmlNode FeatureEntries in Product.ChildNodes)
                                                        {
                                                            if (FeatureEntries.Name == "FeatureEntry")
                                                            {
                                                                // In the non-management path, entries for other
                                                                // licenses are dropped and recognised kinds are
                                                                // applied locally instead of stored.
                                                                if (!GCMManagementActive)
                                                                {
                                                                    // Check for license
                                                                    if (FeatureEntries.ChildNodes[0].Name == "ApplyToGroups")
                                                                    {
                                                                        // This read is outside the inner try, so an empty
                                                                        // ApplyToGroups element throws into the outer catch
                                                                        // and stops the whole load.
                                                                        string l = FeatureEntries.ChildNodes[0].FirstChild.Value;
                                                                        // Substring match: an ApplyToGroups value such as
                                                                        // Pro;Trial keeps the entry when LicenseType is Pro,
                                                                        // and an entry is skipped only when LicenseType
                                                                        // appears nowhere in it.
                                                                        if (l.IndexOf(StaticMethods.LicenseType) == -1)
                                                                            continue;                                                           
                                                                    }

                                                                    try
                                                                    {
                                                                        // Each handled kind is applied and continue skips
                                                                        // storing it; an unknown kind, or any exception
                                                                        // thrown by a handler and swallowed below, falls
                                                                        // through and the entry is stored as an ordinary
                                                                        // FeatureEntry.
                                                                        switch (FeatureEntries.ChildNodes[1].FirstChild.Value)
                                                                        {
                                                                            case "LandingPageContent":
                                                                                GetLandingPageData(FeatureEntries);
                                                                                continue;

                                                                            case "WelcomeScreenLinks":
                                                                                UpdateWelcomeScreenLinks(FeatureEntries);
                                                                                continue;

                                                                            case "WelcomeScreenNewsItems":
                                                                                UpdateWelcomeScreenNewsItems(FeatureEntries);
                                                                                continue;

                                                                            case "WelcomeScreenNivoImages":
                                                                                UpdateWelcomeScreen(FeatureEntries);
                                                                                continue;

                                                                            case "WelcomeScreenBackground":
                                                                                UpdateWelcomeScreenBackground(FeatureEntries);
                                                                                continue;

                                                                            case "IxvoRixFilter":
                                                                                UpdateIxvoRixFilter(FeatureEntries);
                                                                                continue;

                                                                            case "ScreensaverImages":
                                                                                UpdateScreensaverImages(FeatureEntries);
                                                                                continue;

                                                                            default:
                                                                                break;

                                                                         }
                                                                    }
                                                                    catch
                                                                    {

                                                                    }

                                                                }

                                                                // Elements that are missing or empty leave the
                                                                // FeatureEntry's defaults in place.
                                                                FeatureEntry newFeature = new FeatureEntry();

                                                                foreach (XmlNode FeatureItem in FeatureEntries.ChildNodes)
                                                                {
                                                                    switch (FeatureItem.Name)
                                                                    {
                                                                        case "Name":
                                                                            if (FeatureItem.FirstChild != null) newFeature.Name = FeatureItem.FirstChild.Value;
                                                                            break;
                                                                        case "ObjectID":
                                                                            if (FeatureItem.FirstChild != null) newFeature.ObjectID = FeatureItem.FirstChild.Value;
                                                                            break;
                                                                        case "IconURL":
                                                                            // The literal text null means no icon; otherwise the
                                                                            // icon is fetched under the ObjectID read earlier in
                                                                            // the same entry.
                                                                            if (FeatureItem.FirstChild != null && FeatureItem.FirstChild.Value != "null")
                                                                                newFeature.IconURL = DownloadAndCache(FeatureItem.FirstChild.Value, newFeature.ObjectID);
                                                                            break;
                                                                        case "DBFieldList":
                                                                            if (FeatureItem.FirstChild != null) newFeature.FieldListString = FeatureItem.FirstChild.Value;
                                                                            break;
                                                                        case "DBFieldData":
                                                                            if (FeatureItem.FirstChild != null) newFeature.FieldDataString = FeatureItem.FirstChild.Value;
                                                                            break;
                                                                        case "ApplyToGroups":
                                                                            if (FeatureItem.FirstChild != null) newFeature.ApplyToGroups = FeatureItem.FirstChild.Value;
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }
                                                                }
                                                                newProduct.FeatureEntries.Add(newFeature);
                                                            }
                                                        }
                                                        break;

                                                    case "GroupImageEntries":
                                                        // Image entries are always parsed and stored,
                                                        // whatever GCMManagementActive is.
                                                        foreach (XmlNode GroupImageEntries in Product.ChildNodes)
                                                        {
                                                            if (GroupImageEntries.Name == "GroupImageEntry")
                                                            {
                                                                GroupImageEntry newGImage = new GroupImageEntry();

                                                                foreach (XmlNode GroupImageItem in GroupImageEntries.ChildNodes)
                                                                {
                                                                    switch (GroupImageItem.Name)
                                                                    {
                                                                        case "Name":
                                                                            if (GroupImageItem.FirstChild != null) newGImage.Name = GroupImageItem.FirstChild.Value;
                                                                            break;
                                                                        case "ImageDesc":
                                                                            if (GroupImageItem.FirstChild != null) newGImage.ImageDesc = GroupImageItem.FirstChild.Value;
                                                                            break;
                                                                        case "ObjectID":
                                                                            if (GroupImageItem.FirstChild != null) newGImage.ObjectID = GroupImageItem.FirstChild.Value;
                                                                            break;
                                                                        case "DBFieldList":
                                                                            if (GroupImageItem.FirstChild != null) newGImage.FieldListString = GroupImageItem.FirstChild.Value;
                                                                            break;
                                                                        case "DBFieldData":
                                                                            if (GroupImageItem.FirstChild != null) newGImage.FieldDataString = GroupImageItem.FirstChild.Value;
                                                                            break;
                                                                        case "ImageURL":
                                                                            // With caching on, ImageURL becomes local cache
                                                                            // paths named after ObjectID, so ObjectID must come
                                                                            // earlier in the entry.
                                                                            if (GroupImageItem.FirstChild != null) newGImage.ImageURL = DownloadAndCache(GroupImageItem.FirstChild.Value, newGImage.ObjectID);
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }
                                                                }

                                                                newProduct.GroupImageEntries.Add(newGImage);

                                                            }
                                                        }
                                                        break;

                                                    default:
                                                        break;
                                                }
                                            }

                                            // Products with no recognised children are still
                                            // added, with default values.
                                            this.Products.Add(newProduct);
                                        }
                                    }
                                    break;

                                default:
                                    break;
                            }
                        }
                    }
                }

                r.Close();

                UpdateStatus("Completed");
            }
            catch (Exception e)
            {
                UpdateStatus("An error occurred. Please try again later.");
                Libraries.Logging.Log.Addline("Error parsing GCM XML: " + e.ToString());
            }
 
        }

        /// <summary>
        /// Applies a WelcomeScreenNivoImages entry: field 6 lists banners separated by semicolons,
        /// each as image URL~link~target, and field 7 must contain UpdateNivo followed by a colon
        /// and the slider identifier. Each banner is downloaded into gcm, then both welcome pages
        /// get the new slider contents.
        /// </summary>
        private void UpdateWelcomeScreen(XmlNode ndLPC)
        {
            if (!Directory.Exists(LandingPageDir))
                Directory.CreateDirectory(LandingPageDir);

            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');

                        List<string> BannerTargets = new List<string>();
                        List<string> BannerLinks = new List<string>();
                        List<string> BannerFiles = new List<string>();

                        // Fewer than eight fields, or no UpdateNivo marker, leaves the pages
                        // untouched.
                        if (AllData.Length > 7)
                        {
                            if (AllData[7].IndexOf("UpdateNivo") != -1)
                            {
                                // Takes the text after the first colon with quotes removed, so a
                                // field 7 of 'UpdateNivo:slider1' gives slider1.
                                string NivoUpdate = AllData[7].Split(':')[1].Replace("'", "");
      
                                string[] AllBanners = AllData[6].Replace("'","").Split(';');
                                foreach (string bn in AllBanners)
                                {
                                    // Missing link or target parts are stored as empty strings so
                                    // the three lists stay index-aligned for UpdateHtmlFile.
                                    string[] AllBannerData = bn.Split('~');
                                    string URL = AllBannerData[0].Replace("'","");
                                    string[] elms = URL.Split('/');
                                    // The local file name is the last URL segment after the final
                                    // slash.
                                    string FileName = elms[elms.Length - 1];

                                    // Ensure banners area exists...
                                    if (!Directory.Exists(WelcomeScreenDir + "\\gcm\\")) Directory.CreateDirectory(WelcomeScreenDir + "\\gcm\\");
                                    string fullFilePath = WelcomeScreenDir + "\\gcm\\" + FileName;

                                    // A name that resolves outside gcm, for example one using ..,
                                    // is skipped and left out of all three lists.
                                    if (!IsInsideFolder(WelcomeScreenDir + "\\gcm\\", fullFilePath))
                                        continue;

                                    BannerFiles.Add(FileName);
                                    if (AllBannerData.Length > 1)
                                        BannerLinks.Add(AllBannerData[1]);
                                    else
                                        BannerLinks.Add("");

                                    if (AllBannerData.Length > 2)
                                        BannerTargets.Add(AllBannerData[2]);
                                    else
                                        BannerTargets.Add("");

                                    // An existing file with the same name is deleted before the
                                    // new copy is fetched.
                                    if (File.Exists(fullFilePath))
                                    {
                                        File.Delete(fullFilePath);
                                    }

                                    UpdateStatus("Downloading: " + FileName);
                                    CurFile = FileName;

                                    // The download starts asynchronously and the loop below polls
                                    // IsBusy every 10 ms, blocking this thread until the file is
                                    // written.
                                    wClient.DownloadFileAsync(new Uri(URL.Replace("'","")), fullFilePath);
                                    wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wClient_DownloadFileCompleted);
                                    while (wClient.IsBusy)
                                        System.Threading.Thread.Sleep(10);
                                }

                                // Both pages get the same banners; only the near-expiry page also
                                // gets the expiry warning image.
                                UpdateHtmlFile(WelcomeScreenDir + "\\welcome.html", false, NivoUpdate, BannerFiles, BannerLinks, BannerTargets);
                                UpdateHtmlFile(WelcomeScreenDir + "\\welcome_nearexpiry.html", true, NivoUpdate, BannerFiles, BannerLinks, BannerTargets);


                            }
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Applies a WelcomeScreenBackground entry: field 6 is an image URL that is downloaded into
        /// gcm, then every spectrum.css line mentioning wallpaper_02 is replaced with a rule
        /// pointing at ../gcm and that file. Data with fewer than seven fields throws, and
        /// LoadContent then stores the entry instead.
        /// </summary>
        private void UpdateWelcomeScreenBackground(XmlNode ndLPC)
        {
            // Ensure directory exists.
            if (!Directory.Exists(LandingPageDir))
                Directory.CreateDirectory(LandingPageDir);

            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');
                        
                            string BackgroundPicture = AllData[6];
                            string[] elms = BackgroundPicture.Replace("'","").Split('/');
                            string FileName = elms[elms.Length - 1];

                            // Ensure banners area exists...
                            if (!Directory.Exists(WelcomeScreenDir + "\\gcm\\")) Directory.CreateDirectory(WelcomeScreenDir + "\\gcm\\");
                            string fullFilePath = WelcomeScreenDir + "\\gcm\\" + FileName;

                            // An out-of-folder name breaks out of the switch, skipping both the
                            // download and the CSS edit.
                            if (!IsInsideFolder(WelcomeScreenDir + "\\gcm\\", fullFilePath))
                                break;

                            UpdateStatus("Downloading: " + FileName);
                            CurFile = FileName;

                            wClient.DownloadFileAsync(new Uri(BackgroundPicture.Replace("'","")), fullFilePath);
                            wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wClient_DownloadFileCompleted);
                            while (wClient.IsBusy)
                                System.Threading.Thread.Sleep(10);

                            // The stylesheet is read fully into memory and closed before being
                            // recreated, because the same path is read and then overwritten;
                            // CleanUpGCM restores it from .orig on the next load.
                            string fullFilePathCSS = WelcomeScreenDir + "\\stylesheets\\spectrum.css";

                            List<string> filelinesCSS = new List<string>();

                            System.IO.TextReader rCSS = System.IO.File.OpenText(fullFilePathCSS);
                            while (rCSS.Peek() != -1)
                            {
                                string LineCSS = rCSS.ReadLine();

                                // The whole matching line is replaced, not just the url part of
                                // it.
                                if (LineCSS.IndexOf("wallpaper_02") != -1)
                                {
                                    LineCSS = ".wallpaper_02 { background:url(../gcm/" + FileName + ") center top no-repeat; }";
                                }

                                filelinesCSS.Add(LineCSS);

                            }
                            rCSS.Close();

                            // Now recreate file...
                            System.IO.TextWriter wCSS = System.IO.File.CreateText(fullFilePathCSS);
                            foreach (string NewLineCSS in filelinesCSS)
                            {
                                wCSS.WriteLine(NewLineCSS);
                            }

                            wCSS.Close();

                        break;
                }
            }
        }

        /// <summary>
        /// Applies an IxvoRixFilter entry by saving field 6, quotes removed, to the IxvoRixFilter
        /// setting.
        /// </summary>
        private void UpdateIxvoRixFilter(XmlNode ndLPC)
        {
            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');
                        SpectrumSettings.Settings["-1", "IxvoRixFilter"].Data = AllData[6].Replace("'", "");
                        SpectrumSettings.Settings["-1", "IxvoRixFilter"].Save();
                        break;
                }
            }
        }

        /// <summary>
        /// Applies a ScreensaverImages entry: field 6 lists images separated by backticks, each as
        /// URL~display time with an optional ~percent or ~percent:locale. Old files one folder
        /// level down are deleted, then each image is downloaded into a folder named after its
        /// display time.
        /// </summary>
        private void UpdateScreensaverImages(XmlNode ndLPC)
        {
            if (!Directory.Exists(LandingPageDir))
                Directory.CreateDirectory(LandingPageDir);

            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');
                        string ScreensaverImageData = AllData[6].Replace("'","");

                        // Quotes were already removed from the whole field, so URLs and folder
                        // names contain none.
                        string[] Images = ScreensaverImageData.Split('`');
                        if (!Directory.Exists(ScreensaverDir))
                        {
                            Directory.CreateDirectory(ScreensaverDir);
                        }
                        else
                        {
                            // Remove old data...
                            try
                            {
                                // Only files directly inside each top-level subfolder are deleted:
                                // with a 10 folder, Screensaver\10\sun.jpg is removed but
                                // Screensaver\10\50\ensun.jpg and files directly in ScreensaverDir
                                // stay.
                                DirectoryInfo d_sd = new DirectoryInfo(ScreensaverDir);
                                foreach (DirectoryInfo dir in d_sd.GetDirectories())
                                {
                                    foreach (FileInfo file in dir.GetFiles())
                                    {
                                        try
                                        {
                                            file.Delete();
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        // Download new data...

                        foreach (string img in Images)
                        {
                            // An item with no ~ has no display time, so scImage[1] throws and ends
                            // the whole handler.
                            string[] scImage = img.Split('~');
                            string Url = scImage[0];
                            string DisplayTime = scImage[1];

                            string[] elms = Url.Replace("'","").Split('/');
                            string FileNameWithExtension = elms[elms.Length - 1];

                            // Create directories.
                            string NewDirectory = ScreensaverDir + "\\" + DisplayTime;
                            // Without a percent part the path is ScreensaverDir\time\file, e.g.
                            // sun.jpg~10 gives Screensaver\10\sun.jpg.
                            string NewDirectoryWithFileExt = NewDirectory + "\\" + FileNameWithExtension;

                            // With a percent, NewDirectory gains that level: sun.jpg~10~50:en
                            // gives folder Screensaver\10\50 and file Screensaver\10\50\ensun.jpg,
                            // the locale prefixed to the name; sun.jpg~10~50 creates
                            // Screensaver\10\50 but saves to Screensaver\10\sun.jpg.
                            if (scImage.Length > 2)
                            {
                                string Percentages = scImage[2];
                                string[] percents = Percentages.Split(':');

                                string percentage= percents[0];

                                NewDirectory = NewDirectory + "\\" +percentage;

                                if (percents.Length > 1)
                                {
                                    string locale = percents[1];
                                    NewDirectoryWithFileExt = NewDirectory + "\\" + locale + FileNameWithExtension;
                                }
                            }
             
                            // Both the folder and the file must resolve inside ScreensaverDir, or
                            // the image is skipped.
                            if (!IsInsideFolder(ScreensaverDir, NewDirectory) || !IsInsideFolder(ScreensaverDir, NewDirectoryWithFileExt))
                                continue;

                            // CreateDirectory builds every missing level, so the display-time
                            // folder exists before the file is written.
                            if (!Directory.Exists(NewDirectory))
                                Directory.CreateDirectory(NewDirectory);

                            UpdateStatus("Downloading: " + FileNameWithExtension);
                            CurFile = FileNameWithExtension;

                            wClient.DownloadFileAsync(new Uri(Url.Replace("'","")), NewDirectoryWithFileExt);
                            wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wClient_DownloadFileCompleted);
                            while (wClient.IsBusy)
                                System.Threading.Thread.Sleep(10);

                        }
                         
                        break;
                }
            }
        }

        /// <summary>
        /// Rewrites an HTML file, replacing the body of the slider whose opening line contains
        /// class="nivo_slider" and NivoUpdate. The opening line is kept, the new image lines
        /// follow, old lines are skipped up to the next line containing &lt;/div&gt;, and that line
        /// is kept by the normal add below. Other lines are copied unchanged.
        /// </summary>
        private void UpdateHtmlFile(string filename, bool IncludeExpiryWarning, string NivoUpdate, List<string> Bannerfiles, List<string> BannerLinks, List<string> BannerTargets)
        {
            List<string> filelines = new List<string>();
            System.IO.TextReader r = System.IO.File.OpenText(filename);
            while (r.Peek() != -1)
            {
                string Line = r.ReadLine();
                               
                if (Line.IndexOf("class=\"nivo_slider\"") != -1)
                {
                    // NIVO SLIDER START
                    if (Line.IndexOf(NivoUpdate) != -1)
                    {
                        // UPDATE SLIDER
                        filelines.Add(Line);
                        
                        // The expiry banner goes first, so it leads the slider on the near-expiry
                        // page.
                        if (IncludeExpiryWarning)
                        {
                            filelines.Add("<img src=\"banners/abouttoexpire.jpg\" />");
                        }
    
                        for (int i = 0; i < Bannerfiles.Count; i++)
                        {
                            string LineToAdd = "";

                            // Banner images are referenced relative to the page, from the gcm
                            // folder.
                            string ImageTag = "<img src=\"gcm/" + Bannerfiles[i] + "\" />";

                            // With a link, NewWindow gives 16 spaces plus <a href="L"
                            // target="_blank" /><img src="gcm/a.jpg" /> </a>; NevoTrigger adds
                            // class="nivo_trigger" instead; without a link the line is 16 spaces
                            // plus the img tag alone.
                            if (BannerLinks[i] != "")
                            {
                                LineToAdd += "                <a href=\"" + BannerLinks[i] + "\"";
                                if (BannerTargets[i] == "NewWindow")
                                    LineToAdd += " target=\"_blank\"";
                                else if (BannerTargets[i] == "NevoTrigger")
                                    LineToAdd += " class=\"nivo_trigger\"";

                                if (LineToAdd != "")
                                    LineToAdd += " />";
                            }

                            if (LineToAdd != "")
                                LineToAdd = LineToAdd + ImageTag + " </a>";
                            else
                                LineToAdd = "                " + ImageTag;

                            filelines.Add(LineToAdd);
                        }

                        // A line containing </div> must follow the slider start; at end of file
                        // ReadLine returns null and the IndexOf call throws.
                        do
                        {
                            Line = r.ReadLine();
                        } while (Line.IndexOf("</div>") == -1);    


                    }
                    // NIVO SLIDER END
                }
                
                filelines.Add(Line);
            }
            // The reader is closed before CreateText so the same path can be recreated.
            r.Close();

            // Now recreate file...
            System.IO.TextWriter w = System.IO.File.CreateText(filename);
            foreach (string NewLine in filelines)
            {
                w.WriteLine(NewLine);
            }

            w.Close();
         }

        /// <summary>
        /// Applies a WelcomeScreenLinks entry: field 6 lists links separated by backticks, each as
        /// link URL~image URL. Each image is downloaded into gcm, and the link paired with its
        /// gcm-relative image path is written into the social block of both welcome pages.
        /// </summary>
        private void UpdateWelcomeScreenLinks(XmlNode ndLPC)
        {
            if (!Directory.Exists(LandingPageDir))
                Directory.CreateDirectory(LandingPageDir);

            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');

                        string[] AllLinks = AllData[6].Split('`');

                        List<string[]> SocialMediaLinks = new List<string[]>();
                        // An item with no ~ makes Split('~')[1] throw, ending the handler.
                        foreach (string lk in AllLinks)
                        {
                            // lk = <social media url>~<image url>
                            string ImgUrl = lk.Split('~')[1];
                            string[] elms = ImgUrl.Replace("'","").Split('/');
                            string FileName = elms[elms.Length - 1];

                            // get file for social image:
                            if (!Directory.Exists(WelcomeScreenDir + "\\gcm\\")) Directory.CreateDirectory(WelcomeScreenDir + "\\gcm\\");
                            string fullFilePath = WelcomeScreenDir + "\\gcm\\" + FileName;

                            // Links whose image name resolves outside gcm are skipped and do not
                            // appear in the page.
                            if (!IsInsideFolder(WelcomeScreenDir + "\\gcm\\", fullFilePath))
                                continue;

                            UpdateStatus("Downloading: " + FileName);
                            CurFile = FileName;

                            wClient.DownloadFileAsync(new Uri(ImgUrl.Replace("'","")), fullFilePath);
                            wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wClient_DownloadFileCompleted); ;
                            while (wClient.IsBusy)
                                System.Threading.Thread.Sleep(10);

                            // The image path is stored relative to the page as gcm/ plus the file
                            // name, matching how the HTML references it.
                            SocialMediaLinks.Add(new string[2] { lk.Split('~')[0], "gcm/"+FileName });
              
                        }

                        // No leading < in the tag, so this matches any line containing that text,
                        // whatever comes before or after it.
                        string SocialTags = "div class=\"social\"";

                        // Update links...
                        UpdateHtmlSocialLinks(WelcomeScreenDir + "\\welcome.html", SocialTags, SocialMediaLinks);
                        UpdateHtmlSocialLinks(WelcomeScreenDir + "\\welcome_nearexpiry.html", SocialTags, SocialMediaLinks);

                        break;
                }
            }
        }

        /// <summary>
        /// Replaces the contents of every block whose opening line contains SocialTag with one
        /// anchor per link, each opening in a new window. As in UpdateHtmlFile, old lines are
        /// skipped up to the next line containing &lt;/div&gt;, which is kept, and a missing
        /// &lt;/div&gt; makes the null read throw.
        /// </summary>
        private void UpdateHtmlSocialLinks(string filename, string SocialTag, List<string[]> SocialMediaLinks)
        {
            List<string> filelines = new List<string>();
            System.IO.TextReader r = System.IO.File.OpenText(filename);
            while (r.Peek() != -1)
            {
                string Line = r.ReadLine();

                if (Line.IndexOf(SocialTag) != -1)
                {
                    filelines.Add(Line);
                    foreach (string[] smLinks in SocialMediaLinks)
                    {
                        filelines.Add(@"<a href=""" + smLinks[0]+ @""" target=""_blank""><img src=""" + smLinks[1] + @""" /></a>");
                    }

                    do
                    {
                        Line = r.ReadLine();
                    } while (Line.IndexOf("</div>") == -1);

                }


                filelines.Add(Line);
            }
            // Closed before recreating the same file for writing.
            r.Close();

            // Now recreate file...
            System.IO.TextWriter w = System.IO.File.CreateText(filename);
            foreach (string NewLine in filelines)
            {
                w.WriteLine(NewLine);
            }

            w.Close();
        }

        /// <summary>
        /// Applies a WelcomeScreenNewsItems entry by saving field 6, quotes removed, to the
        /// WelcomScreenNewsParams setting, which CleanUpGCM clears on every load.
        /// </summary>
        private void UpdateWelcomeScreenNewsItems(XmlNode ndLPC)
        {
            if (!Directory.Exists(LandingPageDir))
                Directory.CreateDirectory(LandingPageDir);

            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');
                        string Params = AllData[6].Replace("'","");

                        SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Data = Params;
                        SpectrumSettings.Settings["-1", "WelcomScreenNewsParams"].Save();

                        break;
                }
            }
        }

        /// <summary>
        /// Applies a LandingPageContent entry: field 6 lists file URLs separated by semicolons,
        /// each downloaded into LandingPageDir. Any URL containing .htm, which also matches .html,
        /// is recorded as the current landing page file, so the last such file wins. Field 7 is
        /// saved as the dynamic landing page unless it is exactly 'none' with its quotes.
        /// </summary>
        private void GetLandingPageData(XmlNode ndLPC)
        {
            if (!Directory.Exists(LandingPageDir))
                Directory.CreateDirectory(LandingPageDir);

            foreach (XmlNode LandingPageContent in ndLPC.ChildNodes)
            {
                switch (LandingPageContent.Name)
                {
                    case "DBFieldData":
                        string[] AllData = LandingPageContent.FirstChild.Value.Split('|');
                        string[] ActualData = AllData[6].Split(';');
                        
                        foreach (string AData in ActualData)
                        {
                            string fileURL = AData.Replace("'","");
                            string[] elms = fileURL.Split('/');
                            string FileName = elms[elms.Length - 1];

                            string fullFilePath = LandingPageDir + "\\" + FileName;

                            // File names resolving outside LandingPageDir are skipped without a
                            // download.
                            if (!IsInsideFolder(LandingPageDir, fullFilePath))
                                continue;

                            // An existing file with the same name is deleted before the new copy
                            // is fetched.
                            if (File.Exists(fullFilePath))
                            {
                                File.Delete(fullFilePath);
                            }

                            UpdateStatus("Downloading: " + FileName);
                            CurFile = FileName;
                            wClient.DownloadFileAsync(new Uri(AData.Replace("'","")), fullFilePath);
                            wClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(wClient_DownloadFileCompleted);

                            while (wClient.IsBusy)
                                System.Threading.Thread.Sleep(10);

                            // Checked on the raw entry text, so .htm anywhere in the URL counts.
                            if (AData.IndexOf(".htm") != -1)
                            {
                                SpectrumSettings.Settings["-1", "CurLandigPageFileName"].Data = fullFilePath;
                                SpectrumSettings.Settings["-1", "CurLandigPageFileName"].Save();
                            }

                        }

                        // Read after all downloads, so data with fewer than eight fields throws
                        // only once the files are already fetched.
                        if (AllData[7] != "'none'")
                        {
                            SpectrumSettings.Settings["-1", "GroupDynamicLandingPage"].Data = AllData[7].Replace("'", "");
                            SpectrumSettings.Settings["-1", "GroupDynamicLandingPage"].Save();
                        }

                        break;
                }
            }
     
        }

        /// <summary>
        /// With caching on, splits URL on semicolons and saves each part as cacheID.1, cacheID.2
        /// and so on, e.g. URL a;b with cacheID 42 gives LocalCacheDir\42.1;LocalCacheDir\42.2. A
        /// file already present is kept as is, whatever the URL now points to. With caching off,
        /// the URL text is returned unchanged.
        /// </summary>
        private string DownloadAndCache(string URL, string cacheID)
        {
            if (DownloadToCache)
            {
                // Save to cache...
                if (!Directory.Exists(LocalCacheDir)) Directory.CreateDirectory(LocalCacheDir);

                string retVal = "";
                // Could be multiple entries...
                int entryNumber = 1;
                foreach (string entryURL in URL.Split(';'))
                {
                    string CacheLocName = LocalCacheDir + @"\" + cacheID + "." + entryNumber;

                    // A rejected path still uses up its number and is left out of the result, so
                    // numbering always follows position in URL.
                    if (!IsInsideFolder(LocalCacheDir, CacheLocName))
                    {
                        entryNumber++;
                        continue;
                    }

                    if (!File.Exists(CacheLocName))
                    {
                        UpdateStatus("Downloading: " + cacheID + "." + entryNumber);
                        CurFile = cacheID;
                        // Waits for this download to finish before going on, like the other
                        // helpers, though no completion handler is attached here.
                        wClient.DownloadFileAsync(new Uri(entryURL), CacheLocName);

                        while (wClient.IsBusy)
                            System.Threading.Thread.Sleep(10);
                    }
                    else
                    {
                        UpdateStatus("Skipping (Already Exists): " + cacheID + "." + entryNumber);
                        System.Threading.Thread.Sleep(200);
                    }
                    
                    // Joins local paths with semicolons, mirroring the input list.
                    if (retVal != "") retVal += ";";

                    retVal += CacheLocName;
                    entryNumber++;
                }

                return retVal;
            }
            else
                return URL;
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, which collapses .. and relative parts, then
        /// appends exactly one separator to the base so a sibling such as ContentCache2 cannot pass
        /// as inside ContentCache. The ordinal ignore-case comparison matches Windows path rules;
        /// the base folder itself, without a trailing name, returns false.
        /// </summary>
        private static bool IsInsideFolder(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir).TrimEnd('\\', '/') + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Selects the first product whose Name matches exactly, case-sensitive; IndexOf returns
        /// that same product's position because it matches by reference. If none matches,
        /// curProductIndex is left unchanged and false is returned.
        /// </summary>
        public bool SelectProduct(string ProductName)
        {
            // Find product...
            foreach (Product p in this.Products)
            {
                if (p.Name == ProductName)
                {
                    curProductIndex = Products.IndexOf(p);
                    return true;
                }
            }

            return false;
 
        }

        /// <summary>
        /// Anything that formats this object with ToString shows the group name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
