/*
 * Keeps a list of group entries that can be read from an XML file or URL, read from the "Groups"
 * database table, and written back out as XML. UpdateListFromUrl records the group names currently
 * in the database, replaces Items from the remote XML, passes both to a Client to store, and then
 * reloads Items from the database. While remote XML is read, each group's icon URLs are downloaded
 * into a local cache folder, and the cached file paths are kept in place of the URLs. Download
 * progress goes out through the ContentFetchStatusUpdate event. Items is the shared state, and
 * each load method replaces or clears it.
 */
using System;
using System.IO;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using Libraries;

namespace GroupContentClient
{
    public class GroupList
	{
		public event ContentFetchStatusUpdateDelegate ContentFetchStatusUpdate;
		
		public List<GroupItem> Items = new List<GroupItem>();
		/// <summary>
		/// One WebClient is reused for every download, and DownloadAndCache polls IsBusy so that
		/// each download finishes before the next one starts.
		/// </summary>
		public WebClient wClient = new WebClient();
		public string CurFile = "";
        /// <summary>
        /// The folder is created on first use by DownloadAndCache.
        /// </summary>
        public string LocalCacheDir = Application.StartupPath + "\\ContentCache";

		public delegate void ContentFetchStatusUpdateDelegate(string Message);
		
        /// <summary>
        /// Child elements are read by position, not by name, in the order Name, URL, Enabled,
        /// IconURL, PasswordHash, Version, Visible, which is the order Save writes them in. If one
        /// of the first six is missing, indexing fails, while empty PasswordHash or Version
        /// elements leave those fields unset.
        /// </summary>
        public void LoadListFromFile(string Path)
        {
            // A new list is assigned, so any reference to the old list held elsewhere keeps its
            // old contents.
            Items = new List<GroupItem>();

            XmlTextReader xmlReader = new XmlTextReader(Path);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlReader);

            GroupItem gi;

            // Only a top-level element named GroupList is read, and the XML declaration and other
            // nodes are passed over.
            foreach (XmlNode n in xmlDoc.ChildNodes)
            {
                if (n.Name == "GroupList")
                {
                    foreach (XmlNode groupNode in n.ChildNodes)
                    {
                        gi = new GroupItem();
                        gi.Name = groupNode.ChildNodes[0].FirstChild.Value;
                        gi.URL = groupNode.ChildNodes[1].FirstChild.Value;
                        gi.Enabled = bool.Parse(groupNode.ChildNodes[2].FirstChild.Value);
                        gi.IconURL = groupNode.ChildNodes[3].FirstChild.Value;
                        if (groupNode.ChildNodes[4].FirstChild != null)
                            gi.PasswordHash = groupNode.ChildNodes[4].FirstChild.Value;
                        if (groupNode.ChildNodes[5].FirstChild != null)
                            gi.Version = groupNode.ChildNodes[5].FirstChild.Value;
                        // A missing, empty or unparsable Visible value leaves Visible at the
                        // GroupItem default instead of failing the load.
                        try
                        {
                            gi.Visible = bool.Parse(groupNode.ChildNodes[6].FirstChild.Value);
                        }
                        catch { }

                        Items.Add(gi);
                    }
                }
            }

            xmlReader.Close();
        }

        public void UpdateListFromUrl(string URL)
        {
            // Make a copy of the groups that we have..
            LoadGroupsFromDB();
            // The names are captured before LoadListFromURL replaces Items, so the store step can
            // compare the old groups with the new ones.
            List<string> OldItems = new List<string>();
            foreach (GroupItem gi in Items)
            {
                OldItems.Add(gi.Name);
            }

            // Load the new groups..
            LoadListFromURL(URL);

            Client Group = new Client("Spectrum");
            Group.SaveGroupsInDB(this, OldItems);
            // The list is reloaded so that Items matches what was stored, with icons as images
            // rather than cached paths.
            LoadGroupsFromDB();
        }

        public void LoadGroupsFromDB()
        {
            // Items is cleared first, so when the table cannot be read the list ends up empty.
            Items.Clear();

            DataSet dset = new DataSet();

            if (DatabaseObject.GetTable(ref dset, "Groups"))
            {
                GroupItem gi;

                foreach (DataRow r in dset.Tables["Groups"].Rows)
                {
                    gi = new GroupItem();
                    // The column may come back as "0" or "1", so these are mapped to "False" or
                    // "True" for bool.Parse, for example "1" becomes "True".
                    gi.Visible = bool.Parse(r["Visible"].ToString().Replace("0", "False").Replace("1", "True"));
                    gi.Name = r["GroupName"].ToString();
                    gi.URL = r["GroupURL"].ToString();
                    gi.Icon = StaticMethods.ConvertToImage(r["GroupIcon"], "");
                    gi.PasswordHash = r["ExtraInfo1"].ToString();
                    gi.Version = r["ExtraInfo2"].ToString();
                    Items.Add(gi);
                }
            }
        }

