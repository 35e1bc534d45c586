/*
 * Runs a startup check of the program's environment and tries to repair what it finds broken:
 * screen DPI, the SQL Server Compact database, and then, unless called from the updater, resource
 * archives, the loader executable, one-time notification mails, pending unzips and fonts.
 * CheckComponents drives the sequence and returns true on failure and false on success; any
 * exception thrown during it goes to HandleErr, which chooses a recovery from the exception's type
 * name and message. Empty marker files in the startup folder carry work to a later run: sql.reinst
 * or sql.reinst64 request a SQL reinstall, and names containing zip.unzip request an extraction.
 * Static fields keep the album dialog choices from one album to the next and the loader result
 * that the update mail reports.
 */
#region Using Directives

using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Security.Cryptography;

using Ionic.Zip;
using Spectrum;
#endregion

namespace Libraries
{
	/// <summary>
	/// Stateless apart from the private static fields below, so every member is static and calls
	/// from any caller share that state.
	/// </summary>
	public sealed class Reliability
	{
        /// <summary>
        /// Created once and reused for every album that CheckUnzip offers, so the same dialog
        /// instance is shown repeatedly.
        /// </summary>
        private static dlgAlbumUpdate AlbumUpdateDialog = new dlgAlbumUpdate();
        /// <summary>
        /// Once the dialog reports ApplyAll, later albums skip the dialog and reuse
        /// UpdateAlbumMethod as it stands.
        /// </summary>
        private static bool UpdateAllAlbums = false;
        /// <summary>
        /// 0 skips the album (no extraction and no database change), 1 deletes the album's existing
        /// top-level files and then extracts, 2 and 3 extract without deleting, with 2 passing
        /// false and 3 passing true as Unzip's last argument.
        /// </summary>
        private static int UpdateAlbumMethod = 0;
                
        /// <summary>
        /// Written by CheckLoader and read by DoInfoMails, which CheckComponents calls afterwards
        /// so the mail carries this run's value: STARTED, REQUESTPENDING, UPDATENEEDED, UPTODATE or
        /// an ERROR text.
        /// </summary>
        private static string CheckLoaderResult;

		/// <summary>
		/// Returns true when the check failed and false when it passed. With fromUpdater true only
		/// the DPI and database checks run. When a SQL reinstall marker is present, the reinstall
		/// runs and the database tests are skipped, so the check goes on to report Sql OK.
		/// </summary>
		public static bool CheckComponents(bool fromUpdater)
		{
            Logging.Log.Addline("---Starting Component Check");
			try
            {
                Logging.Log.Addline("--Checking DPI Settings");
                CheckDPI();

				Logging.Log.Addline("--Checking Sql");
				// If both markers exist, only the 32-bit reinstall runs.
				if (File.Exists(Application.StartupPath + @"\sql.reinst"))
				{
                    Logging.Log.Addline("Attempting Sql reinstall");
					StaticMethods.ReinstallSql();
				}
				else if (File.Exists(Application.StartupPath + @"\sql.reinst64"))
				{
                    Logging.Log.Addline("Attempting Sql reinstall 64bit");
					StaticMethods.ReinstallSql64();
				}
				else
				{
                    Logging.Log.Addline("Creating Sql object");
					DataReaderBase.dbConn dbConn = Database.ProtectedReference.dbSqlCe;

                    Logging.Log.Addline("Fetching db path");
                    string dbPath = null;
                    // A failed registry read is ignored and handled like a missing value, which
                    // falls back to Spectrum.dat in the startup folder.
                    try
                    {
                        dbPath = RegistryAccess.GetValue("DBPath");
                    }
                    catch { }
					if (dbPath == null)
					{
                        Logging.Log.Addline("db path is null");
						dbPath = System.Windows.Forms.Application.StartupPath + @"\Spectrum.dat";
					}

					// This subscribes to a static event, so each call to CheckComponents adds one
					// more handler.
					DataReaderBase.dbConn.ErrorLogged += new DataReaderBase.dbConn.TextDelegate(dbConn_ErrorLogged);

					// A missing file ends the check as failed without throwing, so HandleErr is
					// not involved in this case.
					if (!File.Exists(dbPath))
					{
						Logging.Log.Addline("!!!=Fatal Error: Database File not found at: " + dbPath);
						return true;
					}

                    Logging.Log.Addline("Setting DB path:\n" + dbPath);
					dbConn.SetDBPath(dbPath);

					// Test open the database
                    Logging.Log.Addline("testing db connection open");
					// Only the exact text PASS counts as success; any other returned text is
					// logged and fails the check.
					string basicReturn = DatabaseObject.TestOpen();

					if (basicReturn != "PASS")
					{
						Logging.Log.Addline("opentest failed, result: " + basicReturn);
						return true;
					}

					// Test quering the database
					object menuName = DatabaseObject.GetValue(
					   "Select top(1) Name from TopLevelMenu WHERE Name = 'VA'"
						);
                    Logging.Log.Addline("testing ouptut: " + menuName);
					// GetValue reports errors by returning text containing this marker instead of
					// throwing, so the marker test comes before the value test.
					if ((((string)menuName).IndexOf("!!GetValue Error:") != -1))
					{
                        Logging.Log.Addline("Database Test Failed: " + menuName);
						return true;
					}

					// A case-sensitive comparison: the query must return exactly VA, so a missing
					// row or a value like va fails the check.
					if (string.Compare((string)menuName, "VA") != 0)
					{
						Logging.Log.Addline("Database Test Failed:: " + menuName);
						return true;
					}

                    Logging.Log.Addline("db connection seems ok");
                    Logging.Log.Addline("testing ouptut: " + menuName);
				}
                Logging.Log.Addline("--Sql OK");

                // The order matters. CheckResources writes unzip markers that CheckUnzip consumes
                // in this same run, and CheckLoader sets CheckLoaderResult before DoInfoMails puts
                // it in the update mail.
                if (!fromUpdater)
                {
                    CheckResources();
                    CheckLoader();
                    DoInfoMails();
                    CheckUnzip();
                    CheckFonts();
                }
			}

			catch(Exception Err)
			{
				// Delegate to error handler
				HandleErr(Err);
				// Whatever recovery HandleErr attempted, this run of the check still reports
				// failure.
				Logging.Log.Addline("---Component Check Failed");
				return true;
			}
            Logging.Log.Addline("---Component Check Passed");
			return false;
		}

