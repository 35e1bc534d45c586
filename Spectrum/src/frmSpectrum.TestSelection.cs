/*
 * Handles a click on a menu button, which can run a test, change the contrast chart in place, or
 * hand off to a handler for buttons that are not tests. A full click clears the mode flags, works
 * out how deep in the menu the button sits, rebuilds the bottom toolbar levels below it from the
 * Menus tree, and picks the current test. It then runs that test's semicolon-separated ExtraAction
 * list left to right. The steps share form state: the Level1Selected to Level4Selected indexes,
 * the mode flags, FileNames and tsBottom. UpdateContrastSelection then sets which option buttons
 * are checked in the strip, and ClearBottomToolbar empties it.
 */
namespace Spectrum
{
    using CookComputing.XmlRpc;
    using Libraries;
    using System;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Threading;
    using System.Timers;
    using System.Windows.Forms;

    public partial class frmSpectrum : Form
    {
        /// <summary>
        /// Entry point for every test-button click. Returns early for buttons that are not tests,
        /// for contrast-chart tweaks and for HESS. Otherwise it falls through the level switch, the
        /// toolbar rebuild and the ExtraAction loop in that order, because each step reads the
        /// selection indexes the one before it wrote.
        /// </summary>
        private void ButtonClicked(GlobalCollection.TestButton tbn)
        {
            // A top-level button with an empty SubMenu is not a test. It goes to
            // NonTestButtonClicked, and only Clarity and IxvoRix are recorded by UsageTracking
            // first.
            if ((tbn.Level == "TopLevelMenu") && (tbn.SubMenu.Length < 1))
            {
                if (((tbn.Name == "Clarity") || (tbn.Name == "IxvoRix")))
                {
                    UsageTracking.RegisterClick(GlobalCollection.CurUserProfile.UserName, tbn.TestDetails, tbn.CalPathNamed());
                }
                NonTestButtonClicked(tbn);
            }
            else
            {
                // Any click except the Videos button hides an open video player before the new
                // content loads.
                if (VideoPlayerActive && (tbn.origName != "Videos"))
                {
                    ShowHideVideoPlayer(false);
                }
                // An empty origName makes the whole click do nothing; no flag or toolbar state
                // changes.
                if (tbn.origName != "")
                {
                    if (GlobalCollection.DebugSettings.DebugButtonClicked)
                    {
                        MessageBox.Show("Loading Test\n-----------\n" + tbn.ToString());
                    }
                    // In contrast mode, layout and font buttons change the chart in place instead
                    // of loading a test.
                    if (ContrastMode)
                    {
                        bool chartChanged = false;
                        // Setting DisplayMode from the button name alone does not set
                        // chartChanged. A Row, Full, Column or Single button with no matching
                        // ExtraAction therefore still falls through to the full test load below.
                        if (tbn.Name == "Row")
                        {
                            VATool.DisplayMode = "Row";
                        }
                        if ((tbn.Name == "Full") || (tbn.Name == "Column"))
                        {
                            VATool.DisplayMode = "Full";
                        }
                        if (tbn.Name == "Single")
                        {
                            VATool.DisplayMode = "Single";
                        }
                        // Each ';'-separated action is matched as a whole string, except SetFont,
                        // which matches anywhere in the action. For example, "SetFont:X;Rand"
                        // applies the font and then shuffles the letters.
                        foreach (string action in tbn.ExtraAction.Split(new char[] { ';' }))
                        {
                            if (action.IndexOf("SetFont:") != -1)
                            {
                                VATool.ApplyExtraAction(action);
                                chartChanged = true;
                            }
                            else if (action == "Rand")
                            {
                                VATool.RandomizeText();
                                chartChanged = true;
                            }
                            else if (action == "Full")
                            {
                                VATool.LineStyle = VAPainter.LineStyles.Centered;
                                VATool.Reset(false);
                                VATool.DisplayMode = "Full";
                                VATool.CreateLines();
                                chartChanged = true;
                            }
                            else if ((action == "LimitLines:1") || (action == "LetterLimit:1"))
                            {
                                VATool.ApplyExtraAction(action);
                                VATool.CreateLines();
                                chartChanged = true;
                            }
                        }
                        // Only a chart change ends the click here. The contrast buttons are
                        // rechecked before the redraw, and the mode flags below are left
                        // untouched.
                        if (chartChanged)
                        {
                            UpdateContrastSelection(tbn);
                            VATool.UpdateFinished();
                            VATool.RedrawVA();
                            return;
                        }
                    }
                    // A non-empty submenu turns folder-image display off. A LoadImagesFromFolder
                    // action later in this click can turn it back on.
                    if (tbn.SubMenu != null)
                    {
                        if (tbn.SubMenu.Length != 0)
                        {
                            DisplayImagesFromFolder = false;
                        }
                    }
                    // Every mode flag is cleared before the rebuild, so only actions in the new
                    // test's ExtraAction list can turn them back on. ButtonClickedRunning marks
                    // the rebuild as in progress until the end of the method.
                    SlideRun = false;
                    ButtonClickedRunning = true;
                    ContrastMode = false;
                    StaticVAMode = false;
                    GlobalCollection.StopPlayback();
                    // clickedLevel is the menu depth of the clicked button, from 1 (top) to 4. -1
                    // means the Level text was not recognised, and then no test is shown.
                    int clickedLevel = -1;
                    bool wasVAMode = VAMode;
                    int forcedLevel = -1;
                    // Leaving ETDRS for another test at level 1 or 2 forces a full rebuild, as
                    // though the top level had been clicked. wasVAMode is made false and
                    // clickedLevel is overridden to 1 after the level switch.
                    if ((ETDRSMode && (tbn.Name != "ETDRS")) && (tbn.LevelNum < 3))
                    {
                        wasVAMode = false;
                        forcedLevel = 1;
                    }
                    // The form's ETDRSMode is always false from here on. VATool.ETDRSMode is a
                    // separate flag, which the ETDRS action sets and the VA branch reads.
                    ETDRSMode = false;
                    // Images default to Zoom unless a Display:Stretch action in this click
                    // overrides it.
                    OverrideSizeMode = PictureBoxSizeMode.Zoom;
                    string levelName = tbn.Level;
                    if (levelName != null)
                    {
                        if (levelName != "TopLevelMenu")
                        {
                            if (levelName == "SecondLevel")
                            {
                                clickedLevel = 2;
                                // HESS, with either casing, is logged and handed off like a
                                // non-test button. This happens before Level2Selected changes, so
                                // the current selection stays as it was.
                                if ((tbn.Name == "HESS") || (tbn.Name == "Hess"))
                                {
                                    UsageTracking.RegisterClick(GlobalCollection.CurUserProfile.UserName, tbn.TestDetails, tbn.CalPathNamed());
                                    NonTestButtonClicked(tbn);
                                    return;
                                }
                                // Index of the clicked button among its siblings. The rebuild
                                // below uses it to walk Menus.
                                Level2Selected = tbn.Index;
                                if ((!VAMode && !ContrastMode) || ETDRSMode)
                                {
                                    // Outside VA mode, the buttons for level 3 and deeper are
                                    // removed before they are reloaded from the new level-2
                                    // choice.
                                    RemoveBottomButtons(3);
                                }
                            }
                            else if (levelName == "ThirdLevel")
                            {
                                clickedLevel = 3;
                                Level3Selected = tbn.Index;
                                if (!VAMode && !ContrastMode)
                                {
                                    // The same removal one level down: only the level-4 buttons
                                    // are replaced.
                                    RemoveBottomButtons(4);
                                }
                            }
                            else if (levelName == "FourthLevel")
                            {
                                clickedLevel = 4;
                                Level4Selected = tbn.Index;
                            }
                        }
                        else
                        {
                            clickedLevel = 1;
                            // A top-level button with no submenu is handled like the early branch
                            // at the top of the method.
                            if (tbn.SubMenu.Length < 1)
                            {
                                if ((tbn.Name == "Clarity") || (tbn.Name == "IxvoRix"))
                                {
                                    UsageTracking.RegisterClick(GlobalCollection.CurUserProfile.UserName, tbn.TestDetails, tbn.CalPathNamed());
                                }
                                NonTestButtonClicked(tbn);
                                return;
                            }
                            // A new top-level choice turns the tpTool test off and resets the
                            // lower indexes to 0. The rebuild then starts from the first entry at
                            // each level.
                            tpTool.Active = false;
                            Level1Selected = tbn.Index;
                            Level2Selected = 0;
                            Level3Selected = 0;
                            Level4Selected = 0;
                            // Only the top-level VA button turns VAMode on, and it picks the VA
                            // voice table. Any other top-level button clears the toolbar and VA
                            // mode.
                            if (tbn.origName == "VA")
                            {
                                VAMode = true;
                                GlobalCollection.VoiceTable = "VAVoice";
                            }
                            else
                            {
                                ClearBottomToolbar();
                                GlobalCollection.VoiceTable = "Voice";
                                VAMode = false;
                            }
                        }
                    }
                    // Cleared before the actions run, so only a Custom action in this click turns
                    // custom mode back on.
                    GlobalCollection.CustomMode = false;
                    // Applies the ETDRS-exit override from above, after the level switch, so that
                    // it replaces whatever level the switch chose.
                    if (forcedLevel != -1)
                    {
                        clickedLevel = forcedLevel;
                    }
                    if (VAMode)
                    {
                        // On entering VA mode, every level below the clicked one is rebuilt from
                        // the first VA entries (Menus[0]). For example, clickedLevel 2 reloads
                        // levels 3 and 4 only. clickedLevel is always below 5, so CurrentTest always
                        // becomes tbn.
                        if (!wasVAMode)
                        {
                            ClearBottomToolbar();
                            if (clickedLevel < 2)
                            {
                                Level2Selected = LoadButtons(Menus[0].SubMenu, ref tsBottom, true, true, false);
                            }
                            if (clickedLevel < 3)
                            {
                                Level3Selected = LoadButtons(Menus[0].SubMenu[0].SubMenu, ref tsBottom, true, true, false);
                            }
                            if (clickedLevel < 4)
                            {
                                Level4Selected = LoadButtons(Menus[0].SubMenu[0].SubMenu[0].SubMenu, ref tsBottom, true, true, false);
                            }
                            if (clickedLevel < 5)
                            {
                                CurrentTest = tbn;
                            }
                        }
                        else if (clickedLevel < 2)
                        {
                            ClearBottomToolbar();
                            Level2Selected = LoadButtons(Menus[0].SubMenu, ref tsBottom, true, true, false);
                            Level3Selected = LoadButtons(Menus[0].SubMenu[0].SubMenu, ref tsBottom, true, true, false);
                            Level4Selected = LoadButtons(Menus[0].SubMenu[0].SubMenu[0].SubMenu, ref tsBottom, true, true, false);
                            CurrentTest = tbn;
                        }
                        else if ((clickedLevel == 2) && ETDRSMode)
                        {
                            Level3Selected = LoadButtons(tbn.SubMenu, ref tsBottom, true, true, false);
                        }
                    }
                    else
                    {
                        // Non-VA rebuild: each level is loaded from the entry selected at the
                        // level above. The value LoadButtons returns becomes the selected index
                        // for the new level.
                        if (clickedLevel < 2)
                        {
                            Level2Selected = LoadButtons(Menus[Level1Selected].SubMenu, ref tsBottom, true, true, false);
                        }
                        // When the chosen level-2 entry has no submenu, or a null one, levels 3
                        // and 4 are set to -1. The later lookups and button-state updates then see
                        // that those levels are absent.
                        if (((Menus[Level1Selected].SubMenu[Level2Selected].SubMenu != null) && (Menus[Level1Selected].SubMenu[Level2Selected].SubMenu.Length > 0)))
                        {
                            if (clickedLevel < 3)
                            {
                                Level3Selected = LoadButtons(Menus[Level1Selected].SubMenu[Level2Selected].SubMenu, ref tsBottom, true, true, false);
                            }
                            // The same check one level deeper. A level-3 entry with no children
                            // gives Level4Selected = -1.
                            if ((Menus[Level1Selected].SubMenu[Level2Selected].SubMenu[Level3Selected].SubMenu != null) && (Menus[Level1Selected].SubMenu[Level2Selected].SubMenu[Level3Selected].SubMenu.Length > 0))
                            {
                                if (clickedLevel < 4)
                                {
                                    Level4Selected = LoadButtons(Menus[Level1Selected].SubMenu[Level2Selected].SubMenu[Level3Selected].SubMenu, ref tsBottom, true, true, false);
                                }
                            }
                            else
                            {
                                Level4Selected = -1;
                            }
                        }
                        else
                        {
                            Level3Selected = -1;
                            Level4Selected = -1;
                        }
                    }
                    // An unrecognised Level leaves clickedLevel at -1. No test is chosen, and
                    // ButtonClickedRunning is not cleared here.
                    if (clickedLevel != -1)
                    {
                        // A fourth-level button is always the test shown. A higher button is shown
                        // only if ShowTestOnClick is set; otherwise FindDefaultTest picks the
                        // test.
                        if (tbn.ShowTestOnClick || (tbn.Level == "FourthLevel"))
                        {
                            CurrentTest = tbn;
                        }
                        else
                        {
                            CurrentTest = FindDefaultTest();
                        }
                        // The actions come from CurrentTest, which may be the default test and not
                        // the clicked button. Each action is "name" or "name:arg[:arg]".
                        string[] actions = CurrentTest.ExtraAction.Split(new char[] { ';' });
                        int i = 0;
                        while (i < actions.Length)
                        {
                            string[] actionParts = actions[i].Split(new char[] { ':' });
                            string actionName = actionParts[0];
                            if (actionName == "ShowPrint")
                            {
                                AddPrintButton(ref tsBottom);
                            }
                            else if (actionName == "Slideshow")
                            {
                                LoadSlideShowButtons(ref tsBottom);
                                // Slideshow:run:seconds (as the Image Loader panel stores it). A run
                                // value of "1" starts the slideshow at once. int.Parse throws if the
                                // timeout is not a number.
                                SlideTimeout = int.Parse(actionParts[2]) * 1000;
                                SlideRun = (actionParts[1] == "1") ? true : false;
                                if (SlideRun)
                                {
                                    ActivateSlideshow();
                                }
                            }
                            else if (actionName == "Display")
                            {
                                // While UpdateImageBlocked is set, the size mode stays Zoom, but
                                // the image is still refreshed.
                                if (!UpdateImageBlocked)
                                {
                                    if (actionParts[1] == "Stretch")
                                    {
                                        OverrideSizeMode = PictureBoxSizeMode.StretchImage;
                                    }
                                    else
                                    {
                                        OverrideSizeMode = PictureBoxSizeMode.Zoom;
                                    }
                                }
                                UpdateImage();
                            }
                            else if (actionName == "LoadImagesFromFolder")
                            {
                                DisplayImagesFromFolder = true;
                                VAMode = false;
                                // Folder images are read from Images\<test name>\ under the
                                // program folder. If that folder is missing, FileNames keeps
                                // whatever it held before. The platform's separator, so that
                                // Image.FromFile opens the names GetFiles gives.
                                ImageFolderPath = Path.Combine(Path.Combine(Application.StartupPath, "Images"), CurrentTest.Name) + Path.DirectorySeparatorChar;
                                if (Directory.Exists(ImageFolderPath))
                                {
                                    FileNames = Directory.GetFiles(ImageFolderPath, "*.jpg");
                                    // By name, as Windows lists them; other file systems list in
                                    // no set order.
                                    Array.Sort(FileNames, StringComparer.OrdinalIgnoreCase);
                                }
                                // FolderImageOrder is read here, so "Order:Desc" takes effect in
                                // this click only if it comes before LoadImagesFromFolder in the
                                // list. Otherwise the value from an earlier click applies. With
                                // Desc and 3 files, imgFolderPos becomes 2. With any other order,
                                // imgFolderPos keeps its earlier value.
                                if (FolderImageOrder == "Desc")
                                {
                                    imgFolderPos = FileNames.Length - 1;
                                }
                                UpdateImage();
                            }
                            else if (actionName == "Custom")
                            {
                                // VAContrast turns the chart into the contrast-symbol chart.
                                // ContrastMode being true sends the next click through the
                                // in-place tweak path at the top of the method.
                                if (actionParts[1] == "VAContrast")
                                {
                                    ContrastMode = true;
                                    VATool.ContrastMode = true;
                                    VATool.DisplayMode = "Full";
                                    VATool.OptoType = "Spectrum Contrast Symbols";
                                    VATool.ContrastSizeIndex = 4;
                                    VATool.SetupLines();
                                    UpdateImage();
                                }
                                else if (actionParts[1] == "DrawHICLine")
                                {
                                    // DrawHICLine draws one static row, with both VA limits at 4
                                    // and the Narrow optotype.
                                    VATool.StaticVAMode = true;
                                    VATool.DisplayMode = "Row";
                                    VATool.VALineLimit = 1;
                                    VATool.VAUpperLimit = 4;
                                    VATool.VALowerLimit = 4;
                                    VATool.OptoType = "Spectrum Narrow";
                                    VATool.SetupLines();
                                    UpdateImage();
                                }
                                else
                                {
                                    // Any other Custom argument is handed to tpTool as a test
                                    // name.
                                    GlobalCollection.CustomMode = true;
                                    customTestName = actionParts[1];
                                    tpTool.SetTest(customTestName);
                                    UpdateImage();
                                }
                            }
                            else if (actionName == "Order")
                            {
                                // Only stores the order. It is used by a LoadImagesFromFolder
                                // action later in the same list or in a later click.
                                FolderImageOrder = actionParts[1];
                            }
                            else if (actionName == "LoadContrastButtons")
                            {
                                // Replaces the lower bottom buttons with this button's submenu.
                                // The return value is not stored, so Level4Selected is unchanged.
                                RemoveBottomButtons(4);
                                LoadButtons(tbn.SubMenu, ref tsBottom, false, true, true);
                            }
                            else if ((actionName == "EDTRS") || (actionName == "ETDRS"))
                            {
                                // Both spellings turn on VATool's ETDRS chart and use the text
                                // after the colon as the chart name.
                                VATool.ETDRSMode = true;
                                VATool.ETDRSChart = actionParts[1];
                            }
                            i++;
                        }
                        if (VAMode)
                        {
                            // After a top-level VA click, the selection is marked at levels 4, 3
                            // and 2. The marking uses index 0 for the intermediate levels,
                            // matching the first-entry rebuild above.
                            if (tbn.Level == "TopLevelMenu")
                            {
                                UpdateButtonSelChecked();
                                UpdateVASelection(Menus[Level1Selected].SubMenu[0].SubMenu[0].SubMenu[Level4Selected]);
                                UpdateVASelection(Menus[Level1Selected].SubMenu[0].SubMenu[Level3Selected]);
                                UpdateVASelection(Menus[Level1Selected].SubMenu[Level2Selected]);
                            }
                            else
                            {
                                UpdateVASelection(tbn);
                            }
                            // With an ETDRS chart active and a click at level 1 or 2, the level-3
                            // buttons are reloaded from the chosen level-2 entry of Menus[0] and
                            // that entry is marked selected.
                            if (VATool.ETDRSMode && (clickedLevel < 3))
                            {
                                RemoveBottomButtons(3);
                                Level3Selected = LoadButtons(Menus[0].SubMenu[Level2Selected].SubMenu, ref tsBottom, true, true, false);
                                UpdateVASelection(Menus[0].SubMenu[Level2Selected]);
                            }
                        }
                        else
                        {
                            UpdateButtonSelChecked();
                        }
                        // Contrast tests also set the checked state of their option buttons, even
                        // though ContrastMode was cleared above unless a VAContrast action set it
                        // again.
                        if (tbn.Description == "Contrast Sensitivity Test")
                        {
                            UpdateContrastSelection(tbn);
                        }
                        // The VA chart is redrawn once, after every action and selection update,
                        // so that it shows the final settings.
                        if (VAMode)
                        {
                            VATool.RedrawVA();
                        }
                        ButtonClickedRunning = false;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the bottom strip. The loaded flags are cleared first, so that slide and
        /// navigation buttons count as absent afterwards. An exception from Clear is swallowed, and
        /// the flags stay false even if some items remain.
        /// </summary>
        private void ClearBottomToolbar()
        {
            SlideButtonsLoaded = false;
            NavigationButtonsLoaded = false;
            Thread.Sleep(10);
            try
            {
                tsBottom.Items.Clear();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills two name lists from the clicked option and then applies them to tsBottom by exact
        /// button Text. Each option unchecks the other names in its group: optotype (Wide, Narrow,
        /// E's, Rings, Pictures, Symbols, Numbers, Glyph) or layout (Full, Single, Column, Row).
        /// The clicked button is checked through Invoke, which runs the setter on the form's UI
        /// thread and waits for it. A name not in the switch leaves both lists empty, so no check
        /// state changes.
        /// </summary>
        private void UpdateContrastSelection(GlobalCollection.TestButton tbn)
        {
            Uncheckbuttons.Clear();
            ForceCheckbuttons.Clear();
            switch (tbn.Name)
            {
                // "Test" unchecks nothing. It force-checks the buttons whose text matches the
                // current optotype button name and DisplayMode.
                case "Test":
                    ForceCheckbuttons.Add(VATool.OptoTypeButtonName);
                    ForceCheckbuttons.Add(VATool.DisplayMode);
                    break;

                case "Wide":
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Uncheckbuttons.Add("Glyph");

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Narrow":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Uncheckbuttons.Add("Glyph");

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "E's":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Rings":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Uncheckbuttons.Add("Glyph");

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Pictures":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    Uncheckbuttons.Add("Glyph");
                    // The picture, symbol, number and glyph options reset VATool without a full
                    // reset before the chart is rebuilt.
                    VATool.Reset(false);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Symbols":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Numbers");
                    Uncheckbuttons.Add("Glyph");
                    VATool.Reset(false);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Numbers":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Glyph");
                    VATool.Reset(false);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Glyph":
                    Uncheckbuttons.Add("Wide");
                    Uncheckbuttons.Add("Narrow");
                    Uncheckbuttons.Add("E's");
                    Uncheckbuttons.Add("Rings");
                    Uncheckbuttons.Add("Pictures");
                    Uncheckbuttons.Add("Symbols");
                    Uncheckbuttons.Add("Numbers");
                    VATool.Reset(false);

                    // Glyph checks the dedicated ContrastGlyphButton instead of the clicked
                    // button.
                    Invoke(new BoolDelegate(SetContrastGlyphButtonChecked), new object[] { true });
                    break;

                case "Full":
                    Uncheckbuttons.Add("Row");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Column");
                    // Full and Row remove the navigation buttons, while Single and Column load
                    // them. For example, Row unchecks Full, Single and Column, removes the
                    // navigation buttons and checks Row.
                    RemoveNavigationButtons(tsBottom);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Single":
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Column");
                    Uncheckbuttons.Add("Row");
                    LoadNavigationButtons(ref tsBottom);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Column":
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Row");
                    LoadNavigationButtons(ref tsBottom);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;

                case "Row":
                    Uncheckbuttons.Add("Full");
                    Uncheckbuttons.Add("Single");
                    Uncheckbuttons.Add("Column");
                    RemoveNavigationButtons(tsBottom);

                    Invoke(new BoolDelegate(tbn.SetTestButtonChecked), new object[] { true });
                    break;
            }
            // The uncheck pass runs first, so a name in both lists would end up checked. An
            // exception stops the rest of that pass without being reported.
            try
            {
                foreach (ToolStripItem item in tsBottom.Items)
                {
                    if (item is ToolStripButton)
                    {
                        if (Uncheckbuttons.Contains(item.Text))
                        {
                            Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), new object[] { (ToolStripButton)item, false });
                        }
                    }
                }
            }
            catch
            {
            }
            try
            {
                foreach (ToolStripItem item in tsBottom.Items)
                {
                    if (item is ToolStripButton)
                    {
                        if (ForceCheckbuttons.Contains(item.Text))
                        {
                            Invoke(new ToolStripButtonCheckDelegate(SetToolStripItemCheckInvoked), new object[] { (ToolStripButton)item, true });
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Target of the BoolDelegate that the Glyph case passes to Invoke, so the check is set on
        /// the UI thread.
        /// </summary>
        private void SetContrastGlyphButtonChecked(bool Value)
        {
            ContrastGlyphButton.Checked = Value;
        }
    }
}