        public void LoadListFromURL(string URL)
        {
            Items = new List<GroupItem>();

            XmlTextReader xmlReader = new XmlTextReader(URL);

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(xmlReader);

            GroupItem gi;
            bool NeedsUpdate;

            foreach (XmlNode n in xmlDoc.ChildNodes)
            {
                if (n.Name == "GroupList")
                {
                    foreach (XmlNode groupNode in n.ChildNodes)
                    {
                        gi = new GroupItem();
                        gi.Name = groupNode.ChildNodes[0].FirstChild.Value;
                        gi.URL = groupNode.ChildNodes[1].FirstChild.Value;
                        gi.Enabled = bool.Parse(groupNode.ChildNodes[2].FirstChild.Value);
                        // The IconURL element at position 3 is not stored directly but is handed
                        // to DownloadAndCache below.
                        if (groupNode.ChildNodes[4].FirstChild != null)
                            gi.PasswordHash = groupNode.ChildNodes[4].FirstChild.Value;
                        if (groupNode.ChildNodes[5].FirstChild != null)
                            gi.Version = groupNode.ChildNodes[5].FirstChild.Value;

                        NeedsUpdate = false;
                        // When the listed Version differs from the item's current version, the
                        // cached icons are downloaded again instead of being reused.
                        if (gi.Version != gi.GetCurrentVersion())
                            NeedsUpdate = true;
                        
                        // IconURL ends up holding the semicolon-joined local cache paths, not the
                        // remote URLs.
                        gi.IconURL = DownloadAndCache(groupNode.ChildNodes[3].FirstChild.Value, gi.Name + ".icon", NeedsUpdate);
                        try
                        {
                            gi.Visible = bool.Parse(groupNode.ChildNodes[6].FirstChild.Value);
                        }
                        catch { }

                        Items.Add(gi);
                    }
                }
            }

            xmlReader.Close();
        }

		void UpdateStatus(string msg)
		{
			// Check to see if the delegate has been wired..
			if (ContentFetchStatusUpdate != null)
			{
				ContentFetchStatusUpdate(msg);
			}				
		}		
		
        /// <summary>
        /// Splits URL on ';' and caches each part as cacheID plus a counter starting at 1. For
        /// example, "a.png;b.png" with cacheID "X.icon" gives
        /// "...\ContentCache\X.icon.1;...\ContentCache\X.icon.2".
        /// </summary>
        private string DownloadAndCache(string URL, string cacheID, bool Replace)
        {
            if (!Directory.Exists(LocalCacheDir))
                Directory.CreateDirectory(LocalCacheDir);

            string retVal = "";
            int ix = 1;
            string[] URLList = URL.Split(';');
            foreach (string cURL in URLList)
            {
                // Changing backslashes to slashes before GetFileName removes any folder part of
                // cacheID, so every file lands directly in LocalCacheDir.
                string TempFile = LocalCacheDir + "\\" + Path.GetFileName(cacheID.Replace('\\', '/')) + "." + ix + "";

                if (!File.Exists(TempFile) || Replace)
                {
                    try
                    {
                        if (File.Exists(TempFile))
                            File.Delete(TempFile);

                        UpdateStatus("Downloading: " + cacheID);
                        CurFile = cacheID;
                        // The download runs asynchronously, and the sleep loop below blocks until
                        // it is done. Any exception is swallowed.
                        wClient.DownloadFileAsync(new Uri(cURL), TempFile);
                        while (wClient.IsBusy)
                            System.Threading.Thread.Sleep(10);
                    }
                    catch
                    { }
                }
                else
                {
                    UpdateStatus("Skipping (Already Exists): " + cacheID);
                    System.Threading.Thread.Sleep(200);
                }

                // The path is added whether or not the download worked, so a returned path may
                // point to a file that is missing.
                if (retVal != "")
                    retVal = retVal + ";";
                retVal = retVal + TempFile;
                ix++;
            }

            return retVal;
        }

        /// <summary>
        /// The parameter is used as the output file path. With a null encoding the writer uses
        /// UTF-8.
        /// </summary>
        public void Save(string URL)
        {
            XmlTextWriter xmlWriter = new XmlTextWriter(URL, null);
            xmlWriter.Formatting = Formatting.Indented;

            xmlWriter.WriteStartDocument();

            xmlWriter.WriteStartElement("GroupList");

            int i = 0;
            foreach (GroupItem g in Items)
            {
                xmlWriter.WriteStartElement("GroupItem");

                xmlWriter.WriteStartElement("Name");
                xmlWriter.WriteString(g.Name);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("URL");
                xmlWriter.WriteString(g.URL);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Enabled");
                // WriteValue writes lowercase "true" or "false", which bool.Parse accepts when the
                // file is read back.
                xmlWriter.WriteValue(g.Enabled);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("IconURL");
                xmlWriter.WriteString(g.IconURL);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("PasswordHash");
                xmlWriter.WriteString(g.PasswordHash);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Version");
                xmlWriter.WriteString(g.Version);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("Visible");
                xmlWriter.WriteValue(g.Visible);
                xmlWriter.WriteEndElement();


                xmlWriter.WriteEndElement();

                i++;
            }

            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndDocument();

            xmlWriter.Flush();
            xmlWriter.Close();
        }
	}
}