		/// <summary>
		/// Compares the current loader with the .new loader by file hash and by product version. If
		/// either differs, it writes a request marker and starts the new loader with this process
		/// id. As long as that marker file exists, later calls return REQUESTPENDING straight away.
		/// Exceptions, such as FileVersionInfo failing on a missing executable, are recorded in
		/// CheckLoaderResult and logged, not rethrown.
		/// </summary>
		private static void CheckLoader()
		{
            CheckLoaderResult = "STARTED";
			try
			{
                if (File.Exists(Application.StartupPath + @"\Spectrum Loader.new.exe.upgraderequested"))
                {
                    CheckLoaderResult = "REQUESTPENDING";
                    return;
                }

                Logging.Log.Addline("CheckLoader: Starting Loader Check");
				string oldLoaderHash = StaticMethods.GetFileHash(Application.StartupPath + "\\Spectrum Loader.exe");
				string newLoaderHash = StaticMethods.GetFileHash(Application.StartupPath + "\\Spectrum Loader.new.exe");

                FileVersionInfo OldFileVersion = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.exe");
                FileVersionInfo NewFileVersion = FileVersionInfo.GetVersionInfo(Application.StartupPath + "\\Spectrum Loader.new.exe");

                if (oldLoaderHash != newLoaderHash ||
                    OldFileVersion.ProductVersion != NewFileVersion.ProductVersion)
				{
                    CheckLoaderResult = "UPDATENEEDED";

                    // The marker is written before the new loader starts, so a check made while
                    // the upgrade runs sees the request as pending and does not launch it a second
                    // time.
                    TextWriter tw = File.CreateText(Application.StartupPath + "\\Spectrum Loader.new.exe.upgraderequested");
                    tw.Close();

                    Logging.Log.Addline("CheckLoader: Attempting Loader Upgrade");
					// Passes this process's id, e.g. UpgradeProcess=4321 when the current process
					// id is 4321.
					Process.Start(Application.StartupPath + "\\Spectrum Loader.new.exe", "UpgradeProcess=" + Process.GetCurrentProcess().Id);
				}
                else
                {
                    CheckLoaderResult = "UPTODATE";
                    Logging.Log.Addline("CheckLoader: No Upgrade needed");
                }
			}
            catch (Exception ex)
            {
                CheckLoaderResult = "ERROR: " + ex.ToString();
                Logging.Log.Addline("CheckLoader: ERROR: " + ex.ToString());
            }
		}

