/*
 * Windows Forms screen for choosing a year, grade, class and report cycle, listing that class's
 * current learners in a tickable grid, and opening a report window for the whole class or only the
 * ticked learners. On load it reads the report year from app settings and fills the year and grade
 * lists. Picking a grade loads its classes, which in turn loads its term 2 and term 4 cycles. Go
 * fills the grid, and Print Report chooses a report type and, for ticked learners, builds a query
 * that it hands to frmReport. Every query method shares the one conn and the comm, reader, da and
 * dt fields: each opens conn and closes it in finally, so the calls must run one after another.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;

namespace ReadingProficiencyReport
{
    /// <summary>
    /// The grid's first three columns are fixed by PopulateGridView: 0 is the tick box, 1 the name
    /// and 2 the hidden learner ID. Any code that reads the grid by index depends on that order.
    /// </summary>
    public class frmPrint: Form
    {
        /// <summary>
        /// Reads keys from the application's appSettings section. GetValue throws
        /// InvalidOperationException when a key is missing.
        /// </summary>
        AppSettingsReader configAppSettings = new AppSettingsReader();

        /// <summary>
        /// Shared by every query method. Each method replaces comm, reader or da and closes conn
        /// before it returns, so no two queries are ever open at the same time.
        /// </summary>
        public OleDbConnection conn;
        public OleDbDataReader reader;
        public OleDbCommand comm;
        public OleDbDataAdapter da;
        public DataTable dt;
        
        public string dbPath;

        /// <summary>
        /// Set from the ReportYear setting on load. It is the oldest year in the year list and the
        /// year LoadTerms filters cycles on; the selected year in cbxYear plays no part in any
        /// query.
        /// </summary>
        private int iDataYear = 0;

        private Label lblYear;
        private ComboBox cbxYear;
        private ComboBox cbxGrade;
        private Label lblGr;
        private ComboBox cbxClass;
        private Label lblClass;
        private ComboBox cbxCycle;
        private Label lblCycle;
        private GroupBox groupBox1;
        private Button btnClear;
        private GroupBox groupBox2;
        private RadioButton radMultiLearners;
        private RadioButton radWClass;
        private Button btnAll;
        private Button btnPrintReport;
        private Button btnExit;
        private Button btnGo;
        private DataGridView gridLearners;
        private GroupBox groupBox3;
        private TextBox txtSelLearners;
        private Label lblSelLearners;
        private TextBox txtTotLearners;
        private Label label1;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The caller owns the connection, and this form opens and closes it per query. The combo
        /// handlers wired here run after the grade handler that InitializeComponent attaches, so
        /// the Go button is recoloured only after classes and cycles have been reloaded.
        /// </summary>
        public frmPrint(OleDbConnection _conn)
        {
            InitializeComponent();
            conn = _conn;

            cbxYear.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            cbxGrade.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            cbxClass.SelectedIndexChanged += ComboBox_SelectedIndexChanged;
            cbxCycle.SelectedIndexChanged += ComboBox_SelectedIndexChanged;

        }
        /// <summary>
        /// Leaves conn null and does not attach the shared combo handler. The public conn field
        /// must be set before the form loads, because Load queries the database.
        /// </summary>
        public frmPrint()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form is first shown: it puts the version in the title, then fills the
        /// year list and the grade list.
        /// </summary>
        private void frmPrint_Load(object sender, EventArgs e)
        {
            this.Text = "Reading Proficiency & EGRA Report (" + configAppSettings.GetValue("Version", typeof(string)) + ")";
            // Must be set before LoadDataYear, which counts years back from this value.
            iDataYear = (int)configAppSettings.GetValue("ReportYear", typeof(int));
            LoadDataYear();
            LoadGrades();
        }

        public void LoadDataYear()
        {
            int iCurrYear = DateTime.Now.Year;
            // With ReportYear three years before the current year, iYearsBack is 3 and the loop
            // lists four years, newest first. If ReportYear is later than the current year,
            // nothing is added and setting SelectedIndex to 0 throws.
            int iYearsBack = iCurrYear - iDataYear;

            for (int n = 0; n <= iYearsBack; ++n)
                cbxYear.Items.Add(iCurrYear - n);

            cbxYear.SelectedIndex = 0;
        }

        public void LoadGrades()
        {

            try
            {
                conn.Open();
                // Each row pairs the numeric grade with display text such as "Grade 3" for 3.
                // Grade 0 would read "Grade R", but the loop below keeps only 1 to 7, so Grade R
                // is never listed.
                comm = new OleDbCommand("SELECT Classes.Grade, IIf([Grade]=0,'Grade R',IIf([Grade]=1,'Grade 1',IIf([Grade]=2,'Grade 2', IIf([Grade]=3,'Grade 3',IIf([Grade]=4,'Grade 4',IIf([Grade]=5,'Grade 5',IIf([Grade]=6,'Grade 6', IIf([Grade]=7,'Grade 7',[Grade])))))))) AS DisplayGrade FROM Classes GROUP BY Classes.Grade, IIf([Grade] = 0, 'Grade R',[Grade])", conn);
                reader = comm.ExecuteReader();

                // Clearing first stops a repeat call from adding duplicate grades.
                cbxGrade.Items.Clear(); // Clear existing items first

                while (reader.Read())
                {
                    if (reader["Grade"] != DBNull.Value)
                    {
                        string gradeValue = reader["Grade"].ToString();
                        // Rows whose grade is null or not an integer are skipped without a
                        // message.
                        if (int.TryParse(gradeValue, out int parsedValue))
                        {
                            if (parsedValue >= 1 && parsedValue <= 7)
                            {
                                cbxGrade.Items.Add(reader["DisplayGrade"].ToString());
                            }
                        }
                    }

                }
            }
            
            catch (Exception ex)
            {
                MessageBox.Show("Error loading grades: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error); 
            }
            finally
            {
                if (reader != null)
                    reader.Close();
                // Runs on success and on failure, so a failed load still leaves conn closed for
                // the next query.
                conn.Close();
            }
            
        }

        /// <summary>
        /// Attached by the designer. Changing the grade rebuilds the class list, and through
        /// LoadClassesForGrade the cycle list.
        /// </summary>
        private void cbxGrade_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbxGrade.SelectedItem != null)
            {
                // Classes and cycles load whenever a grade is listed, a school's only grade too.
                if (cbxGrade.Items.Count > 0)
                {
                    // Turns the display text back into the grade number, for example "Grade 4"
                    // becomes "4".
                    string selectedItem = GetGradeFromSelection(cbxGrade.SelectedItem.ToString());

                    // Only text outside "Grade 1" to "Grade 7" maps to "0". In that case class is
                    // locked to "All" and the cycle list is not reloaded.
                    if (selectedItem == "0")
                    {
                        cbxClass.Enabled = false;
                        cbxClass.Items.Clear();
                        cbxClass.Items.Add("All");
                        cbxClass.SelectedIndex = 0;
                    }
                    else
                    {
                        cbxClass.Enabled = true;
                        // Also reloads the cycles, because LoadClassesForGrade calls LoadTerms
                        // from its finally block.
                        LoadClassesForGrade(selectedItem);
                    }             
                }
            }
            else
            {
                cbxClass.Items.Clear();
                cbxCycle.Items.Clear();
            }

         }

        /// <summary>
        /// Fills cbxClass with "All" followed by the grade's class names in alphabetical order,
        /// then loads the cycles for the same grade.
        /// </summary>
        private void LoadClassesForGrade(string grade)
        {

            try
            {
                conn.Open();
                string query = "SELECT ClassName FROM Classes WHERE Grade = @Grade ORDER BY ClassName";
                comm = new OleDbCommand(query, conn);
                // OleDb matches parameters by position, not by name. The single "?"-style slot
                // here receives the grade text, for example "5".
                comm.Parameters.AddWithValue("@Grade", grade);
                reader = comm.ExecuteReader();

                cbxClass.Items.Clear(); // Clear existing items first
                // "All" always sits at index 0. GetLearners and getSelectedLearnersPrintReport
                // turn it into a match on every class name.
                cbxClass.Items.Add("All");
                while (reader.Read())
                {
                    cbxClass.Items.Add(reader["ClassName"].ToString());
                }
                // Always true, because "All" was just added. Selecting index 0 raises cbxClass's
                // SelectedIndexChanged, which updates the Go button.
                if (cbxClass.Items.Count > 0)
                    cbxClass.SelectedIndex = 0; // Select the first class by default

            }
            catch
            {
                throw;
            }
            finally
            {
                reader.Close();
                conn.Close();
                // Called only after conn.Close, because LoadTerms opens conn itself. Being in
                // finally, it also runs when the class query throws.
                LoadTerms(grade);
            }
            
        }

        /// <summary>
        /// Maps "Grade 1" to "Grade 7" to "1" to "7". Any other text, including "Grade R" and
        /// "All", becomes "0".
        /// </summary>
        public string GetGradeFromSelection(string _grade)
        {
            switch (_grade)
            {
                case "Grade 1":
                    return "1";

                case "Grade 2":
                    return "2";

                case "Grade 3":
                    return "3";

                case "Grade 4":
                    return "4";

                case "Grade 5":
                    return "5";

                case "Grade 6":
                    return "6";

                case "Grade 7":
                    return "7";

                default:
                    return "0";
            }

        }

        /// <summary>
        /// Lists the report cycles for one grade in the configured report year, keeping only terms
        /// 2 and 4, ordered by term.
        /// </summary>
        public void LoadTerms(string _Grade)
        {
                try
                {
                    conn.Open();
                    // The inner query maps each grade to a phase: 0 to 3 become Foundation, 4 to 6
                    // Intermediate and 7 Senior. It joins cycles on that phase, and DisplayName is
                    // Name + " : " + Phase. A cycle named "Term2" for grade 3 therefore shows as
                    // "Term2 : Foundation", the exact text btnPrintReport_Click checks for.
                    string query = "SELECT [Name]+' : '+[Phase] AS DisplayName, Grades.Grade, ReportCycles.Phase " +
                        "FROM ReportCycles INNER JOIN (SELECT Classes.Grade, IIf([Grade]= 0,'Foundation',IIf([Grade] = 1,'Foundation',IIf([Grade] = 2,'Foundation',IIf([Grade] = 3,'Foundation',IIf([Grade] = 4,'Intermediate',IIf([Grade] = 5,'Intermediate',IIf([Grade] = 6,'Intermediate',IIf([Grade] = 7,'Senior',)))))))) AS Phase FROM Classes GROUP BY Classes.Grade, IIf([Grade] = 0,'Foundation',IIf([Grade] = 1,'Foundation',IIf([Grade] = 2,'Foundation',IIf([Grade] = 3,'Foundation',IIf([Grade] = 4,'Intermediate',IIf([Grade] = 5,'Intermediate',IIf([Grade] = 6,'Intermediate',IIf([Grade] = 7,'Senior',)))))))))  AS Grades ON ReportCycles.Phase = Grades.Phase " +
                        "WHERE(((Grades.Grade) = @Grade) AND((ReportCycles.Datayear) = @Year) AND((ReportCycles.Term) = 2 Or(ReportCycles.Term) = 4)) ORDER BY Grades.Grade, ReportCycles.Term";

                    comm = new OleDbCommand(query, conn);
                    // Order matters for OleDb's positional parameters: grade must come first and
                    // year second, matching the order of @Grade and @Year in the SQL.
                    comm.Parameters.AddWithValue("@Grade", Convert.ToInt16(_Grade));
                    comm.Parameters.AddWithValue("@Year", iDataYear);


                    reader = comm.ExecuteReader();

                    // After a reload no cycle is selected, so SelectedIndex is -1 and Go stays
                    // unhighlighted until the user picks a cycle.
                    cbxCycle.Items.Clear();
                    cbxCycle.Text = "";

                    while (reader.Read())
                    {
                        cbxCycle.Items.Add(reader["DisplayName"].ToString());
                    }
                }
                catch
                {
                    throw;
                }
                finally
                {
                    reader.Close();
                    conn.Close();
                }

         }

        /// <summary>
        /// Ends the whole application, not only this form.
        /// </summary>
        private void btnExit_Click(object sender, EventArgs e)
        {
             Application.Exit();
        }

        /// <summary>
        /// Requires a choice in all four lists. Otherwise it highlights the empty ones in yellow.
        /// </summary>
        private void btnGo_Click(object sender, EventArgs e)
        {
            if (cbxYear.SelectedIndex != -1
                && cbxGrade.SelectedIndex != -1
                && cbxClass.SelectedIndex != -1
                && cbxCycle.SelectedIndex != -1)
            {
                GetLearners();

                btnGo.BackColor = SystemColors.Control; // Default button color
                btnGo.ForeColor = SystemColors.ControlText;

                // The grid has just been rebuilt with no ticks, so the filter goes back to Whole
                // Class.
                radWClass.Checked = true; // Default to whole class filter

            }
            else
            {
                MessageBox.Show("Please make all selections", "Validation Error");
                HighlightUnselectedComboBoxes();
            }
        }

        /// <summary>
        /// Loads the current learners (Status 'c') of the chosen grade and class into dt, then
        /// rebuilds the grid from it.
        /// </summary>
        private void GetLearners()
        {
            try
            {
                conn.Open();

                // The two "?" slots are filled in order: first the class-name LIKE pattern, then
                // the display-grade LIKE pattern. Name is built as "SName, FName", for example
                // "Smith, Ann".
                string query = "SELECT Learner_Info.ID, Learner_Info.SName, Learner_Info.FName, [SName]+', '+[FName] AS Name, Learner_Info.AccessionNo, Learner_Info.BirthDate, Learner_Info.Grade, Learner_Info.Class, Learner_Info.Status, Classes.ClassName, IIf([Classes.Grade]=0,'Grade R',IIf([Classes.Grade]=1,'Grade 1',IIf([Classes.Grade]=2,'Grade 2',IIf([Classes.Grade]=3,'Grade 3',IIf([Classes.Grade]=4,'Grade 4',IIf([Classes.Grade]=5,'Grade 5',IIf([Classes.Grade]=6,'Grade 6',IIf([Classes.Grade]=7,'Grade 7',[Classes.Grade])))))))) AS DisplayGrade FROM Learner_Info INNER JOIN Classes ON Learner_Info.Class = Classes.ClassId WHERE(((Learner_Info.Status) = 'c') AND((Classes.ClassName)Like ?) AND((IIf([Classes.Grade] = 0, 'Grade R', IIf([Classes.Grade] = 1, 'Grade 1', IIf([Classes.Grade] = 2, 'Grade 2', IIf([Classes.Grade] = 3, 'Grade 3', IIf([Classes.Grade] = 4, 'Grade 4', IIf([Classes.Grade] = 5, 'Grade 5', IIf([Classes.Grade] = 6, 'Grade 6', IIf([Classes.Grade] = 7, 'Grade 7',[Classes.Grade]))))))))) Like ?)) ORDER BY Learner_Info.SName";

                dt = new DataTable();

                da = new OleDbDataAdapter(query, conn);

                // "%" is the LIKE wildcard, so a pattern of "%" matches every value. The parameter
                // names are only labels, because OleDb binds by position.
                if (cbxGrade.SelectedItem.ToString() == "All")
                {
                    da.SelectCommand.Parameters.AddWithValue("@class", "%");
                    da.SelectCommand.Parameters.AddWithValue("@Grade", "%");
                }
                else
                {
                    // With class "All", every class of the chosen grade is matched. The grade is
                    // always matched as display text, for example "Grade 2", against the IIf
                    // expression in the query.
                    if (cbxClass.SelectedItem.ToString() == "All")
                        da.SelectCommand.Parameters.AddWithValue("@class", "%");
                    else
                        da.SelectCommand.Parameters.AddWithValue("@class", cbxClass.SelectedItem);

                    da.SelectCommand.Parameters.AddWithValue("@Grade", cbxGrade.SelectedItem);
                }

                // Fill runs on the already open conn. dt is replaced on every call, so the
                // previous result is dropped.
                da.Fill(dt);

                PopulateGridView();
            }
            catch (OleDbException ex)
            {
                MessageBox.Show("Error accessing database: " + ex.Message, "Database Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                reader.Close();
                conn.Close();
            }

        }

        /// <summary>
        /// Rebuilds the grid by hand so that only three columns exist, in a fixed order.
        /// getSelectedLearnersPrintReport depends on the ID sitting at index 2.
        /// </summary>
        private void PopulateGridView()
        {
            gridLearners.Columns.Clear();
            // Without this, binding dt would add a column for every field in the query.
            gridLearners.AutoGenerateColumns = false;

            // Add checkbox column
            DataGridViewCheckBoxColumn chk = new DataGridViewCheckBoxColumn();
            chk.HeaderText = "";
            chk.Width = 30;
            gridLearners.Columns.Add(chk);

            // Add data columns
            DataGridViewTextBoxColumn colName = new DataGridViewTextBoxColumn();
            colName.DataPropertyName = "Name";
            colName.HeaderText = "Name";
            colName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            gridLearners.Columns.Add(colName);

         
            // Kept hidden but bound, so each row carries its learner ID for building the
            // selected-learner query.
            DataGridViewTextBoxColumn colID = new DataGridViewTextBoxColumn();
            colID.DataPropertyName = "ID";
            colID.HeaderText = "ID";
            colID.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            colID.Visible = false;
            gridLearners.Columns.Add(colID);

            // Set data source
            gridLearners.DataSource = dt;

            // Update counters
            if (dt != null)
            {
                // Only the total is updated here. txtSelLearners changes when ticks change.
                int iTotalRows = dt.Rows.Count;

                txtTotLearners.Text = iTotalRows.ToString();
            }

      }

        /// <summary>
        /// Setting each tick box raises CellValueChanged, which recounts the ticks. The new-row
        /// placeholder at the bottom is skipped.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridLearners.Rows)
            {
                if (!row.IsNewRow && row.Cells[0] is DataGridViewCheckBoxCell chk)
                {
                    chk.Value = false;
                }
            }
            // Set last so that Whole Class wins over any radio change made while the ticks were
            // being cleared.
            radWClass.Checked = true; // Default to whole class filter
        }

        /// <summary>
        /// Ticks every data row. Each change raises CellValueChanged, which selects Selected
        /// Learner/s along the way.
        /// </summary>
        private void btnAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow row in gridLearners.Rows)
            {
                if (!row.IsNewRow && row.Cells[0] is DataGridViewCheckBoxCell chk)
                {
                    chk.Value = true;
                }
            }
            // Runs after the loop, so after Select All the filter ends on Whole Class even though
            // every row is ticked.
            radWClass.Checked = true; // Default to whole class filter
        }

        /// <summary>
        /// Shared by all four combos in the main constructor. It removes the yellow warning that
        /// HighlightUnselectedComboBoxes added, then recolours Go.
        /// </summary>
        private void ComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (sender is ComboBox cb)
            {
                // Only the exact yellow set by HighlightUnselectedComboBoxes is reset; any other
                // back colour is left alone.
                if (cb.BackColor == System.Drawing.Color.Yellow)
                {
                    cb.BackColor = System.Drawing.SystemColors.Window; // Reset to default color
                }
             }

            UpdateGoButtonState();
        }

        /// <summary>
        /// Go turns yellow with black text only when all four lists have a selection, using the
        /// same test as btnGo_Click and btnPrintReport_Click.
        /// </summary>
        private void UpdateGoButtonState()
        {
            if (cbxYear.SelectedIndex != -1
                && cbxGrade.SelectedIndex != -1
                && cbxClass.SelectedIndex != -1
                && cbxCycle.SelectedIndex != -1)
            {
                btnGo.BackColor = System.Drawing.Color.Yellow;
                btnGo.ForeColor = System.Drawing.Color.Black;
            }
            else
            {
                btnGo.BackColor = System.Drawing.SystemColors.Control;
                btnGo.ForeColor = System.Drawing.SystemColors.ControlText;
            }
        }

        private void ReturnToNormalBackColour()
        {
            
        }

        /// <summary>
        /// Marks each empty list in yellow and resets filled ones to the window colour.
        /// ComboBox_SelectedIndexChanged clears a mark once a choice is made.
        /// </summary>
        private void HighlightUnselectedComboBoxes()
        {
            ComboBox[] comboBoxes = { cbxYear, cbxGrade, cbxClass, cbxCycle };

            // Loop through each combo box to check if it has an item selected
            foreach (ComboBox comboBox in comboBoxes)
            {
                if (comboBox.SelectedIndex == -1) // No item selected
                {
                    comboBox.BackColor = System.Drawing.Color.Yellow; // Highlight
                }
                else
                {
                    comboBox.BackColor = System.Drawing.SystemColors.Window; // Default back color
                }
            }
        }

        /// <summary>
        /// A tick box click changes only the cell's edit value. CommitEdit pushes it into the cell
        /// so that the counts below see the new state. e.RowIndex below 0 is the header row.
        /// </summary>
        private void gridLearners_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0 && e.RowIndex >= 0) // Only respond to checkbox column
            {
                gridLearners.CommitEdit(DataGridViewDataErrorContexts.Commit);
                UpdateCheckedRowCount();
                UpdateRadioButtonStates();
            }
        }

        /// <summary>
        /// Catches tick changes made in code by Select All and Select None, as well as those
        /// committed by clicks.
        /// </summary>
        private void gridLearners_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 0) // Only respond to checkbox column
            {
                UpdateCheckedRowCount();
                UpdateRadioButtonStates();
            }

        }

        /// <summary>
        /// Counts ticked rows into the Selected box. Unticked cells hold null or false; only true
        /// counts.
        /// </summary>
        private void UpdateCheckedRowCount()
        {
            int checkedCount = 0;

            foreach (DataGridViewRow row in gridLearners.Rows)
            {
                if ((row.Cells[0].Value != null) && (bool)row.Cells[0].Value)
                {
                    checkedCount++;
                }
            }

            txtSelLearners.Text = checkedCount.ToString();

            // Callers that also call UpdateRadioButtonStates run it twice. The result is the same
            // either way.
            UpdateRadioButtonStates();
        }

        /// <summary>
        /// Any tick selects Selected Learner/s, and none selects Whole Class. Both buttons sit in
        /// groupBox2, so checking one clears the other anyway.
        /// </summary>
        private void UpdateRadioButtonStates()
        {
            int iCount = 0;

            foreach (DataGridViewRow row in gridLearners.Rows)
            {
                if (!row.IsNewRow && row.Cells[0].Value != null && (bool)row.Cells[0].Value)
                {
                    iCount++;
                }
            }

            if (iCount > 0)
            {
                radMultiLearners.Checked = true;
                radWClass.Checked = false;
            }
            else
            {
                radWClass.Checked = true;
                radMultiLearners.Checked = false;
            }
        }

        /// <summary>
        /// Opens the report window modally for the chosen grade and class, either for the whole
        /// class or only for ticked learners.
        /// </summary>
        private void btnPrintReport_Click(object sender, EventArgs e)
        {
            string sReportName = "";
            string sReport = "";
            bool bPrintSelected = false;
            string sMultiLearnerCommand = "";
            string sGrade = "";
            int iGrade = 0;

            if (cbxYear.SelectedIndex != -1
                && cbxGrade.SelectedIndex != -1
                && cbxClass.SelectedIndex != -1
                && cbxCycle.SelectedIndex != -1)
            {
                sGrade = GetGradeFromSelection(cbxGrade.SelectedItem.ToString());
                iGrade = Convert.ToInt32(sGrade);

                // Nothing happens, and no message is shown, until Go has filled the grid with at
                // least one learner.
                if (gridLearners.Rows.Count > 0 && !gridLearners.Rows[0].IsNewRow)
                {
                    // Only these two exact cycle texts give the EGRA report. Every other cycle,
                    // Senior ones included, gives the proficiency report.
                    if ((cbxCycle.SelectedItem.ToString() == "Term2 : Foundation") || (cbxCycle.SelectedItem.ToString() == "Term4 : Foundation"))
                    {
                        sReportName = "FoundationReport";
                        sReport = "Early Grade Reading Assessment Report";
                    }
                    else
                    {
                        sReportName = "IntermediateReport";
                        sReport = "Reading Proficiency Report";
                    }

                    // With Whole Class chosen, sMultiLearnerCommand stays empty and bPrintSelected
                    // stays false. With Selected Learner/s chosen but nothing parseable ticked,
                    // bPrintSelected is true while the command is empty.
                    if (radMultiLearners.Checked)
                    {
                        bPrintSelected = true;
                        sMultiLearnerCommand = getSelectedLearnersPrintReport(iGrade, cbxClass.SelectedItem.ToString());
                    }

                    // The class is passed as shown, so it may be "All". sMultiLearnerCommand is
                    // empty unless ticked learners produced IDs.
                    frmReport frm = new frmReport(conn, sReportName, cbxClass.SelectedItem.ToString(), iGrade, sMultiLearnerCommand, bPrintSelected);
                    frm.Text = sReport;
                    frm.ShowDialog();

                }
            }
            else
            {
                MessageBox.Show("Please make all selections", "Validation Error");
                HighlightUnselectedComboBoxes();
            }
 
        }
        /// <summary>
        /// Returns a SELECT that gives one row per ticked learner, subject and reading activity,
        /// with term 2 and term 4 marks side by side. Returns an empty string when no ticked row
        /// has an integer ID.
        /// </summary>
        public string getSelectedLearnersPrintReport(int _iGradeFilter, string _sClassFilter)
        {

            List<int> idList = new List<int>();

            foreach (DataGridViewRow row in gridLearners.Rows)
            {
                // Reads the tick from column 0 and the ID from hidden column 2, as set up by
                // PopulateGridView. Ticked rows whose ID does not parse are skipped.
                if (row.Cells[0].Value != null && (bool)row.Cells[0].Value)
                {
                    if (row.Cells[2].Value != null && int.TryParse(row.Cells[2].Value.ToString(), out int iIDNo))
                    {
                        idList.Add(iIDNo);
                    }
                }
            }

            string sCommand = "";

            if (idList.Count > 0)
            {
                // Class "All" becomes an empty filter, so the pattern '%%' matches every class
                // name.
                if (_sClassFilter == "All") _sClassFilter = "";

                string sIDFilter = string.Join(",", idList);

                // Each learner/activity group has one row per term. Max over IIf without a false
                // part skips the other term's nulls, so term 2 marks of 40 and term 4 marks of 55
                // become one row with Mark_Term2 40 and Mark_Term4 55. The unqualified RawMark is
                // not a column of AllActivities, which renames its RawMark to Total. The LEFT JOIN
                // keeps activities that have no learner row, leaving their marks null.
                sCommand = "SELECT AllActivities.LearnerId,  Learner_Info.AccessionNo, Learner_Info.SName, Learner_Info.FName, AllActivities.Grade, " +
                            " Classes.ClassName, AllActivities.Name, AllActivities.Subjectid, AllActivities.Activity, AllActivities.LanguageType, " +
                            "Max(IIf([SubHeading] = 'Term2', [RawMark])) AS Mark_Term2, Max(IIf([SubHeading] = 'Term2', [Total])) AS Total_Term2, " +
                            "Max(IIf([SubHeading] = 'Term4', [RawMark])) AS Mark_Term4, Max(IIf([SubHeading] = 'Term4', [Total])) AS Total_Term4 " +
                            "FROM ((Classes INNER JOIN Learner_Info ON Classes.ClassId = Learner_Info.Class) " +
                            "INNER JOIN(SELECT LearnerSubjects.LearnerId, Subjects.Name,  SubjectCriteria.Subjectid, SubjectCriteria.CriterionId, " +
                                "SubjectCriteria.Description, SubjectCriteria.Grade, SubjectCriteriaActivities.Activity, SubjectCriteriaActivities.ActivityID, " +
                                "SubjectCriteriaActivities.OffActivityID, SubjectCriteriaActivities.RawMark AS Total, SubjectCriteria.SubHeading, LearnerSubjects.LanguageType " +
                                "FROM ((Subjects INNER JOIN SubjectCriteria ON Subjects.Id = SubjectCriteria.Subjectid) " +
                                    "INNER JOIN LearnerSubjects ON Subjects.Id = LearnerSubjects.SubjectId) " +
                                    "INNER JOIN SubjectCriteriaActivities ON SubjectCriteria.CriterionId = SubjectCriteriaActivities.CriterionID " +
                                        "GROUP BY LearnerSubjects.LearnerId, Subjects.Name, SubjectCriteria.Subjectid, SubjectCriteria.CriterionId, " +
                                        "SubjectCriteria.Description, SubjectCriteria.Grade, SubjectCriteriaActivities.Activity, SubjectCriteriaActivities.ActivityID, " +
                                        "SubjectCriteriaActivities.OffActivityID, SubjectCriteriaActivities.RawMark, SubjectCriteria.SubHeading, LearnerSubjects.LanguageType " +
                                        "HAVING (((SubjectCriteriaActivities.Activity) = 'Comprehension' " +
                                            "OR(SubjectCriteriaActivities.Activity) = 'Passage' " +
                                            "OR(SubjectCriteriaActivities.Activity) = 'sounds' " +
                                            "OR(SubjectCriteriaActivities.Activity) = 'words' " +
                                            "OR(SubjectCriteriaActivities.Activity) = 'accuracy' " +
                                            "OR(SubjectCriteriaActivities.Activity) = 'fluency' " +
                                            "OR(SubjectCriteriaActivities.Activity) = 'prosody'))) AS AllActivities " +
                                    "ON Learner_Info.ID = AllActivities.LearnerId) " +
                            "LEFT JOIN LearnerCassActivities " +
                            "ON(AllActivities.ActivityID = LearnerCassActivities.ActivityID) " +
                            "AND(AllActivities.LearnerId = LearnerCassActivities.LearnerId) " +
                            "AND(AllActivities.CriterionId = LearnerCassActivities.CriterionID) " +
                            "WHERE (((AllActivities.Grade)=" + _iGradeFilter + ") " +
                            "AND ((Classes.ClassName) LIKE '%" + _sClassFilter.Replace("'", "''") + "%') ";

                // Closes the WHERE parenthesis opened in the first part, so the two parts only
                // balance when joined. The IDs are integers joined by commas, for example
                // "12,15,31".
                sCommand = sCommand + " AND (AllActivities.LearnerId IN (" + sIDFilter + "))) " +
                                 "GROUP BY AllActivities.LearnerId, Learner_Info.AccessionNo, Learner_Info.SName, Learner_Info.FName, AllActivities.Grade, " +
                                 "Classes.ClassName, AllActivities.Name, AllActivities.Subjectid, AllActivities.Activity, AllActivities.LanguageType";
            }

                // Empty when nothing usable was ticked, yet btnPrintReport_Click still passes
                // bPrintSelected as true in that case.
                return sCommand;

        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds only the designer-created components. conn came from the caller and
            // is not disposed here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrint));
            this.lblYear = new System.Windows.Forms.Label();
            this.cbxYear = new System.Windows.Forms.ComboBox();
            this.cbxGrade = new System.Windows.Forms.ComboBox();
            this.lblGr = new System.Windows.Forms.Label();
            this.cbxClass = new System.Windows.Forms.ComboBox();
            this.lblClass = new System.Windows.Forms.Label();
            this.cbxCycle = new System.Windows.Forms.ComboBox();
            this.lblCycle = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.gridLearners = new System.Windows.Forms.DataGridView();
            this.btnAll = new System.Windows.Forms.Button();
            this.btnClear = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.radMultiLearners = new System.Windows.Forms.RadioButton();
            this.radWClass = new System.Windows.Forms.RadioButton();
            this.btnPrintReport = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnGo = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtSelLearners = new System.Windows.Forms.TextBox();
            this.lblSelLearners = new System.Windows.Forms.Label();
            this.txtTotLearners = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridLearners)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblYear
            // 
            this.lblYear.AutoSize = true;
            this.lblYear.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblYear.Location = new System.Drawing.Point(23, 33);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(41, 13);
            this.lblYear.TabIndex = 0;
            this.lblYear.Text = "Year :";
            // 
            // cbxYear
            // 
            this.cbxYear.FormattingEnabled = true;
            this.cbxYear.Location = new System.Drawing.Point(66, 30);
            this.cbxYear.Name = "cbxYear";
            this.cbxYear.Size = new System.Drawing.Size(100, 21);
            this.cbxYear.TabIndex = 1;
            // 
            // cbxGrade
            // 
            this.cbxGrade.FormattingEnabled = true;
            this.cbxGrade.Location = new System.Drawing.Point(256, 30);
            this.cbxGrade.Name = "cbxGrade";
            this.cbxGrade.Size = new System.Drawing.Size(100, 21);
            this.cbxGrade.TabIndex = 3;
            this.cbxGrade.SelectedIndexChanged += new System.EventHandler(this.cbxGrade_SelectedIndexChanged);
            // 
            // lblGr
            // 
            this.lblGr.AutoSize = true;
            this.lblGr.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGr.Location = new System.Drawing.Point(205, 33);
            this.lblGr.Name = "lblGr";
            this.lblGr.Size = new System.Drawing.Size(49, 13);
            this.lblGr.TabIndex = 2;
            this.lblGr.Text = "Grade :";
            // 
            // cbxClass
            // 
            this.cbxClass.BackColor = System.Drawing.SystemColors.Window;
            this.cbxClass.FormattingEnabled = true;
            this.cbxClass.Location = new System.Drawing.Point(431, 30);
            this.cbxClass.Name = "cbxClass";
            this.cbxClass.Size = new System.Drawing.Size(100, 21);
            this.cbxClass.TabIndex = 5;
            // 
            // lblClass
            // 
            this.lblClass.AutoSize = true;
            this.lblClass.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClass.Location = new System.Drawing.Point(385, 33);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(45, 13);
            this.lblClass.TabIndex = 4;
            this.lblClass.Text = "Class :";
            // 
            // cbxCycle
            // 
            this.cbxCycle.FormattingEnabled = true;
            this.cbxCycle.Location = new System.Drawing.Point(608, 30);
            this.cbxCycle.Name = "cbxCycle";
            this.cbxCycle.Size = new System.Drawing.Size(131, 21);
            this.cbxCycle.TabIndex = 7;
            // 
            // lblCycle
            // 
            this.lblCycle.AutoSize = true;
            this.lblCycle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCycle.Location = new System.Drawing.Point(562, 33);
            this.lblCycle.Name = "lblCycle";
            this.lblCycle.Size = new System.Drawing.Size(46, 13);
            this.lblCycle.TabIndex = 6;
            this.lblCycle.Text = "Cycle :";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridLearners);
            this.groupBox1.Controls.Add(this.btnAll);
            this.groupBox1.Controls.Add(this.btnClear);
            this.groupBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(26, 78);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 592);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Learners";
            // 
            // gridLearners
            // 
            this.gridLearners.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridLearners.Location = new System.Drawing.Point(17, 24);
            this.gridLearners.Name = "gridLearners";
            this.gridLearners.Size = new System.Drawing.Size(358, 526);
            this.gridLearners.TabIndex = 11;
            this.gridLearners.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLearners_CellContentClick);
            this.gridLearners.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridLearners_CellValueChanged);
            // 
            // btnAll
            // 
            this.btnAll.Location = new System.Drawing.Point(182, 556);
            this.btnAll.Name = "btnAll";
            this.btnAll.Size = new System.Drawing.Size(119, 23);
            this.btnAll.TabIndex = 10;
            this.btnAll.Text = "Select All";
            this.btnAll.UseVisualStyleBackColor = true;
            this.btnAll.Click += new System.EventHandler(this.btnAll_Click);
            // 
            // btnClear
            // 
            this.btnClear.Location = new System.Drawing.Point(23, 556);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(119, 23);
            this.btnClear.TabIndex = 9;
            this.btnClear.Text = "Select None";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.radMultiLearners);
            this.groupBox2.Controls.Add(this.radWClass);
            this.groupBox2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(444, 222);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(388, 82);
            this.groupBox2.TabIndex = 10;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Select Filter Options";
            // 
            // radMultiLearners
            // 
            this.radMultiLearners.AutoSize = true;
            this.radMultiLearners.Location = new System.Drawing.Point(165, 38);
            this.radMultiLearners.Name = "radMultiLearners";
            this.radMultiLearners.Size = new System.Drawing.Size(146, 19);
            this.radMultiLearners.TabIndex = 1;
            this.radMultiLearners.TabStop = true;
            this.radMultiLearners.Text = "Selected Learner/s";
            this.radMultiLearners.UseVisualStyleBackColor = true;
            // 
            // radWClass
            // 
            this.radWClass.AutoSize = true;
            this.radWClass.Location = new System.Drawing.Point(27, 38);
            this.radWClass.Name = "radWClass";
            this.radWClass.Size = new System.Drawing.Size(104, 19);
            this.radWClass.TabIndex = 0;
            this.radWClass.TabStop = true;
            this.radWClass.Text = "Whole Class";
            this.radWClass.UseVisualStyleBackColor = true;
            // 
            // btnPrintReport
            // 
            this.btnPrintReport.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnPrintReport.Location = new System.Drawing.Point(471, 622);
            this.btnPrintReport.Name = "btnPrintReport";
            this.btnPrintReport.Size = new System.Drawing.Size(150, 35);
            this.btnPrintReport.TabIndex = 11;
            this.btnPrintReport.Text = "Print Report";
            this.btnPrintReport.UseVisualStyleBackColor = true;
            this.btnPrintReport.Click += new System.EventHandler(this.btnPrintReport_Click);
            // 
            // btnExit
            // 
            this.btnExit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnExit.Location = new System.Drawing.Point(671, 622);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(150, 35);
            this.btnExit.TabIndex = 12;
            this.btnExit.Text = "Done";
            this.btnExit.UseVisualStyleBackColor = true;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnGo
            // 
            this.btnGo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnGo.Location = new System.Drawing.Point(762, 26);
            this.btnGo.Name = "btnGo";
            this.btnGo.Size = new System.Drawing.Size(67, 25);
            this.btnGo.TabIndex = 13;
            this.btnGo.Text = "Go";
            this.btnGo.UseVisualStyleBackColor = true;
            this.btnGo.Click += new System.EventHandler(this.btnGo_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtSelLearners);
            this.groupBox3.Controls.Add(this.lblSelLearners);
            this.groupBox3.Controls.Add(this.txtTotLearners);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(444, 102);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(388, 82);
            this.groupBox3.TabIndex = 11;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Learner Numbers";
            // 
            // txtSelLearners
            // 
            this.txtSelLearners.Location = new System.Drawing.Point(270, 35);
            this.txtSelLearners.Name = "txtSelLearners";
            this.txtSelLearners.Size = new System.Drawing.Size(76, 21);
            this.txtSelLearners.TabIndex = 3;
            // 
            // lblSelLearners
            // 
            this.lblSelLearners.AutoSize = true;
            this.lblSelLearners.Location = new System.Drawing.Point(199, 38);
            this.lblSelLearners.Name = "lblSelLearners";
            this.lblSelLearners.Size = new System.Drawing.Size(63, 15);
            this.lblSelLearners.TabIndex = 2;
            this.lblSelLearners.Text = "Selected";
            // 
            // txtTotLearners
            // 
            this.txtTotLearners.Location = new System.Drawing.Point(77, 35);
            this.txtTotLearners.Name = "txtTotLearners";
            this.txtTotLearners.Size = new System.Drawing.Size(76, 21);
            this.txtTotLearners.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(25, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 15);
            this.label1.TabIndex = 0;
            this.label1.Text = "Total";
            // 
            // frmPrint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(862, 697);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.btnGo);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnPrintReport);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.cbxCycle);
            this.Controls.Add(this.lblCycle);
            this.Controls.Add(this.cbxClass);
            this.Controls.Add(this.lblClass);
            this.Controls.Add(this.cbxGrade);
            this.Controls.Add(this.lblGr);
            this.Controls.Add(this.cbxYear);
            this.Controls.Add(this.lblYear);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmPrint";
            this.Text = "Reading Proficiency & EGRA Report";
            this.Load += new System.EventHandler(this.frmPrint_Load);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridLearners)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
