/*
 * Keeps one content group's description, its product's features and its images in step with
 * database tables. A constructor builds myGroup, the shared GroupItem, from settings or from
 * arguments; LoadGroupInfoFromDB can then refresh its URL, version and visibility from the Groups
 * table. FetchContent caches the selected product's images on disk. InstallContent rewrites the
 * Features and GroupImages rows for the group. SaveGroupsInDB inserts or updates a whole group
 * list and deletes groups that are no longer listed. InstallContent and FetchContent do nothing
 * unless a product has been selected on myGroup.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using Libraries;

namespace GroupContentClient
{
    public class Client
    {
		public GroupItem myGroup;
		string ProductName = "";
        public string GroupName = "";
		int GroupID = -1;
        string URL = @"C:\";
        string IconURL = @"C:\";
		string GroupVer = "1";
        /// <summary>
        /// Images fetched by FetchContent are cached in a GroupContent folder beside the
        /// application executable.
        /// </summary>
        public string ContentCacheLocation = Application.StartupPath + "\\GroupContent";
		
        /// <summary>
        /// Reads the group name, URL, icon URL and version from the settings entries under the "-1"
        /// key and casts each one to string.
        /// </summary>
        public Client(string _ProductName)
        {
			ProductName = _ProductName;
            GroupName = (string) SpectrumSettings.Settings["-1","GroupName"].Data;
            URL = (string) SpectrumSettings.Settings["-1","GroupURL"].Data;
            IconURL = (string) SpectrumSettings.Settings["-1","GroupIconURL"].Data;
            GroupVer = (string) SpectrumSettings.Settings["-1","GroupVer"].Data;
			
			myGroup = new GroupItem(GroupName, URL, IconURL, GroupVer,true);
        }

		/// <summary>
		/// URL and GroupVer are not set here, so the group is built with the field defaults @"C:\"
		/// and "1" and an empty icon URL.
		/// </summary>
		public Client(string _ProductName, string _GroupName)
		{
			ProductName = _ProductName;
            GroupName = _GroupName;
			
			myGroup = new GroupItem(GroupName, URL, "", GroupVer,true);
		}

        /// <summary>
        /// Doubles single quotes so that a value can sit inside a quoted SQL literal, so it's
        /// becomes it''s; null is returned as null.
        /// </summary>
        private static string Sql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
		
        public void LoadGroupInfoFromDB()
        {
            myGroup.URL = (string)DatabaseObject.GetValue("SELECT GroupURL From Groups WHERE GroupName = '" + Sql(GroupName) + "'");
            myGroup.Version = (string)DatabaseObject.GetValue("SELECT ExtraInfo2 From Groups WHERE GroupName = '" + Sql(GroupName) + "'");
            try
            {
                // The cast throws when the query returns null or a non-bool value, and the catch
                // then leaves the current Visible value unchanged.
                myGroup.Visible = (bool)DatabaseObject.GetValue("SELECT Visible From Groups WHERE GroupName = '" + Sql(GroupName) + "'");
            }
            catch { }
        }


		/// <summary>
		/// Unlike the other constructors, this one loads the group content straight away and
		/// selects the product, which gives FetchContent and InstallContent a CurProduct to work
		/// on.
		/// </summary>
		public Client(string _ProductName, string _GroupName, string _URL)
		{
			ProductName = _ProductName;
            GroupName = _GroupName;
			URL = _URL;
			
			myGroup = new GroupItem(GroupName, URL, "",GroupVer,true);
			myGroup.LoadContent();
			myGroup.SelectProduct(ProductName);
        }

        public void FetchContent()
        {
            if (myGroup.CurProduct != null)
            {
                foreach (GroupImageEntry gie in myGroup.CurProduct.GroupImageEntries)
                {
                    // Images are cached only for entries whose fetch reports success.
                    if (gie.FetchImageContent())
                        gie.CacheImageObjects(ContentCacheLocation);
                }
            }
        }

        public void InstallContent(bool ClearAll)
        {
            // Only the "Spectrum" product is handled, so any other product name returns without
            // touching the database.
            switch (ProductName)
            {
                case "Spectrum":
                    if (myGroup.CurProduct == null)
						return;
                        
					// This local shadows the GroupID field, and the field is set from it only when
					// the group already has a row in Groups.
					object GroupID = DatabaseObject.GetValue("SELECT GroupID From Groups WHERE GroupName = '" + Sql(GroupName) + "'");
					if (GroupID != null)
					{
						this.GroupID = (int)GroupID;

                        // Remove all existing entries that we need to refresh..
                        if (ClearAll)
                            DatabaseObject.DoNonQuery("DELETE FROM Features");
                        else
                            DatabaseObject.DoNonQuery("DELETE FROM Features Where GroupID = " + this.GroupID);

						string qry;
	                    MemoryStream ms;
                        Image img;

						// Add all new items..
						foreach( FeatureEntry fe in myGroup.CurProduct.FeatureEntries )
						{
							qry = "";
							if (fe.IconURL != "")
							{
								ms = new MemoryStream();
                                try
                                {
                                    img = Image.FromFile(Path.GetFullPath(fe.IconURL));
                                    img.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                                    // The pipe-separated field names and values become comma
                                    // lists, so "Name|Desc" becomes "Name,Desc", and the PNG bytes
                                    // of the icon are bound to @ImageData.
                                    qry = qry +"INSERT INTO Features (GroupID," + fe.FieldListString.Replace("|", ",")
                                        + ",Icon) VALUES ( " + this.GroupID + "," + fe.FieldDataString.Replace("|", ",") + ",@ImageData)";
                                    DatabaseObject.DoNonQuery(qry, ms.GetBuffer());
                                }
                                catch
                                {
                                    // When the icon file exists but cannot be loaded or saved, it
                                    // is deleted and the whole install runs again from the start.
                                    // On that second pass File.Exists is false, so the entry is
                                    // skipped without an insert.
                                    if (File.Exists(fe.IconURL))
                                    {
                                        File.Delete(fe.IconURL);
                                        this.InstallContent(ClearAll);
                                        return;
                                    }
                                }
			
							}
                            else
                            {
                                qry = qry +"INSERT INTO Features (GroupID," + fe.FieldListString.Replace("|", ",")
                                    + ") VALUES ( " + this.GroupID + "," + fe.FieldDataString.Replace("|", ",") + ")";
                                DatabaseObject.DoNonQuery(qry);
                            }
						}

                        // Remove all the old image entries..
                        if (ClearAll)
                            DatabaseObject.DoNonQuery("DELETE FROM GroupImages");
                        else
                            DatabaseObject.DoNonQuery("DELETE FROM GroupImages Where GroupID = " + this.GroupID);

                        int ix = 0;
                        foreach (GroupImageEntry gie in myGroup.CurProduct.GroupImageEntries)
                        {
                            // The result of the fetch is ignored here, and the loop goes on to
                            // whatever is in gie.Images.
                            gie.FetchImageContent();
                            try
                            {
                                int ix2 = 1;
                                foreach (Image groupImage in gie.Images)
                                {
                                    qry = "";

                                    ms = new MemoryStream();

                                    // Each image is tied to an Images row by matching its
                                    // description.
                                    object imageID = DatabaseObject.GetValue("SELECT ImageID FROM Images WHERE ImageDesc = '" + Sql(gie.ImageDesc) + "'");
                                    bool Skipit = false;
                                    // When no row matches, the image is skipped, unless its
                                    // description is "new", in which case it is stored with
                                    // ImageID -1.
                                    if (imageID == null)
                                        if (gie.ImageDesc != "new")
                                            Skipit = true;
                                        else
                                            imageID = -1;

                                    if (!Skipit)
                                    {
                                        // Group images are stored as JPEG, while icons are stored
                                        // as PNG.
                                        groupImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

                                        qry = "INSERT INTO GroupImages (GroupID, ImageID, Image, imageDesc," + gie.FieldListString.Replace("|", ",")
                                            + ") VALUES ( " + this.GroupID + "," + imageID + ",@ImageData,'" + Sql(gie.ImageDesc) + "'," + gie.FieldDataString.Replace("|", ",") + ")";
                                        DatabaseObject.DoNonQuery(qry, ms.GetBuffer());
                                    }
                                    ix++;
                                }
                            }
                            catch { }
                        }
					}
                    break;
			}
        }

        /// <summary>
        /// OldList should hold the group names currently in the database. Each name still present
        /// in Groups is removed from it, so the names left at the end are deleted.
        /// </summary>
        public void SaveGroupsInDB(GroupList Groups, List<string> OldList)
		{
            string strQry = "";

            foreach (GroupItem gi in Groups.Items)
            {
                try
                {
                    OldList.Remove(gi.Name);
                }
                catch { }

                object GroupID = DatabaseObject.GetValue("SELECT GroupID FROM Groups WHERE GroupName = '" + Sql(gi.Name) + "'");

                string visible = gi.Visible.ToString();
                // Turns the bool text into a SQL bit literal, so "True" becomes "true" and then
                // "1".
                visible = visible.ToLower().Replace("true", "1").Replace("false", "0");

                if (GroupID == null)
                {
                    MemoryStream ms = new MemoryStream();
                    // When no icon is loaded, it is read from IconURL and kept on the item, so
                    // later saves reuse it.
                    if (gi.Icon == null)
                        gi.Icon = Image.FromFile(Path.GetFullPath(gi.IconURL));

                    gi.Icon.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                    // A new group row gets ExtraInfo2 '-1', and LoadGroupInfoFromDB later reads
                    // that column back as the version. ExtraInfo1 holds the password hash.
                    strQry = "INSERT INTO Groups (GroupName,GroupIcon,GroupURL,ExtraInfo1,ExtraInfo2,Visible) VALUES ('"
                        + Sql(gi.Name) + "',@ImageData,'" + Sql(gi.URL) + "','" + Sql(gi.PasswordHash) + "','-1'," + visible + ")";
                    DatabaseObject.DoNonQuery(strQry, ms.GetBuffer());
                }
                else
                {
                    MemoryStream ms = new MemoryStream();

                    if (gi.Icon == null)
                        gi.Icon = Image.FromFile(Path.GetFullPath(gi.IconURL));

                    gi.Icon.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                    // The matching row is updated by its GroupID, and it also takes the item's
                    // current Version.
                    strQry = "UPDATE Groups SET GroupName = '"
                        + Sql(gi.Name) + "',GroupIcon = @ImageData,GroupURL = '" + Sql(gi.URL) + "',ExtraInfo1 = '" + Sql(gi.PasswordHash) + "',ExtraInfo2 = '" + Sql(gi.Version) + "', Visible = " + visible + " WHERE GroupID = " + GroupID;
                    DatabaseObject.DoNonQuery(strQry, ms.GetBuffer());
                }
            }

            foreach (string name in OldList)
            {
                DatabaseObject.DoNonQuery("DELETE FROM Groups WHERE GroupName = '" + Sql(name) + "'");
            }
        }
    }
}