		/// <summary>
		/// Sends up to three notification mails, each gated by its own setting under key -1 and
		/// marked as sent only after the send call returns. All three share one try block, so an
		/// exception in an earlier mail skips the later ones and leaves their flags unchanged, and
		/// they are tried again on the next start.
		/// </summary>
		private static void DoInfoMails()
		{
			try
			{
				string MailBodyText, MailBodyHTML;

				// Sent once per install: after the flag is saved as Y this block never runs again.
				if((string)SpectrumSettings.Settings["-1", "InitialMailSent"].Data != "Y")
				{
					MailBodyText = 
						"Spectrum Install Alert: \n\n" + 
						"MachineID: " + SpectrumNumber.GeneratedNumber + "\n" +
						"Email: " + SpectrumSettings.Settings["-1", "Email"].Data;

					MailBodyHTML =
						"Spectrum Install Alert: <br><br>" +
						"MachineID: " + SpectrumNumber.GeneratedNumber + "<br>" +
						"Email: " + SpectrumSettings.Settings["-1", "Email"].Data;

					pMailer.SendTransactionalMail("sales@vendor.example", "Spectrum Software",        //	From
						"sales@vendor.example", "Vendor Sales",                                                  //	To
						"Spectrum Install Alert",       //	Subject
						MailBodyText,                      //	Text
						MailBodyHTML,                      //	HTML
						"Vendor Sales");                                 //	User data

					SpectrumSettings.Settings["-1", "InitialMailSent"].Data = "Y";
					SpectrumSettings.Settings["-1", "InitialMailSent"].Save();
				}

				// Gated on a version tag rather than a yes flag, so changing X4 here and below
				// makes every install send this mail once more.
				if((string)SpectrumSettings.Settings["-1", "InfoMailSentVer"].Data != "X4" )
				{
					string to = "userreply@vendor.example";
					string from = "spectrumapp@vendor.example";
					string subject = "Spectrum Update notification 4";

					Reporting.MailSender.SendEmailOnceOffThreaded(to, from, subject, 
						"Email: " + SpectrumSettings.Settings["-1", "Email"].Data + 
						"\nMachine ID: " + SpectrumNumber.GeneratedNumber + 
						"\n\nSpectrum Updated.\n\n" +
						"Version Info:\n" + StaticMethods.VersionDetails() +
                        "\nCheckLoaderResult: " + CheckLoaderResult, "Text", "");

					SpectrumSettings.Settings["-1", "InfoMailSentVer"].Data = "X4";
					SpectrumSettings.Settings["-1", "InfoMailSentVer"].Save();
				}

				// Same once-only pattern, with 1 as the sent value.
				if((string)SpectrumSettings.Settings["-1", "SpecNumInfoMailSentVer"].Data != "1") 
				{
					MailBodyText = 
						"Spectrum Number Generation Info: \n\n" + 
						"MachineID: " + SpectrumNumber.GeneratedNumber + "\n" +
						"Email: " + SpectrumSettings.Settings["-1", "Email"].Data;

					MailBodyHTML = "";

					pMailer.SendTransactionalMail("info@vendor.example", "Spectrum Software",       //	From
						"userreply@vendor.example", "Vendor User Info",                                                  //	To
						"Spectrum Number Generation Source Data",       //	Subject
						MailBodyText,                      //	Text
						MailBodyHTML,                      //	HTML
						"Vendor_Info");                                 //	User data

					SpectrumSettings.Settings["-1", "SpecNumInfoMailSentVer"].Data = "1";
					SpectrumSettings.Settings["-1", "SpecNumInfoMailSentVer"].Save();
				}
			}
			catch(Exception Err)
			{
				Logging.Log.Addline("DoInfoMails Error: " + Err);
			}
		}

		/// <summary>
		/// Forwards database-layer error text into the application log.
		/// </summary>
		private static void dbConn_ErrorLogged(string Text)
		{
			Logging.Log.Addline(Text);
		}

