/*
 * Edits the text-formatting settings held by TextFormatSettings.Settings(). The constructor builds
 * the controls, then LoadValues copies the stored values into check boxes, radio buttons, the
 * shortcut link and a keyword grid. LoadData merges the active and inactive keyword lists into one
 * sorted list and fills the grid from it. ApplySettings writes everything back, rebuilding both
 * keyword lists from the grid rows not marked dark red, reloading the grid, and calling the done
 * callback only when keyword formatting is on. The grid edit handlers mark empty keyword cells, or
 * keywords containing "<", dark red, and clear that mark when the cell is edited again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;

namespace SSMSToolsPackFeatures.TextFormat
{
    /// <summary>
    /// Overrides ApplySettings and Dispose from BaseOptionsDlg, and assigns its LocalSettings while
    /// loading.
    /// </summary>
    public class FormatOptionsDialog : BaseOptionsDlg
    {
        #region Private Variables
        /// <summary>
        /// Maps each keyword to its active flag, sorted by the default string comparer.
        /// SortedList.Add throws on an existing key, so ActiveKeyWords must not contain repeats.
        /// </summary>
        SortedList<string, bool> mKeyWordsList;
        /// <summary>
        /// Holds the chosen shortcut until ApplySettings stores it; only the shortcut dialog
        /// changes it.
        /// </summary>
        string mTextFormatShortCut = "";

        /// <summary>
        /// Called from ApplySettings, and only while FormatKeywords is true.
        /// </summary>
        Action m_doneCallback;
        #endregion



        #region Constructors & Load
        [Log]
        public FormatOptionsDialog(Action doneCallback)
        {
            m_doneCallback = doneCallback;

            InitializeComponent();

            // Runs after InitializeComponent because it writes to the controls that call creates.
            LoadValues();
        }

        [Log]
        private void LoadValues()
        {
            // Gives the base dialog the same settings object that the rest of this class reads and
            // writes.
            LocalSettings = TextFormatSettings.Settings();

            mKeyWordsList = new SortedList<string, bool>();
            LoadData();

            chk_Enable.Checked = TextFormatSettings.Settings().Enabled;

            // With a blank stored shortcut the link keeps its designer text "None", but
            // mTextFormatShortCut still takes the blank value.
            if (TextFormatSettings.Settings().FormatKeywordsShortCut.Trim() != "")
            {
                lnk_FormatKeywordsShortCut.Text = TextFormatSettings.Settings().FormatKeywordsShortCut;
            }

            mTextFormatShortCut = TextFormatSettings.Settings().FormatKeywordsShortCut;

            chk_FormatDbObjects.Checked = TextFormatSettings.Settings().FormatDatabaseObjects;
            chk_FormatKeyWords.Checked = TextFormatSettings.Settings().FormatKeywords;
            // Called explicitly because CheckedChanged fires only on a change, so an unchecked box
            // would never disable the keyword controls.
            EnableReplaceKeywords(chk_FormatKeyWords.Checked);

            rbtn_SetKeyWordsUpper.Checked = TextFormatSettings.Settings().SetToUpper;
            rbtn_SetKeyWordsLower.Checked = !rbtn_SetKeyWordsUpper.Checked;
            chk_FullyQualifyKeywords.Checked = TextFormatSettings.Settings().FullyQualifyKeywords;

            // Set directly for the same reason: the CheckedChanged handler does not run if the
            // value is unchanged.
            chk_QuoteDbObjects.Enabled = chk_FormatDbObjects.Checked;
            chk_QuoteDbObjects.Checked = TextFormatSettings.Settings().QuoteDbObjects;


            chk_ShowLongDurationWarning.Checked = TextFormatSettings.Settings().ShowLongDurationWarning;
            chk_AddSemiColons.Checked = TextFormatSettings.Settings().AddSemicolonsToStatements;
        }

        [Log]
        private void LoadData()
        {
            // Clearing both makes the method safe to call again from ApplySettings without
            // duplicating rows.
            mKeyWordsList.Clear();
            dgd_Variables.Rows.Clear();

            // Load the Active keywords
            foreach (string keyword in TextFormatSettings.Settings().ActiveKeyWords)
            {
                mKeyWordsList.Add(keyword, true);
            }

            // Load the Inactive keywords
            foreach (string keyword in TextFormatSettings.Settings().InactiveKeyWords)
            {
                // Active wins over inactive: a keyword such as "SELECT" found in both lists shows
                // once, checked.
                if (mKeyWordsList.ContainsKey(keyword) == false)
                {
                    mKeyWordsList.Add(keyword, false);
                }
            }

            // Put all of the lists into the data grid
            foreach (KeyValuePair<string, bool> kvp in mKeyWordsList)
            {
                // The third cell gets the marker string that ApplySettings requires before it
                // saves a row.
                dgd_Variables.Rows.Add(kvp.Key, kvp.Value, "special //");
            }
        }

        #endregion



        #region Data Storage & Retrieval

        // This method does:
        // 1.  populates the master keyword list data structure
        // 2.  stores the option values
        [Log]
        protected override bool ApplySettings()
        {
            bool response = false;

            // Setup the KeyWords List into seperate sets of Active & Inactive Lists
            TextFormatSettings.Settings().ActiveKeyWords.Clear();
            TextFormatSettings.Settings().InactiveKeyWords.Clear();

            // check for text within each row that does NOT have a red zone
            foreach (DataGridViewRow Row in dgd_Variables.Rows)
            {
                // Skips rows marked dark red by CellEndEdit, rows with no keyword value and rows
                // whose third cell lacks the marker.
                if (Row.Cells[0].Style.BackColor != Color.DarkRed &&
                    Row.Cells[0].Value != null &&
                    Row.Cells[2].Value?.ToString() == "special //")
                {
                    // GetEditedFormattedValue reads what the editor currently shows, so a cell
                    // still being edited is saved too.
                    bool chkState = Convert.ToBoolean(Row.Cells[1].GetEditedFormattedValue(Row.Index, DataGridViewDataErrorContexts.Display));
                    // Upper-casing merges "select" and "select " typed in two rows only if the
                    // text is identical; "select" and "SELECT" become one entry. A keyword checked
                    // in one row and unchecked in another lands in both lists, and LoadData then
                    // shows it as active.
                    string keyword = Row.Cells[0].GetEditedFormattedValue(Row.Index, DataGridViewDataErrorContexts.Display).ToString().ToUpper();

                    if (chkState == true)
                    {
                        if (TextFormatSettings.Settings().ActiveKeyWords.Contains(keyword) == false)
                        {
                            TextFormatSettings.Settings().ActiveKeyWords.Add(keyword);
                        }
                    }
                    else
                    {
                        if (TextFormatSettings.Settings().InactiveKeyWords.Contains(keyword) == false)
                        {
                            TextFormatSettings.Settings().InactiveKeyWords.Add(keyword);
                        }
                    }
                }
            }

            TextFormatSettings.Settings().Enabled = chk_Enable.Checked;
            TextFormatSettings.Settings().FormatKeywordsShortCut = mTextFormatShortCut;
            TextFormatSettings.Settings().FormatKeywords = chk_FormatKeyWords.Checked;
            TextFormatSettings.Settings().FullyQualifyKeywords = chk_FullyQualifyKeywords.Checked;
            // Rebuilds the grid from the lists just written, so it shows the upper-cased,
            // deduplicated, sorted result.
            LoadData();

            TextFormatSettings.Settings().FormatDatabaseObjects = chk_FormatDbObjects.Checked;
            TextFormatSettings.Settings().AddSemicolonsToStatements = chk_AddSemiColons.Checked;

            TextFormatSettings.Settings().SetToUpper = rbtn_SetKeyWordsUpper.Checked;
            TextFormatSettings.Settings().ShowLongDurationWarning = chk_ShowLongDurationWarning.Checked;
            TextFormatSettings.Settings().QuoteDbObjects = chk_QuoteDbObjects.Checked;

            if (TextFormatSettings.Settings().FormatKeywords)
            {
                m_doneCallback();
            }

            // Called last, after every value is written, and its result is what this method
            // returns.
            response = base.ApplySettings();

            return response;
        }
        #endregion



        #region Various Events

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        [Log]
        private void lnk_FormatKeywordsShortCut_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // On OK both the pending shortcut and the link text change; on Cancel neither does.
            using (ConfigureKeyboardShortCut dlg = new ConfigureKeyboardShortCut(lnk_FormatKeywordsShortCut.Text, TextFormatSettings.Settings().FormatKeywordsShortCut))
            {
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    mTextFormatShortCut = dlg.ShortCut;
                    lnk_FormatKeywordsShortCut.Text = dlg.ShortCut;
                }
            }
        }

        [Log]
        private void chk_FormatKeyWords_CheckedChanged(object sender, EventArgs e)
        {
            EnableReplaceKeywords((sender as CheckBox).Checked);
        }

        [Log]
        private void EnableReplaceKeywords(bool enable)
        {
            rbtn_SetKeyWordsUpper.Enabled = enable;
            rbtn_SetKeyWordsLower.Enabled = enable;
            dgd_Variables.Enabled = enable;

            // Clearing the current cell leaves no cell selected or in edit mode in the disabled
            // grid.
            if (dgd_Variables.Enabled == false)
            {
                dgd_Variables.CurrentCell = null;
            }
        }

        [Log]
        private void rowCaptureRegularExpressionsDataGridView_CellBeginEdit(object sender,
                                                                            DataGridViewCellCancelEventArgs e)
        {
            // Only the keyword column (index 0) is handled.
            if (e.ColumnIndex > 0)
                return;

            DataGridViewCell varNameCell =
                (sender as DataGridView).Rows[e.RowIndex].Cells[0];

            // A red-marked cell is emptied and reset to normal colours so the user types a new
            // keyword instead of the marker.
            if (varNameCell.Style.BackColor == Color.DarkRed)
            {
                varNameCell.Value = "";
                varNameCell.Style.BackColor = Color.White;
                varNameCell.Style.ForeColor = Color.Black;
            }
        }

        [Log]
        private void rowCaptureRegularExpressionsDataGridView_CellEndEdit(object sender,
                                                                          DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex > 0)
                return;

            DataGridViewCell varNameCell = (sender as DataGridView).Rows[e.RowIndex].Cells[0];
            string varName = varNameCell.Value?.ToString();
            // Accepts any non-empty text without "<". For example, "GO" returns here, while "" or
            // "<x>" falls through and is marked red.
            if (string.IsNullOrEmpty(varName) == false && varName.Contains("<") == false)
                return;

            varNameCell.Value = "special //";
            varNameCell.Style.BackColor = Color.DarkRed;
            varNameCell.Style.ForeColor = Color.White;
        }

        [Log]
        private void rowCaptureRegularExpressionsDataGridView_DefaultValuesNeeded(object sender,
                                                                                  DataGridViewRowEventArgs e)
        {
            // A new row starts blank and active, with the marker in its third cell, so it is saved
            // once a valid keyword is typed.
            e.Row.Cells[0].Style.BackColor = Color.White;
            e.Row.Cells[0].Value = "";
            e.Row.Cells[1].Value = true;
            e.Row.Cells[0].Style.ForeColor = Color.Black;

            e.Row.Cells[2].Value = "special //";
        }

        [Log]
        private void chk_FormatDbObjects_CheckedChanged(object sender, EventArgs e)
        {
            chk_QuoteDbObjects.Enabled = (sender as CheckBox).Checked;
        }
        #endregion



        #region Windows Form Designer generated code

        /// <summary>
        /// Nothing assigns this in this class; Dispose checks it for null.
        /// </summary>
        IContainer components = null;
        CheckBox chk_Enable;
        CheckBox chk_FormatKeyWords;
        CheckBox chk_FormatDbObjects;
        RadioButton rbtn_SetKeyWordsUpper;
        RadioButton rbtn_SetKeyWordsLower;
        Label lbl_FormatKeywordsShortCut;
        LinkLabel lnk_FormatKeywordsShortCut;
        GroupBox grp_Options;
        /// <summary>
        /// The column order fixes the cell indexes that the handlers use: 0 is the keyword, 1 is
        /// active, 2 holds the marker.
        /// </summary>
        DataGridView dgd_Variables;
        DataGridViewTextBoxColumn col_KeyWord;
        DataGridViewCheckBoxColumn col_Active;
        DataGridViewCheckBoxColumn col_Special;
        CheckBox chk_AddSemiColons;
        CheckBox chk_ShowLongDurationWarning;
        CheckBox chk_QuoteDbObjects;
        CheckBox chk_FullyQualifyKeywords;

        /// <summary>
        /// Creates and lays out the controls and wires the CheckedChanged, LinkClicked and grid
        /// edit handlers. Because row deletion is off in the grid, a keyword can be deactivated or
        /// invalidated but not removed.
        /// </summary>
        [Log]
        private void InitializeComponent()
        {
            chk_Enable = new CheckBox();
            chk_FormatKeyWords = new CheckBox();
            chk_FormatDbObjects = new CheckBox();
            rbtn_SetKeyWordsUpper = new RadioButton();
            rbtn_SetKeyWordsLower = new RadioButton();
            lbl_FormatKeywordsShortCut = new Label();
            lnk_FormatKeywordsShortCut = new LinkLabel();
            grp_Options = new GroupBox();
            chk_FullyQualifyKeywords = new CheckBox();
            chk_QuoteDbObjects = new CheckBox();
            chk_ShowLongDurationWarning = new CheckBox();
            chk_AddSemiColons = new CheckBox();
            dgd_Variables = new DataGridView();
            col_KeyWord = new DataGridViewTextBoxColumn();
            col_Active = new DataGridViewCheckBoxColumn();
            col_Special = new DataGridViewCheckBoxColumn();
            grp_Options.SuspendLayout();
            ((ISupportInitialize)dgd_Variables).BeginInit();
            SuspendLayout();
            // 
            // chk_Enable
            // 
            chk_Enable.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            chk_Enable.AutoSize = true;
            chk_Enable.BackColor = SystemColors.Control;
            chk_Enable.FlatAppearance.BorderColor = Color.Black;
            chk_Enable.ForeColor = SystemColors.ControlText;
            chk_Enable.Location = new Point(20, 10);
            chk_Enable.Name = "chk_Enable";
            chk_Enable.Padding = new Padding(5, 0, 0, 0);
            chk_Enable.Size = new Size(64, 17);
            chk_Enable.TabIndex = 5;
            chk_Enable.Text = "Enable";
            chk_Enable.UseVisualStyleBackColor = false;
            // 
            // chk_FormatKeyWords
            // 
            chk_FormatKeyWords.AutoSize = true;
            chk_FormatKeyWords.Location = new Point(16, 81);
            chk_FormatKeyWords.Name = "chk_FormatKeyWords";
            chk_FormatKeyWords.Size = new Size(101, 17);
            chk_FormatKeyWords.TabIndex = 2;
            chk_FormatKeyWords.Text = "Format keywords";
            chk_FormatKeyWords.UseVisualStyleBackColor = true;
            chk_FormatKeyWords.CheckedChanged += new EventHandler(chk_FormatKeyWords_CheckedChanged);
            // 
            // chk_FormatDbObjects
            // 
            chk_FormatDbObjects.AutoSize = true;
            chk_FormatDbObjects.Location = new Point(16, 150);
            chk_FormatDbObjects.Name = "chk_FormatDbObjects";
            chk_FormatDbObjects.Size = new Size(170, 17);
            chk_FormatDbObjects.TabIndex = 1;
            chk_FormatDbObjects.Text = "Format database object names";
            chk_FormatDbObjects.UseVisualStyleBackColor = true;
            chk_FormatDbObjects.CheckedChanged += new EventHandler(chk_FormatDbObjects_CheckedChanged);
            // 
            // rbtn_SetKeyWordsUpper
            // 
            rbtn_SetKeyWordsUpper.AutoSize = true;
            rbtn_SetKeyWordsUpper.Location = new Point(32, 104);
            rbtn_SetKeyWordsUpper.Name = "rbtn_SetKeyWordsUpper";
            rbtn_SetKeyWordsUpper.Size = new Size(93, 17);
            rbtn_SetKeyWordsUpper.TabIndex = 3;
            rbtn_SetKeyWordsUpper.TabStop = true;
            rbtn_SetKeyWordsUpper.Text = "Upper case";
            rbtn_SetKeyWordsUpper.UseVisualStyleBackColor = true;
            // 
            // rbtn_SetKeyWordsLower
            // 
            rbtn_SetKeyWordsLower.AutoSize = true;
            rbtn_SetKeyWordsLower.Location = new Point(32, 127);
            rbtn_SetKeyWordsLower.Name = "rbtn_SetKeyWordsLower";
            rbtn_SetKeyWordsLower.Size = new Size(91, 17);
            rbtn_SetKeyWordsLower.TabIndex = 4;
            rbtn_SetKeyWordsLower.TabStop = true;
            rbtn_SetKeyWordsLower.Text = "Lower case";
            rbtn_SetKeyWordsLower.UseVisualStyleBackColor = true;
            // 
            // lbl_FormatKeywordsShortCut
            // 
            lbl_FormatKeywordsShortCut.AutoSize = true;
            lbl_FormatKeywordsShortCut.Location = new Point(13, 25);
            lbl_FormatKeywordsShortCut.Name = "lbl_FormatKeywordsShortCut";
            lbl_FormatKeywordsShortCut.Size = new Size(51, 13);
            lbl_FormatKeywordsShortCut.TabIndex = 93;
            lbl_FormatKeywordsShortCut.Text = "Shortcut:";
            // 
            // lnk_FormatKeywordsShortCut
            // 
            lnk_FormatKeywordsShortCut.ActiveLinkColor = SystemColors.ControlText;
            lnk_FormatKeywordsShortCut.AutoSize = true;
            lnk_FormatKeywordsShortCut.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lnk_FormatKeywordsShortCut.LinkArea = new LinkArea(0, 4);
            lnk_FormatKeywordsShortCut.LinkColor = SystemColors.ControlText;
            lnk_FormatKeywordsShortCut.Location = new Point(32, 44);
            lnk_FormatKeywordsShortCut.Name = "lnk_FormatKeywordsShortCut";
            lnk_FormatKeywordsShortCut.Size = new Size(36, 17);
            lnk_FormatKeywordsShortCut.TabIndex = 5;
            lnk_FormatKeywordsShortCut.TabStop = true;
            lnk_FormatKeywordsShortCut.Text = "None";
            lnk_FormatKeywordsShortCut.UseCompatibleTextRendering = true;
            lnk_FormatKeywordsShortCut.LinkClicked += new LinkLabelLinkClickedEventHandler(lnk_FormatKeywordsShortCut_LinkClicked);
            // 
            // grp_Options
            // 
            grp_Options.Anchor = AnchorStyles.None;
            grp_Options.Controls.Add(chk_FullyQualifyKeywords);
            grp_Options.Controls.Add(chk_QuoteDbObjects);
            grp_Options.Controls.Add(chk_ShowLongDurationWarning);
            grp_Options.Controls.Add(chk_AddSemiColons);
            grp_Options.Controls.Add(chk_FormatDbObjects);
            grp_Options.Controls.Add(lnk_FormatKeywordsShortCut);
            grp_Options.Controls.Add(lbl_FormatKeywordsShortCut);
            grp_Options.Controls.Add(chk_FormatKeyWords);
            grp_Options.Controls.Add(rbtn_SetKeyWordsUpper);
            grp_Options.Controls.Add(rbtn_SetKeyWordsLower);
            grp_Options.Location = new Point(12, 12);
            grp_Options.Name = "grp_Options";
            grp_Options.Size = new Size(460, 292);
            grp_Options.TabIndex = 6;
            grp_Options.TabStop = false;
            grp_Options.Text = "Text formatting";
            // 
            // chk_FullyQualifyKeywords
            // 
            chk_FullyQualifyKeywords.AutoSize = true;
            chk_FullyQualifyKeywords.CheckAlign = ContentAlignment.TopLeft;
            chk_FullyQualifyKeywords.Location = new Point(16, 196);
            chk_FullyQualifyKeywords.Name = "chk_FullyQualifyKeywords";
            chk_FullyQualifyKeywords.Size = new Size(138, 30);
            chk_FullyQualifyKeywords.TabIndex = 10;
            chk_FullyQualifyKeywords.Text = "Fully qualify keywords";
            chk_FullyQualifyKeywords.TextAlign = ContentAlignment.TopLeft;
            chk_FullyQualifyKeywords.UseVisualStyleBackColor = true;
            // 
            // chk_QuoteDbObjects
            // 
            chk_QuoteDbObjects.AutoSize = true;
            chk_QuoteDbObjects.CheckAlign = ContentAlignment.TopLeft;
            chk_QuoteDbObjects.Location = new Point(32, 173);
            chk_QuoteDbObjects.Name = "chk_QuoteDbObjects";
            chk_QuoteDbObjects.Size = new Size(163, 30);
            chk_QuoteDbObjects.TabIndex = 8;
            chk_QuoteDbObjects.Text = "Quote database object names";
            chk_QuoteDbObjects.TextAlign = ContentAlignment.TopLeft;
            chk_QuoteDbObjects.UseVisualStyleBackColor = true;
            // 
            // chk_ShowLongDurationWarning
            // 
            chk_ShowLongDurationWarning.CheckAlign = ContentAlignment.TopLeft;
            chk_ShowLongDurationWarning.Location = new Point(16, 229);
            chk_ShowLongDurationWarning.Name = "chk_ShowLongDurationWarning";
            chk_ShowLongDurationWarning.Size = new Size(250, 32);
            chk_ShowLongDurationWarning.TabIndex = 7;
            chk_ShowLongDurationWarning.Text = "Show a warning when formatting takes long";
            chk_ShowLongDurationWarning.TextAlign = ContentAlignment.TopLeft;
            chk_ShowLongDurationWarning.UseVisualStyleBackColor = true;
            // 
            // chk_AddSemiColons
            // 
            chk_AddSemiColons.AutoSize = true;
            chk_AddSemiColons.Location = new Point(16, 264);
            chk_AddSemiColons.Name = "chk_AddSemiColons";
            chk_AddSemiColons.Size = new Size(250, 17);
            chk_AddSemiColons.TabIndex = 6;
            chk_AddSemiColons.Text = "Add semicolons to statements";
            chk_AddSemiColons.UseVisualStyleBackColor = true;
            // 
            // dgd_Variables
            // 
            dgd_Variables.AllowUserToDeleteRows = false;
            dgd_Variables.AllowUserToResizeRows = false;
            dgd_Variables.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            dgd_Variables.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
            dgd_Variables.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            dgd_Variables.BackgroundColor = Color.White;
            dgd_Variables.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            dgd_Variables.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgd_Variables.Columns.AddRange(new DataGridViewColumn[] {
                col_KeyWord,
                col_Active,
                col_Special});
            dgd_Variables.EditMode = DataGridViewEditMode.EditOnEnter;
            dgd_Variables.GridColor = SystemColors.Control;
            dgd_Variables.Location = new Point(12, 318);
            dgd_Variables.MultiSelect = false;
            dgd_Variables.Name = "dgd_Variables";
            dgd_Variables.RowHeadersVisible = false;
            dgd_Variables.RowTemplate.Height = 20;
            dgd_Variables.SelectionMode = DataGridViewSelectionMode.CellSelect;
            dgd_Variables.Size = new Size(460, 240);
            dgd_Variables.TabIndex = 0;
            dgd_Variables.CellBeginEdit += new DataGridViewCellCancelEventHandler(rowCaptureRegularExpressionsDataGridView_CellBeginEdit);
            dgd_Variables.CellEndEdit += new DataGridViewCellEventHandler(rowCaptureRegularExpressionsDataGridView_CellEndEdit);
            dgd_Variables.DefaultValuesNeeded += new DataGridViewRowEventHandler(rowCaptureRegularExpressionsDataGridView_DefaultValuesNeeded);
            // 
            // col_KeyWord
            // 
            col_KeyWord.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            col_KeyWord.HeaderText = "Keyword";
            col_KeyWord.Name = "col_KeyWord";
            // 
            // col_Active
            // 
            col_Active.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            col_Active.FalseValue = "False";
            col_Active.HeaderText = "Active";
            col_Active.Name = "col_Active";
            col_Active.TrueValue = "True";
            col_Active.Width = 50;
            // 
            // col_Special
            // 
            col_Special.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
            col_Special.FalseValue = "False";
            col_Special.HeaderText = "Special";
            col_Special.Name = "col_Special";
            col_Special.ReadOnly = true;
            col_Special.TrueValue = "True";
            col_Special.Width = 60;
            // 
            // FormatOptionsDialog
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(484, 611);
            Controls.Add(dgd_Variables);
            Controls.Add(grp_Options);
            Controls.Add(chk_Enable);
            Name = "FormatOptionsDialog";
            Text = "Text Format Options";
            Controls.SetChildIndex(chk_Enable, 0);
            Controls.SetChildIndex(grp_Options, 0);
            Controls.SetChildIndex(dgd_Variables, 0);
            grp_Options.ResumeLayout(false);
            grp_Options.PerformLayout();
            ((ISupportInitialize)dgd_Variables).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
