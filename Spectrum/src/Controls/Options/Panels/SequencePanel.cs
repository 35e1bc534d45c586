/*
 * Lets the user build, reorder, edit, save and delete named test sequences for the current user.
 * Sequences are read from the Sequence table into Sequences and listed by name, with a trailing
 * "New Sequence" row; the picked one becomes CurrentSequence, whose items fill the second list.
 * Four cascading combo boxes walk GlobalCollection.Menus: each selection fills and selects the
 * next level, and the deepest visible level names the test that Add appends or UpdateItem writes
 * over the selected row. Selecting a row runs SelPath to drive the combos back to that test, with
 * noUpdate held so the cascade does not rewrite the row.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Libraries;
using Sequence = Spectrum.GlobalCollection.Sequence;
using SequenceItem = Spectrum.GlobalCollection.SequenceItem;
using TestButton = Spectrum.GlobalCollection.TestButton;
using VANotation = Spectrum.GlobalCollection.VANotation;

namespace Spectrum.Controls.Options.Panels
{
    public partial class SequencePanel
    {
        /// <summary>
        /// Control whether or not the cmbBox selection event
        /// should call the UpdateItem method.
        /// </summary>
        private bool noUpdate = false;

        /// <summary>
        /// Sequence objects read by LoadSequences, in the same order as the named rows of
        /// lstSequences; rebuilt from the database on every load.
        /// </summary>
        private ArrayList Sequences = new ArrayList();
        /// <summary>
        /// The sequence being edited, either taken from Sequences by name or made fresh for the
        /// "New Sequence" row. Add, Remove, reorder, renaming and UpdateItem change it in memory
        /// only; nothing reaches the database until Save or SaveChanges.
        /// </summary>
        private Sequence CurrentSequence;
        
        /// <summary>
        /// True while the top-level combo shows "VA"; it changes how items are named and stored and
        /// makes the lower combos read from fixed positions under the first menu.
        /// </summary>
        private bool VAMode = false;
        // The Menus index of each top-level combo entry, as only menus with submenus are listed.
        private List<int> TopMenus = new List<int>();

        public SequencePanel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after a drag has reordered the rows: the item list is rebuilt from each row's Tag,
        /// top to bottom, then reloaded to renumber. Example: dragging row 3 to the top gives items
        /// 3, 1, 2, shown again as numbers 1, 2, 3.
        /// </summary>
        private void lstSequenceItems_DragDropDone()
        {
            CurrentSequence.SequenceItems.Clear();

            for (int i = 0; i < lstSequenceItems.Items.Count; i++)
            {
                CurrentSequence.SequenceItems.Add(
                    (SequenceItem)this.lstSequenceItems.Items[i].Tag);
            }
            this.LoadSequenceItems(CurrentSequence);
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            this.Changed = true;

            SequenceItem CurItem = new SequenceItem();

            // In VA mode the name is "VA: " plus the second, third and fourth level names joined
            // by '|', the ID is the second-level VA test, the table is "SecondLevel" and
            // ExtraOption holds the smallest-line position as text. Apostrophes are stripped from
            // the third-level name; SelPath turns "Es" back into "E's".
            if (VAMode)
            {
                CurItem.TestName = "VA: " + this.cmbSecondLevel.SelectedItem + "|" + this.cmbThirdLevel.SelectedItem.ToString().Replace("'", "") + "|" + this.cmbFourthLevel.SelectedItem;
                CurItem.TestID = VATestID;
                CurItem.TestTable = "SecondLevel";
                CurItem.ExtraOption = "" + this.cmbVASmallest.SelectedIndex;
            }
            else
            {
                // Otherwise CurSel and TestTable pick the test from the deepest visible combo, and
                // ExtraOption records the stretch choice as "Stretch" or "none".
                CurItem.TestName = this.TestDesc;
                CurItem.TestID = this.TestID;
                CurItem.TestTable = this.TestTable;
                CurItem.ExtraOption = chkStretch.Checked ? "Stretch" : "none";
            }

            // A duration of -1 means the test stays up until a right-click; LoadSequenceItems
            // shows it as "Wait For Click".
            if (this.chkShowUntilClick.Checked)
                CurItem.ShowTestDuration = -1;
            else
                CurItem.ShowTestDuration = (int)this.numTestDuration.Value;

            CurrentSequence.SequenceItems.Add(CurItem);

            LoadSequenceItems(CurrentSequence);
        }

        private void ClearSequenceItems()
        {
        }

        /// <summary>
        /// Rebuilds the rows from CurrentSequence (the seq argument is not read), numbering items
        /// from 1 in list order and tagging each row with its item for DragDropDone and the
        /// selection handler. Example: three items get Number 1, 2, 3; one with duration 15 shows
        /// "15".
        /// </summary>
        private void LoadSequenceItems(Sequence seq)
        {
            this.lstSequenceItems.Items.Clear();
            for (int i = 0; i < CurrentSequence.SequenceItems.Count; i++)
            {
                SequenceItem item = (SequenceItem)CurrentSequence.SequenceItems[i];
                item.Number = i + 1;
                ListViewItem li = new ListViewItem(new string[] {item.Number.ToString(), item.TestName, 
                    item.ShowTestDuration == -1 ? "Wait For Click" : item.ShowTestDuration.ToString()
                    });
                li.Tag = item;
                lstSequenceItems.Items.Add(li);

                // Writes the numbered item back at index i, so the stored list carries the Number
                // that btnRemove matches against.
                CurrentSequence.SequenceItems[i] = item;
            }
        }

        private void chkShowUntilClick_CheckedChanged(object sender, EventArgs e)
        {
            // The seconds box matters only when the test is not held until a click.
            this.numTestDuration.Enabled = !this.chkShowUntilClick.Checked;
        }

        private void SequencePanel_Load(object sender, System.EventArgs e)
        {
            // Only menus that have submenus are offered at the top level; TopMenus keeps the Menus
            // index for each combo position.
            this.cmbTopLevel.Items.Clear();
            TopMenus.Clear();
            foreach (TestButton tb in GlobalCollection.Menus)
            {
                if (tb.SubMenu.Length > 0)
                {
                    cmbTopLevel.Items.Add(tb.Name);
                    // Example: if only menus with Index 1 and 3 have submenus, TopMenus becomes
                    // [1, 3], so combo position 1 later reads Menus[3].
                    TopMenus.Add(tb.Index);
                }
            }

            this.cmbSecondLevel.Visible = true;
            this.pbSecondLevel.Visible = true;

            this.cmbThirdLevel.Visible = false;
            this.pbThirdLevel.Visible = false;

            this.cmbFourthLevel.Visible = false;
            this.pbFourthLevel.Visible = false;

            // Fires cmbTopLevel_SelectedIndexChanged, which cascades down and fills every lower
            // combo; this needs at least one menu to have been listed.
            this.cmbTopLevel.SelectedIndex = 0;
            
            this.LoadSequences();

        }

        /// <summary>
        /// Replaces Sequences and the list rows with this user's sequences; if the query fails,
        /// only the "New Sequence" row is shown.
        /// </summary>
        private void LoadSequences()
        {
            Sequences.Clear();
            lstSequences.Items.Clear();
            DataSet ds = new DataSet();
            if (DatabaseObject.GetTable(
                ref ds, "Sequence", "*", "UserID = " + GlobalCollection.UserID))
            {
                foreach (DataRow dr in ds.Tables["Sequence"].Rows)
                {
                    // Each row yields a Sequence from its number, name and stored order text, plus
                    // a list row showing the name, by which the selection handler finds it again.
                    Sequences.Add(new Sequence(
                        (int)dr["SeqNum"], 
                        dr["SeqName"].ToString(), 
                        dr["SeqOrder"].ToString()
                        )
                    );
                    ListViewItem li = new ListViewItem(dr["SeqName"].ToString());
                    lstSequences.Items.Add(li);
                }
            }

            // Always the last row; picking it starts an unsaved, empty sequence.
            lstSequences.Items.Add(new ListViewItem("New Sequence"));
        }

        private string TestName { get { return CurSel.Name; } }
        private string TestDesc { get { return CurSel.Description; } }
        private int TestID { get { return CurSel.TestID; } }
        /// <summary>
        /// Reads the second-level entry under Menus[0] at the selected second-level position
        /// directly, not through TopMenus.
        /// </summary>
        private int VATestID
        {
            get
            {
                return GlobalCollection.Menus[0].SubMenu[this.cmbSecondLevel.SelectedIndex].TestID;
            }
        }

        /// <summary>
        /// Checked from the fourth level upward. The second-level combo is made visible on load and
        /// on every top-level change, so "TopLevelMenu" is returned only if it has been hidden.
        /// </summary>
        private string TestTable
        {
            get
            {
                if (cmbFourthLevel.Visible)
                    return "FourthLevel";
                else if (cmbThirdLevel.Visible)
                    return "ThirdLevel";
                else if (cmbSecondLevel.Visible)
                    return "SecondLevel";
                else
                    return "TopLevelMenu";
            }
        }

        /// <summary>
        /// Walks Menus down to the deepest visible level, mapping the top combo position through
        /// TopMenus and using the other positions directly. Example: top position 1 with TopMenus
        /// [1, 3], second position 2 and third hidden gives Menus[3].SubMenu[2].
        /// </summary>
        private TestButton CurSel
        {
            get
            {
                if (this.cmbFourthLevel.Visible)
                    return GlobalCollection.Menus[
                        TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[this.cmbSecondLevel.SelectedIndex].SubMenu[
                        this.cmbThirdLevel.SelectedIndex].SubMenu[
                        this.cmbFourthLevel.SelectedIndex];
                else if (this.cmbThirdLevel.Visible)
                    return GlobalCollection.Menus[
                        TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[this.cmbSecondLevel.SelectedIndex].SubMenu[
                        this.cmbThirdLevel.SelectedIndex];
                else if (this.cmbSecondLevel.Visible)
                    return GlobalCollection.Menus[
                        TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[this.cmbSecondLevel.SelectedIndex];
                else
                    return GlobalCollection.Menus[
                        TopMenus[this.cmbTopLevel.SelectedIndex]];

            }
        }

        /// <summary>
        /// Shows the menu's picture, refills the second level from its submenus and hides the lower
        /// levels before the cascade continues.
        /// </summary>
        private void cmbTopLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.pbTopLevel.Image = GlobalCollection.Menus[
                    TopMenus[this.cmbTopLevel.SelectedIndex]].imgButtonPic;

            this.cmbSecondLevel.Items.Clear();
            foreach (TestButton tb in GlobalCollection.Menus[
                TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu)
            {
                this.cmbSecondLevel.Items.Add(tb.Name);
            }

            this.cmbSecondLevel.Visible = true;
            this.pbSecondLevel.Visible = true;

            this.cmbThirdLevel.Visible = false;
            this.pbThirdLevel.Visible = false;

            this.cmbFourthLevel.Visible = false;
            this.pbFourthLevel.Visible = false;

            // VA mode is chosen by the display text of the top-level entry.
            if (cmbTopLevel.SelectedItem.ToString() == "VA")
                this.VAMode = true;
            else
                this.VAMode = false;

            if (VAMode)
            {
                cmbVASmallest.Visible = true;
                lblVASmallest.Visible = true;
                chkStretch.Visible = false;
            }
            else
            {
                cmbVASmallest.Visible = false;
                lblVASmallest.Visible = false;
                // Outside VA mode the stretch option is offered only for "Images" or a menu whose
                // trimmed name is "Info".
                if (GlobalCollection.Menus[
                TopMenus[this.cmbTopLevel.SelectedIndex]].Name == "Images"
                || GlobalCollection.Menus[
                TopMenus[this.cmbTopLevel.SelectedIndex]].Name.Trim() == "Info")
                    chkStretch.Visible = true;
                else
                    chkStretch.Visible = false;

            }

            // Must come last: it fires cmbSecondLevel_SelectedIndexChanged, which relies on VAMode
            // and the lists set above.
            this.cmbSecondLevel.SelectedIndex = 0;

        }

        private void cmbSecondLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.pbSecondLevel.Image = GlobalCollection.Menus[
                TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                this.cmbSecondLevel.SelectedIndex].imgButtonPic;

            cmbVASmallest.Items.Clear();

            if (!VAMode)
            {
                this.cmbThirdLevel.Items.Clear();
                foreach (TestButton tb in GlobalCollection.Menus[
                    TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                    this.cmbSecondLevel.SelectedIndex].SubMenu)
                {
                    this.cmbThirdLevel.Items.Add(tb.Name);
                }

                // The third level is shown only when the chosen entry has submenus; with none, no
                // further selection event fires, so UpdateItem is called here to apply the choice
                // to the selected row.
                this.cmbThirdLevel.Visible = this.cmbThirdLevel.Items.Count > 0;
                this.pbThirdLevel.Visible = this.cmbThirdLevel.Items.Count > 0;

                this.cmbFourthLevel.Visible = false;
                this.pbFourthLevel.Visible = false;

                if (this.cmbThirdLevel.Items.Count > 0)
                    this.cmbThirdLevel.SelectedIndex = 0;
                else
                    UpdateItem();
            }
            else
            {
                // In VA mode the third level always lists the submenus of the first VA test,
                // whatever second-level entry is chosen, and both lower levels are shown.
                this.cmbThirdLevel.Items.Clear();
                foreach (TestButton tb in GlobalCollection.Menus[
                    0].SubMenu[0].SubMenu)
                {
                    this.cmbThirdLevel.Items.Add(tb.Name);
                }

                this.cmbThirdLevel.Visible = true;
                this.pbThirdLevel.Visible = true;

                cmbFourthLevel.Visible = true;
                this.pbFourthLevel.Visible = true;
                cmbThirdLevel.SelectedIndex = 0;

                // Smallest-line choices come from the first notation list of the VA entry at the
                // second-level position, and the user's saved SmallestLinePos is preselected.
                foreach(VANotation vn in (ArrayList)GlobalCollection.VAList[this.cmbSecondLevel.SelectedIndex].Notations[0])
                {
                    cmbVASmallest.Items.Add(vn.Notation);
                }
                cmbVASmallest.SelectedIndex = GlobalCollection.CurUserVASettings.SmallestLinePos;

            }


        }

        private void cmbThirdLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.cmbFourthLevel.Items.Clear();
            if (VAMode)
            {
                this.pbThirdLevel.Image = GlobalCollection.Menus[
                    0].SubMenu[0].SubMenu[
                    this.cmbThirdLevel.SelectedIndex].imgButtonPic;
                // In VA mode the fourth level always lists the submenus of the first entry under
                // the first VA test.
                foreach (TestButton tb in GlobalCollection.Menus[
                    0].SubMenu[0].SubMenu[0].SubMenu)
                {
                    this.cmbFourthLevel.Items.Add(tb.Name);
                }
                this.cmbFourthLevel.SelectedIndex = 0;
            }
            else
            {
                this.pbThirdLevel.Image = GlobalCollection.Menus[
                    TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                    this.cmbSecondLevel.SelectedIndex].SubMenu[
                    this.cmbThirdLevel.SelectedIndex].imgButtonPic;
                // A null SubMenu marks a leaf; a non-null but empty one hides the fourth level
                // without touching the stretch box.
                if (GlobalCollection.Menus[
                    TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                    this.cmbSecondLevel.SelectedIndex].SubMenu[
                    this.cmbThirdLevel.SelectedIndex].SubMenu != null)
                {
                    if (GlobalCollection.Menus[
                        TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                        this.cmbSecondLevel.SelectedIndex].SubMenu[
                        this.cmbThirdLevel.SelectedIndex].SubMenu.Length > 0)
                    {
                        foreach (TestButton tb in GlobalCollection.Menus[
                            TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                            this.cmbSecondLevel.SelectedIndex].SubMenu[
                            this.cmbThirdLevel.SelectedIndex].SubMenu)
                        {
                            this.cmbFourthLevel.Items.Add(tb.Name);
                        }
                        this.cmbFourthLevel.Visible = true;
                        this.pbFourthLevel.Visible = true;
                        // Fires cmbFourthLevel_SelectedIndexChanged, which calls UpdateItem before
                        // the call at the end of this method.
                        this.cmbFourthLevel.SelectedIndex = 0;
                    }
                    else
                    {
                        this.cmbFourthLevel.Visible = false;
                        this.pbFourthLevel.Visible = false;
                    }
                }
                else
                {
                    this.cmbFourthLevel.Visible = false;
                    this.pbFourthLevel.Visible = false;

                    // Set only when the first image overlay asks for stretching; in every other
                    // leaf case the box finally follows whether ExtraAction contains "Stretch",
                    // overriding the assignments above. Each change of Checked fires
                    // chkStretch_CheckedChanged and so UpdateItem, unless noUpdate is set.
                    bool tttmpbool = false;
                    if (this.CurSel.ImagesLoaded)
                    {
                        if (this.CurSel.ImageOverlays.Count > 0)
                        {
                            if (this.CurSel.ImageOverlays[0].ToString().IndexOf("Stretch") == -1)
                            {
                                this.chkStretch.Checked = false;
                            }
                            else
                            {
                                this.chkStretch.Checked = true;
                                tttmpbool = true;
                            }
                        }
                        else
                            this.chkStretch.Checked = true;
                    }
                    else
                        this.chkStretch.Checked = true;

                    if(!tttmpbool)
                        this.chkStretch.Checked = CurSel.ExtraAction.IndexOf("Stretch") == -1 ? false : true;
                }
            }

            UpdateItem();
        }

        private void cmbFourthLevel_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (VAMode)
            {
                this.pbFourthLevel.Image = GlobalCollection.Menus[
                    0].SubMenu[0].SubMenu[0].SubMenu[
                    this.cmbFourthLevel.SelectedIndex].imgButtonPic;
            }
            else
            {
                this.pbFourthLevel.Image = GlobalCollection.Menus[
                    TopMenus[this.cmbTopLevel.SelectedIndex]].SubMenu[
                    this.cmbSecondLevel.SelectedIndex].SubMenu[
                    this.cmbThirdLevel.SelectedIndex].SubMenu[
                    this.cmbFourthLevel.SelectedIndex].imgButtonPic;
            }

            UpdateItem();
        }

        private void lstSequences_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.lstSequences.SelectedIndices.Count > 0)
            {
                if (this.lstSequences.SelectedItems[0].Text == "New Sequence")
                {
                    // A new object is made each time this row is picked, so picking it again
                    // starts empty.
                    CurrentSequence = new Sequence();
                    CurrentSequence.SequenceName = "New Sequence";
                    CurrentSequence.isNewSequence = true;
                    CurrentSequence.SequenceItems = new ArrayList();
                    btnDelete.Enabled = false;
                }
                else
                {
                    // Matches by name, so the first sequence with that name wins; if none matches,
                    // CurrentSequence keeps its previous value.
                    foreach (Sequence s in Sequences)
                    {
                        if (s.SequenceName ==
                            this.lstSequences.Items[this.lstSequences.SelectedIndices[0]].SubItems[0].Text)
                        {
                            CurrentSequence = s;
                            break;
                        }
                    }
                    btnDelete.Enabled = true;
                }
                this.txtSequenceName.Enabled = true;
                // Fires txtSequenceName_TextChanged, which writes the text back to
                // CurrentSequence.
                this.txtSequenceName.Text = this.CurrentSequence.SequenceName;

                LoadSequenceItems(CurrentSequence);
                this.btnAdd.Enabled = true;
                this.btnSave.Enabled = true;

                // Fires lstSequenceItems_SelectedIndexChanged, which moves the combos to that
                // item's test.
                if (lstSequenceItems.Items.Count > 0)
                    lstSequenceItems.Items[0].Selected = true;
            }
            else
            {
                ClearSequenceItems();
                this.btnAdd.Enabled = false;
                this.lstSequenceItems.Items.Clear();
                this.txtSequenceName.Text = "";
                this.btnRemove.Enabled = false;
                this.btnSave.Enabled = false;
                this.btnDelete.Enabled = false;
                this.txtSequenceName.Enabled = false;
            }
        }

        /// <summary>
        /// Removes the item whose Number equals the first column of the selected row, then
        /// renumbers; needs a selected row, which is when btnRemove is enabled.
        /// </summary>
        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            foreach (SequenceItem si in CurrentSequence.SequenceItems)
            {
                if (si.Number == Int32.Parse(lstSequenceItems.Items[
                    this.lstSequenceItems.SelectedIndices[0]].SubItems[0].Text))
                {
                    CurrentSequence.SequenceItems.Remove(si);
                    LoadSequenceItems(CurrentSequence);
                    this.btnRemove.Enabled = false;
                    // Returning straight after Remove keeps the foreach from advancing over the
                    // changed ArrayList, whose enumerator would throw.
                    return;
                }
            }
        }

        /// <summary>
        /// noUpdate is held true throughout so the combo and checkbox events fired while moving the
        /// combos do not call UpdateItem and overwrite the item being shown.
        /// </summary>
        private void lstSequenceItems_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            this.noUpdate = true;
            if (lstSequenceItems.SelectedIndices.Count > 0)
            {
                this.btnRemove.Enabled = true;

                // The Tag's text is split on commas; field 1 is read as the test ID, field 2 as
                // the name, field 3 as the table and field 5 as the extra option.
                string[] parms = lstSequenceItems.SelectedItems[0].Tag.ToString().Split(',');
                // GetTest finds the test by table and ID, and CalPath gives its menu index per
                // level for SelPath.
                this.SelPath(parms, GlobalCollection.GetTest(parms[3],int.Parse(parms[1])).CalPath(), parms[3]);

                // VAMode already reflects the selected item here, since SelPath changed the
                // top-level combo.
                if (VAMode)
                {
                    try
                    {
                        // A field 5 that does not parse or is out of range is ignored and the
                        // current choice stays.
                        cmbVASmallest.SelectedIndex = int.Parse(parms[5]);
                    }
                    catch { }
                }

                if (parms[5] == "Stretch")
                    this.chkStretch.Checked = true;
                else
                    this.chkStretch.Checked = false;
            }
            else
            {
                this.btnRemove.Enabled = false;
            }
            this.noUpdate = false;
        }

        /// <summary>
        /// Sets the combos top level first: each assignment fires that level's handler, which
        /// refills the levels below, so a lower index is valid only once its parent is set. Path[0]
        /// is a Menus index, turned back into a combo position through TopMenus.
        /// </summary>
        private void SelPath(string[] Params, int[] Path, string Level)
        {
            if (Params[2].IndexOf("VA:") == -1)
            {
                switch (Level)
                {
                    case "TopLevelMenu":
                        this.cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
                        break;
                    case "SecondLevel":
                        this.cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
                        this.cmbSecondLevel.SelectedIndex = Path[1];
                        break;
                    case "ThirdLevel":
                        this.cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
                        this.cmbSecondLevel.SelectedIndex = Path[1];
                        this.cmbThirdLevel.SelectedIndex = Path[2];
                        break;
                    case "FourthLevel":
                        this.cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
                        this.cmbSecondLevel.SelectedIndex = Path[1];
                        this.cmbThirdLevel.SelectedIndex = Path[2];
                        this.cmbFourthLevel.SelectedIndex = Path[3];
                        break;
                }
                if (Params[5] == "Stretch")
                    this.chkStretch.Checked = true;
                else
                    this.chkStretch.Checked = false;
            }
            else // VA mode
            {
                // VA items are found by their stored name. Example: "VA: A|Es|B" splits into "VA:
                // A", "Es" and "B", and "Es" becomes "E's" to match the third-level entry.
                string[] parts = Params[2].Split('|');
                if (parts[1] == "Es")
                {
                    parts[1] = "E's";
                }
                this.cmbTopLevel.SelectedIndex = TopMenus.IndexOf(Path[0]);
                this.cmbSecondLevel.SelectedIndex = Path[1];
                this.cmbThirdLevel.SelectedItem = parts[1];
                this.cmbFourthLevel.SelectedItem = parts[2];
                int j = 0;
                // TryParse leaves j at 0 when field 5 is not a number.
                int.TryParse(Params[5], out j);
                this.cmbVASmallest.SelectedItem = j;
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            // The list row is dropped only when the delete by SeqNum reports "Done".
            if (DatabaseObject.DoNonQuery("DELETE FROM Sequence Where SeqNum = " + CurrentSequence.SequenceID) == "Done")
            {
                this.lstSequences.Items.Remove(lstSequences.SelectedItems[0]);
            }
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Each refusal shows its reason in lblError and leaves the sequence unsaved.
            if (CurrentSequence.SequenceItems.Count < 1)
            {
                this.lblError.Text = "Cannot Save Empty Sequence";
                return;
            }

            if (this.txtSequenceName.Text == "New Sequence")
            {
                this.lblError.Text = "Please Rename the Sequence before saving.";
                return;
            }
            else
                this.lblError.Text = "";
            
            CurrentSequence.Save();
            
            if (CurrentSequence.isNewSequence)
                CurrentSequence.isNewSequence = false;

            // LoadSequences builds fresh Sequence objects, so CurrentSequence is no longer one of
            // the entries in Sequences.
            LoadSequences();
        }

        private void txtSequenceName_TextChanged(object sender, EventArgs e)
        {
            // Renames CurrentSequence in memory as the user types.
            CurrentSequence.SequenceName = txtSequenceName.Text;
        }

        /// <summary>
        /// Saves every loaded sequence, then the current one if it is not among them, stamping the
        /// date and time onto a default name. The owner of the parent form, if a frmSpectrum, then
        /// reloads its sequences.
        /// </summary>
        public override void SaveChanges()
        {
            foreach (Sequence seq in Sequences)
            {
                seq.Save();
            }

            if (Sequences.IndexOf(CurrentSequence) == -1)
            {
                if (CurrentSequence.SequenceName == "New Sequence")
                {
                    CurrentSequence.SequenceName = "New Sequence " + DateTime.Now.ToString("dd MMMMMMM yyyy HH:mm");
                }
                CurrentSequence.Save();
            }

            if (this.ParentForm != null)
                if (this.ParentForm.Owner is frmSpectrum)
                    ((frmSpectrum)this.ParentForm.Owner).ReloadSequences();
        }

        private void lstSequenceItems_DragDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Replaces the selected item with one built from the current controls, as btnAdd builds a
        /// new one, and keeps the row selected.
        /// </summary>
        private void UpdateItem()
        {
            if (this.lstSequenceItems.SelectedIndices.Count < 1)
                return;

            // Read before reloading, because LoadSequenceItems clears the rows and their
            // selection.
            int tmpIndex = this.lstSequenceItems.SelectedIndices[0];

            if (noUpdate)
                return;

            SequenceItem CurItem = new SequenceItem();

            if (VAMode)
            {
                CurItem.TestName = "VA: " + this.cmbSecondLevel.SelectedItem + "|" + this.cmbThirdLevel.SelectedItem.ToString().Replace("'", "") + "|" + this.cmbFourthLevel.SelectedItem;
                CurItem.TestID = VATestID;
                CurItem.TestTable = "SecondLevel";
                CurItem.ExtraOption = "" + this.cmbVASmallest.SelectedIndex;
            }
            else
            {
                CurItem.TestName = this.TestDesc;
                CurItem.TestID = this.TestID;
                CurItem.TestTable = this.TestTable;
                CurItem.ExtraOption = chkStretch.Checked ? "Stretch" : "none";
            }

            if (this.chkShowUntilClick.Checked)
                CurItem.ShowTestDuration = -1;
            else
                CurItem.ShowTestDuration = (int)this.numTestDuration.Value;

            CurrentSequence.SequenceItems[this.lstSequenceItems.SelectedIndices[0]] = CurItem;
            LoadSequenceItems(CurrentSequence);

            this.noUpdate = true;

            // Re-selecting the row fires the selection handler, which moves the combos back to the
            // rebuilt item.
            this.lstSequenceItems.Items[tmpIndex].Selected = true;

            this.noUpdate = false;
            
        }

        private void cmbVASmallest_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Applies a new smallest-line choice to the selected item; ignored while noUpdate is
            // set.
            UpdateItem();
        }

        private void chkStretch_CheckedChanged(object sender, EventArgs e)
        {
            // Applies the stretch choice to the selected item; ignored while noUpdate is set.
            UpdateItem();
        }
    }
}