		/// <summary>
		/// A temporary PictureBox supplies a window handle so a Graphics object can report the
		/// screen DPI. Any value other than exactly 96 on either axis triggers the prompt; for
		/// example, a DpiX of 120 shows it. No is the default button, and choosing No calls
		/// CloseApp, while Yes lets the check continue.
		/// </summary>
		private static void CheckDPI()
		{
            Logging.Log.Addline("Checking DPI Settings");
			// A handle is needed because Graphics.FromHwnd reads the DPI of a window.
			PictureBox TmpPB = new System.Windows.Forms.PictureBox();
			Graphics gDemo = Graphics.FromHwnd(TmpPB.Handle);
			if(
					gDemo.DpiX != 96.0f ||
					gDemo.DpiY != 96.0f
				)
			{
				Logging.Log.Addline("Invalid DPI Detected: " + gDemo.DpiX + ", " + gDemo.DpiY);
				DialogResult res = MessageBox.Show(
					"Spectrum has detected an unknown DPI setting.\n\n" +
					"This may cause unexpected behaviour and\\or invalid monitor " +
					"calibration.\nPlease Contact Support for more information.\n\n" +
					"Do you wish to continue?",
					"Invalid DPI Setting Detected",
					System.Windows.Forms.MessageBoxButtons.YesNo,
					System.Windows.Forms.MessageBoxIcon.Exclamation,
					System.Windows.Forms.MessageBoxDefaultButton.Button2
					);
				if(res == DialogResult.No)
				{
					Logging.Log.Addline("User chose to not proceed due to invalid dpi setting.");
					StaticMethods.CloseApp("ComponentCheck");
				}
				else
				{
					Logging.Log.Addline("User chose to attempt to ignore invalid DPI setting");
				}
			}
		}

		/// <summary>
		/// Writes an empty marker for each resource folder that is missing. CheckUnzip, called
		/// later in the same CheckComponents run, extracts the matching archive and deletes the
		/// marker. CreateText overwrites a marker that already exists.
		/// </summary>
		private static void CheckResources()
		{
            Logging.Log.Addline("Checking WelcomeScreen.zip");
			if (!Directory.Exists(Application.StartupPath + @"\Resources\WelcomeScreen\")) 
			{
				// Its not been unzipped or is corrupt, mark it for re-extraction
				TextWriter tw = File.CreateText(Application.StartupPath + @"\WelcomeScreen.zip.unzip");
                tw.Close();
                Logging.Log.Addline("WelcomeScreen.zip marked for unzip");
			}

            Logging.Log.Addline("Checking xulrunner.zip");
            if (!Directory.Exists(Application.StartupPath + @"\Resources\xulrunner\"))
            {
                // Its not been unzipped or is corrupt, mark it for re-extraction
                TextWriter tw = File.CreateText(Application.StartupPath + @"\xulrunner.zip.unzip");
                tw.Close();
                Logging.Log.Addline("xulrunner.zip marked for unzip");
            }
		}

		/// <summary>
		/// Scans the startup folder for files whose names contain zip.unzip and takes the text
		/// before the first dot as the archive name. For example, Targets Album.zip.unzip gives
		/// Targets Album and requires Targets Album.zip. A marker without a matching archive is
		/// left in place. Archives whose path contains Album.zip go to Images under the album name;
		/// all others go to Resources.
		/// </summary>
		private static void CheckUnzip()
		{
            Logging.Log.Addline("Checking unzip tags");
			string[] files = Directory.GetFiles(Application.StartupPath);

			foreach (string file in files)
			{
				if(file.IndexOf(@"zip.unzip") != -1) 
				{
					/*
					 * Format is {filename}.unzip
					 * extract {filename}.{nextextension} to local folder
					 * delete {filename}.unzip
					 */
					FileInfo fi = new FileInfo(file);
					// The first-dot split means a name such as My.Pics.zip.unzip looks for My.zip.
					if(File.Exists(Application.StartupPath + "\\" + fi.Name.Split('.')[0] + ".zip" ))
					{
						Logging.Log.Addline("Starting unzip for " + fi.Name.Split('.')[0] + ".zip");
						if(file.IndexOf(@"Album.zip") != -1) 
						{
							string albumName = fi.Name.Split('.')[0];
							// The dialog is shown for each album until the user chooses to apply
							// the choice to all.
							if (!UpdateAllAlbums) 
							{
								AlbumUpdateDialog.SetAlbumName(albumName);
								AlbumUpdateDialog.ShowDialog();
								UpdateAlbumMethod = AlbumUpdateDialog.OptionChosen;
								UpdateAllAlbums = AlbumUpdateDialog.ApplyAll;
							}
							switch (UpdateAlbumMethod) 
							{
								case 1:
									// Delete the old files 
									DirectoryInfo di = new DirectoryInfo(Application.StartupPath + "\\Images\\" + albumName);
									// GetFiles returns only top-level files, so subfolders of the
									// album survive; a missing folder yields an empty list instead
									// of an exception.
									FileInfo[] fiFiles = di.Exists ? di.GetFiles () : new FileInfo[0];

									foreach (FileInfo f in fiFiles) 
									{
										try 
										{
											// Files that cannot be deleted are skipped silently,
											// and extraction goes ahead over them.
											File.Delete(f.FullName);
										}
										catch
                                        {

                                        }
									}
									StaticMethods.Unzip(Application.StartupPath + "\\" + fi.Name.Split('.')[0] + ".zip", Application.StartupPath + "\\Images\\" + albumName, true);
									break;
								case 2:
                                    StaticMethods.Unzip(Application.StartupPath + "\\" + fi.Name.Split('.')[0] + ".zip", Application.StartupPath + "\\Images\\" + albumName, false);
									break;
								case 3:
                                    StaticMethods.Unzip(Application.StartupPath + "\\" + fi.Name.Split('.')[0] + ".zip", Application.StartupPath + "\\Images\\" + albumName, true);
									break;
							}
							// The marker is still deleted below for a method of 0, so a skipped
							// album is not offered again unless a new marker appears.
							if (UpdateAlbumMethod != 0) 
							{
								// Only do this stuff if an update was chosen, cancels should not do any of this
								if(albumName == "Targets Album")
								{
									// Gives the Targets Album menu entry slideshow and zoom
									// display settings and a black background after an update.
									DatabaseObject.DoNonQuery("UPDATE ThirdLevel SET ExtraAction='Slideshow:0:3;Display:Zoom', BackColor='Black' WHERE TestDesc = 'Targets Album'" );
								}						
							}
						}
						else
						{
                            // Non-album archives such as WelcomeScreen.zip and xulrunner.zip
                            // extract into the Resources folder.
                            StaticMethods.Unzip(Application.StartupPath + "\\" + fi.Name.Split('.')[0] + ".zip", Application.StartupPath + "\\Resources\\", true);
						}
                        Logging.Log.Addline("Unzip done ");
						// The marker is removed only after Unzip returns. If extraction throws,
						// the exception reaches CheckComponents' handler and the marker remains
						// for the next run.
						File.Delete(file);
                        Logging.Log.Addline(file + " Deleted");
					}
				}
			}
		}

		/// <summary>
		/// Installs the bundled fonts. nevis.ttf is installed only when absent, while the other
		/// three are replaced whenever their hash differs. Any install sets restart, which launches
		/// a new instance of this executable unless fonts.ignore exists. That path is relative, so
		/// it is resolved against the current working directory, not the startup folder.
		/// </summary>
		private static void CheckFonts()
		{
            bool restart = false;
            if (CheckFont("nevis.ttf", "Nevis Bold (TrueType)", false))
                restart = true;

            if (CheckFont("Spectrum Numbers.ttf", "Spectrum Numbers (TrueType)", true))
                restart = true;
            
            if (CheckFont("Spectrum Numbers R.ttf", "Spectrum Numbers R (TrueType)", true))
                restart = true;

            if (CheckFont("Spectrum Contrast Symbols.ttf", "Spectrum Contrast Symbols (TrueType)", true))
                restart = true;

            if (!File.Exists("fonts.ignore"))
            {
                if (restart)
                {
                    Logging.Log.Addline("Restarting for font load");
                    Process.Start(Application.ExecutablePath);
                }
            }
            else
            {
                if (restart)
                {
                    Logging.Log.Addline("__> ComponentCheck wants to restart for font, but ignoring is enabled");
                }
            }
		}

		/// <summary>
		/// Returns true only when it installed the font. It returns false when the bundled copy in
		/// Resources is missing, when the font is already installed and ReplaceIfExists is false,
		/// when the installed file has the same hash, or when any exception occurs.
		/// </summary>
		private static bool CheckFont(string LocalFileName, string FontFamilyName, bool ReplaceIfExists)
		{
			try 
			{
                Logging.Log.Addline("Checking Fonts");

                // Falls back to the fixed Windows fonts path if windir is not set.
                string fontsPath = Environment.GetEnvironmentVariable("windir");
                if (fontsPath == null)
                    fontsPath = @"c:\windows\fonts";
                else
                    fontsPath = Path.Combine(fontsPath, "fonts");

                string localPath = Path.Combine(fontsPath, LocalFileName);
				if(File.Exists(Application.StartupPath + "\\Resources\\" + LocalFileName))
				{				
					// Font Exists

					if(!File.Exists(localPath) || ReplaceIfExists)
					{
						// Delete the installed if it exists
						if(File.Exists(localPath))
						{
							// Don't delete if the hash is identical
                            Logging.Log.Addline("Comparing hashes for " + LocalFileName);
							string localFile = localPath;
							string availableFile = Application.StartupPath + "\\Resources\\" + LocalFileName;
							
							string localHash = StaticMethods.GetFileHash(localFile);
							string availableHash = StaticMethods.GetFileHash(availableFile);

							// Identical hashes mean the installed file is already the bundled one,
							// so nothing is replaced and no restart is requested.
							if(localHash != availableHash)
							{
                                Logging.Log.Addline(localPath + " hash differs, deleting");
								File.Delete(localPath);
							}
							else
							{
                                Logging.Log.Addline(LocalFileName + " is already up to date, skipping");
								return false;
							}
						}
                        else
                            Logging.Log.Addline(LocalFileName + " not found, installing");
						// Install the font
						StaticMethods.InstallFont(Application.StartupPath + "\\Resources\\" + LocalFileName, LocalFileName, FontFamilyName);

						return true;
					}
				}
			}
			catch(Exception err)
			{
				Logging.Log.Addline("!!Error!! ComponentCheck.CheckFont: " + err.ToString());
				return false;
			}
			return false;
		}

		/// <summary>
		/// Chooses a recovery by matching the exception's full type name as a string, so subclasses
		/// of these types fall through to default, and within each type by matching text in the
		/// message. Always returns true. Several branches restart the application or schedule a SQL
		/// reinstall; anything unrecognised is mailed as an error report.
		/// </summary>
		public static bool HandleErr(System.Exception err)
		{
            Logging.Log.Addline("Handling Error:\n" + err.ToString());
			switch(err.GetType().ToString())
			{
				case "System.Data.SqlServerCe.SqlCeException":
					// The installation has failed or unable to locate the .dat file
					if(err.Message.IndexOf("The database file cannot be found") != -1)
					{
						Logging.Log.Addline("Err:  The database file cannot be found");
						// Check if its in the app path
						if(File.Exists(Application.StartupPath + @"\Spectrum.dat"))
						{
                            SpectrumSettings.Settings["-1", "DBPath"].Data = Application.StartupPath + @"\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else if(File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = 
								System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else if(File.Exists(@"C:\Program Files\Spectrum\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = 
								@"C:\Program Files\Spectrum\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else if(File.Exists(@"C:\Program Files (x86)\Spectrum\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = 
								@"C:\Program Files (x86)\Spectrum\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else
						{
							// No copy was found anywhere, so a report is mailed and the user is
							// told the data file is missing.
							SendNewError(err.ToString());
							MessageBox.Show("The Spectrum Data file could not be located.\n\n" +
								"If you have an active internet connection, an email will be sent for a support request." +
								"\n\nAlternatively contact support on 0800 00 00 00 for immediate assistance", "Fatal Error",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else if(err.Message.IndexOf("Install the correct version of SQL Server Compact") != -1)
					{
						// The architecture is decided by an exact string match on 64-bit; any
						// other value takes the 32-bit reinstall.
						if (OSInfo.OSArchitecture == "64-bit")
						{
							// Resintall 64bit
							StaticMethods.ReinstallSql64();
						}
						else
						{
							// Resintall 32bit
							StaticMethods.ReinstallSql();
						}
					}
					else
					{
						// Send missing link report
						SendNewError(err.ToString());
					}
					break;


				// A missing SqlServerCe assembly triggers an immediate reinstall, without a marker
				// file or a restart.
				case "System.IO.FileNotFoundException":
					// The old style reference
					if(
						err.Message.IndexOf("System.Data.SqlServerCe") != -1
						)
					{
						if (OSInfo.OSArchitecture == "64-bit") 
						{
							StaticMethods.ReinstallSql64();
						}
						else 
						{
							// Resintall 32bit
							StaticMethods.ReinstallSql();
						}
					}
					else
					{
						SendNewError(err.ToString());
					}
					break;
				


				// Native SQL CE libraries that fail to load are not reinstalled here. A marker is
				// written and the application restarts, and the next CheckComponents call sees the
				// marker and reinstalls before touching the database. For example, a missing
				// sqlceme35.dll on 64-bit creates sql.reinst64.
				case "System.DllNotFoundException":
					// Sql binaries are missing or damaged.  They need to be reinstalled
					if(
						err.Message.IndexOf("Unable to load DLL 'sqlceme30.dll'") != -1 ||
						err.Message.IndexOf("Unable to load DLL 'sqlceme35.dll'") != -1
						)
					{
						// Mark for later install
						if (OSInfo.OSArchitecture == "64-bit")
						{
							File.Create(Application.StartupPath + @"\sql.reinst64");
						}
						else
						{
							File.Create(Application.StartupPath + @"\sql.reinst");
						}
						StaticMethods.RestartApp();
					}
					else
					{
						SendNewError(err.ToString());
					}
					break;
				


				case "System.ArgumentException":
					// Requires an exact match of the whole message; any other ArgumentException is
					// mailed.
					if(err.Message == @"Database cannot be null, the empty string, or string of only whitespace.")
					{
						// Check if its in the app path
						if(File.Exists(Application.StartupPath + @"\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = Application.StartupPath + @"\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else if(File.Exists(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = 
								System.Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFiles) + @"\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else if(File.Exists(@"C:\Program Files\Spectrum\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = 
								@"C:\Program Files\Spectrum\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else if(File.Exists(@"C:\Program Files (x86)\Spectrum\Spectrum.dat"))
						{
							SpectrumSettings.Settings["-1", "DBPath"].Data = 
								@"C:\Program Files (x86)\Spectrum\Spectrum.dat";
							StaticMethods.RestartApp();
						}
						else
						{
							SendNewError(err.ToString());
							MessageBox.Show("The Spectrum Data file could not be located.\n\n" +
								"If you have an active internet connection, an email will be sent for a support request." +
								"\n\nAlternatively contact support on 0800 00 00 00 for immediate assistance", "Fatal Error",
								MessageBoxButtons.OK, MessageBoxIcon.Error);
						}
					}
					else
					{
						SendNewError(err.ToString());
					}
					break;
				
				
				
				default:
					// Any unhandled errors are mailed
					SendNewError(err.ToString());
					break;
			}
			return true;
		}
		
		/// <summary>
		/// Builds a plain-text report from machine name, user, OS details, version details and the
		/// error text, then hands it to the threaded mail sender, so this method does not wait for
		/// the send to finish.
		/// </summary>
		private static void SendNewError(string Err)
		{
            Logging.Log.Addline("Starting error send");
			string details = "Component Check Error Message:\n";
				   details += "-------------------------------------------------------------\n\n";
				   details += "PC Name: " + Environment.MachineName + "\n";
				   details += "OS User: " + Environment.UserName + "\n";
				   details += "OS Name: " + OSInfo.Name + "\n";
				   details += "OS Edition: " + OSInfo.Edition + "\n";
				   details += "OS Version: " + OSInfo.Version + "\n";
				   details += "OS Architecture: " + OSInfo.OSArchitecture + "\n";
				   details += "OS Service Pack: " + OSInfo.ServicePack + "\n";
				   details += "\n\n-------------------------------------------------------------\n";
				   details += "Version Info:\n\n" + StaticMethods.VersionDetails();
				   details += "\n\n-------------------------------------------------------------\n";
				   details += Err;
			Reporting.MailSender ms = new Reporting.MailSender();
			ms.SendEmailThreaded("userreply@vendor.example", 			// To
				"errorreporting@mail.example",
				"Component Check",
				details, "TEXT", "");
            Logging.Log.Addline("Error mail sent");
		}
	}
}
