/*
 * Starting window that finds an Access database through the current user's registry, checks
 * whether the reading tasks for the configured reporting year exist, and lets the user either add
 * them or go on to print. Load and Browse both run the same sequence: set BrowsedDBPath, build the
 * connection string in ConnectToSAMSdb, then call IsTasksAdded to decide which of the two buttons
 * is enabled, so the connection string must be set before any query runs. Add Tasks runs the SQL
 * statements held in a text file beside the executable, one at a time, on the shared connection.
 * Print checks stored activity totals against fixed expected values, then hands the same
 * connection to frmPrint.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ReadingProficiencyReport
{
    public partial class Main : Form
    {
        /// <summary>
        /// One connection is shared by every method here and passed on to frmPrint; each operation
        /// opens it and closes it again in a finally block, so it is closed between user actions.
        /// </summary>
        public OleDbConnection cnnFrom = new OleDbConnection();
        public OleDbDataReader reader;
        /// <summary>
        /// Reused command field; btnAddTasks_Click reassigns it per statement and awaits each one
        /// before assigning the next, so the lambda reading it sees the statement being run.
        /// </summary>
        public OleDbCommand comm;
        /// <summary>
        /// Database path used in the connection string; Main_Load sets it from the registry and
        /// Browse can replace it with the chosen file.
        /// </summary>
        public string BrowsedDBPath;
        public string DefaultSamsPath;
        /// <summary>
        /// Read as text from the "ReportYear" app setting and bound as the DataYear parameter in
        /// IsTasksAdded and CheckActivityTotalChanged.
        /// </summary>
        public string ReportingYear;
        /// <summary>
        /// btnAddTasks_Click reads this file whole; its statements are separated by semicolons at
        /// line ends.
        /// </summary>
        public string filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddingTasks.txt"); // Save file path

        /// <summary>
        /// Reads keys from the appSettings section; GetValue throws if a requested key is absent.
        /// </summary>
        private System.Configuration.AppSettingsReader configAppSettings = new System.Configuration.AppSettingsReader();
        public Main()
        {
            InitializeComponent();
            pbxLoading.Image = Properties.Resources.LoadingAnimation; // Assign GIF to pictureBox
            pbxLoading.Visible = false; // Hide it initially
        }



        private void btnPrint_Click(object sender, EventArgs e)
        {
            // Mismatches only produce a warning box, so the report form still opens; an exception
            // from the check is rethrown and ends this handler before frmPrint is created.
            CheckActivityTotalChanged();

            frmPrint objfrmPrint = new frmPrint(cnnFrom);
            objfrmPrint.Show();
            // The main form is hidden rather than closed.
            this.Hide();

        }

        /// <summary>
        /// Each awaited statement runs off the UI thread while the loading image shows, and
        /// execution returns to the UI thread afterwards, so the finally block can update controls.
        /// </summary>
        private async void btnAddTasks_Click(object sender, EventArgs e)
        {
            // Show loading effect
            pbxLoading.Visible = true;
            btnAddTasks.Enabled = false; // Disable button to prevent multiple clicks
            btnAddTasks.BackColor = SystemColors.ButtonFace;
            // Stays false if reading the file, opening the connection or any statement throws, so
            // the success message in finally is shown only when every statement completed.
            bool tasksAdded = false;


            try
            {
                // Read SQL commands from file
                string txtFile = File.ReadAllText(filePath);
                // Multiline lets $ match before each newline, so the text splits only where a
                // semicolon ends a line (trailing spaces allowed); a semicolon followed by more
                // text on the same line stays inside the statement. For "INSERT A;\nINSERT B;" the
                // pieces are "INSERT A", "\nINSERT B" and "", and the whitespace-only piece is
                // dropped.
                string[] qryCommands = System.Text.RegularExpressions.Regex.Split(txtFile, @";\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Multiline)
                                .Where(command => !string.IsNullOrWhiteSpace(command))
                                .ToArray();

                // Open connection
                cnnFrom.Open();

                // Statements run in file order with no transaction, so if one fails, those before
                // it remain applied and the rest are skipped.
                foreach (string qry in qryCommands)
                {
                    comm = new OleDbCommand(qry, cnnFrom);
                    await Task.Run(() => comm.ExecuteNonQuery()); // Async execution
                }

                tasksAdded = true;

            }
            catch (Exception)
            {

                // The exception itself is discarded; only this generic message is shown.
                MessageBox.Show("There was an error adding tasks.\n\nPlease contact the administrator.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);

            }
            finally
            {
                // Runs after success or failure: the connection is closed, Print is enabled either
                // way, and Add Tasks stays disabled.
                cnnFrom.Close();
                pbxLoading.Visible = false;
                btnPrint.Enabled = true;
                btnPrint.BackColor = System.Drawing.Color.Yellow;
                btnAddTasks.Enabled = false;
                btnAddTasks.BackColor = SystemColors.ButtonFace;
                if (tasksAdded)
                    MessageBox.Show("The tasks where successfully added.\n\nPlease go to SA-SAMS on 12.3.11 to see your added tasks.\n\nThank you!!!", "Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }



        }


        private void Main_Load(object sender, EventArgs e)
        {
            // The window title is built from the "Version" app setting.
            this.Text = "Reading Proficiency & EGRA Report (" + configAppSettings.GetValue("Version", typeof(string)) + ")";
            ReportingYear = (string)configAppSettings.GetValue("ReportYear", typeof(string));

            // Open the SA-SAMS registry key to fetch database path
            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\VB and VBA Program Settings\\MivatiaEmis\\Startup", false); // false for read-only
            // rk is null when the key does not exist; the null-conditional calls then leave both
            // paths null, and ConnectToSAMSdb reports the missing value.
            DefaultSamsPath = rk?.GetValue("Database") as string;
            BrowsedDBPath = DefaultSamsPath;
            rk?.Close();

            // Application.Exit does not end this method, so the early return stops it from
            // querying without a connection string.
            if (!ConnectToSAMSdb()) // Connect to the SA-SAMS database
                return;
            txtBrowseDB.Text = BrowsedDBPath; // Display the current database path

            // Exactly one of the two buttons is enabled and highlighted: Add Tasks when the tasks
            // are missing, Print when they are present.
            if (IsTasksAdded() == false)
            {
                btnAddTasks.Enabled = true;
                btnAddTasks.BackColor = Color.Yellow;
                btnPrint.Enabled = false;
                btnPrint.BackColor = SystemColors.ButtonFace;
            }
            else
            {
                btnPrint.Enabled = true;
                btnPrint.BackColor = Color.Yellow;
                btnAddTasks.Enabled = false;
                btnAddTasks.BackColor = SystemColors.ButtonFace;
            }
        }


        /// <summary>
        /// Uses the Jet 4.0 provider, which opens .mdb files and runs only in a 32-bit process.
        /// Application.Exit returns to its caller, so false tells the caller to stop.
        /// </summary>
        public bool ConnectToSAMSdb()
        {
            // Construct the connection string to connect to Microsoft Access database
            if (!string.IsNullOrEmpty(BrowsedDBPath))
            {
                // The path is placed into the Data Source unchanged.
                cnnFrom.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" +
                                           BrowsedDBPath + ";Jet OLEDB:Database Password=YOUR_DB_PASSWORD;";
            }
            else
            {
                MessageBox.Show("The 'Database' value was not found in the SA-SAMS registry key.",
                                "No Database Path",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                Application.Exit(); // Closes the application
                return false;
            }

            return true;
        }


        /// <summary>
        /// Counts SubjectCriteria rows with either reading description for the reporting year and
        /// returns true only for exactly 200 rows, so both fewer and more rows count as not added.
        /// Errors propagate to the caller, and the connection is closed in every case.
        /// </summary>
        public bool IsTasksAdded()
        {
            try
            {
                cnnFrom.Open();
                comm = new OleDbCommand("SELECT COUNT(*) as NumRows FROM " +
                                        "SubjectCriteria WHERE " +
                                        "SubjectCriteria.Description IN('Reading Proficiency', 'Early Grade Reading Assessment') " +
                                        "AND SubjectCriteria.DataYear = ?",
                                        cnnFrom);
                // OLE DB binds ? parameters by position, not by name; a null year is sent as an
                // empty string.
                comm.Parameters.AddWithValue("?", ReportingYear ?? "");

                // ExecuteScalar returns the boxed count from the first column, which is unboxed
                // directly to int.
                int rowCount = (int)comm.ExecuteScalar();

                if (rowCount == 200)
                    return true;
                else
                    return false;

            }
            catch (Exception)
            { throw; }
            finally
            { cnnFrom.Close(); }
        }


        private void btnExit_Click(object sender, EventArgs e)
        {
            Application.Exit(); // Closes the application
        }


        /// <summary>
        /// Each Browse re-reads the registry path first, so cancelling the dialog restores the
        /// registry database rather than a file picked earlier; when the key is missing the current
        /// path is kept and no dialog appears.
        /// </summary>
        private void btnBrowse_Click(object sender, EventArgs e)
        {

            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\VB and VBA Program Settings\\MivatiaEmis\\Startup", false); // false for read-only

            OpenFileDialog browse = new OpenFileDialog();

            if (rk != null)
            {
                string keyValue = rk.GetValue("Database") as string;
                BrowsedDBPath = keyValue;
                // The registry file's folder becomes the dialog's starting folder.
                string folderPath = Path.GetDirectoryName(BrowsedDBPath);
                browse.InitialDirectory = folderPath; // Load path to where we want to browse
                browse.Filter = "Access Databases (*.mdb)|*.mdb|All files (*.*)|*.*";

                // The dialog appears only when the registry value is non-empty.
                if (!string.IsNullOrEmpty(keyValue))
                {
                    if (browse.ShowDialog() == DialogResult.OK)

                    {
                        BrowsedDBPath = browse.FileName;

                    }
                }

                rk.Close();

            }

            this.Text = "Reading Proficiency Report (" + configAppSettings.GetValue("Version", typeof(string)) + ")";
            // Same connect-then-check sequence as Main_Load, so the button states follow the
            // selected database.
            if (!ConnectToSAMSdb())
                return;
            txtBrowseDB.Text = BrowsedDBPath;

            if (IsTasksAdded() == false)
            {
                btnAddTasks.Enabled = true;
                btnAddTasks.BackColor = Color.Yellow;
                btnPrint.Enabled = false;
                btnPrint.BackColor = SystemColors.ButtonFace;
            }
            else
            {
                btnPrint.Enabled = true;
                btnPrint.BackColor = Color.Yellow;
                btnAddTasks.Enabled = false;
                btnAddTasks.BackColor = SystemColors.ButtonFace;
            }
        }



        /// <summary>
        /// Loads every activity of both reading task types for the reporting year and compares each
        /// stored RawMark with the expected total from the helper methods. All mismatches are
        /// gathered into one warning box; nothing in the database is changed. Exceptions are
        /// rethrown, and the connection is closed if it was left open.
        /// </summary>
        public void CheckActivityTotalChanged()
        {
            try
            {
                DataTable dtMasterTask = new DataTable();
                System.Text.StringBuilder mismatches = new System.Text.StringBuilder();
                bool taskFoundOutOfSync = false;

                // 1. Fetch the master task setup filtered by YEAR
                using (OleDbCommand cmd = new OleDbCommand())
                {
                    // SubjectName is Name cut at the first "(" and trimmed, so "English Home
                    // Language (HL)" becomes "English Home Language"; a name with no "(" is kept
                    // whole. The expected-total lookups match on it.
                    cmd.Connection = cnnFrom;

                    // We grab subject name, activity, year, and raw mark. 
                    // Expected totals are checked below.
                    cmd.CommandText = @"SELECT SC.Description, SC.Grade, S.Name, SCA.Activity, 
                               Trim(Left(S.Name, InStr(1, S.Name + '(', '(') - 1)) AS SubjectName, 
                               SC.DataYear, SCA.RawMark 
                               FROM (SubjectCriteria SC 
                               INNER JOIN Subjects S ON SC.Subjectid = S.Id) 
                               INNER JOIN SubjectCriteriaActivities SCA ON SC.CriterionId = SCA.CriterionID 
                               WHERE SC.Description IN ('Reading Proficiency', 'Early Grade Reading Assessment') 
                               AND SC.DataYear = ?
                               ORDER BY SC.Description, SC.Grade, S.Name, SCA.Activity";

                    // Typed as Integer, so the text year is converted to a number when the command
                    // runs.
                    cmd.Parameters.Add("?", OleDbType.Integer).Value = ReportingYear;

                    // Opened only when closed, so a connection that is already open is reused.
                    if (cnnFrom.State != ConnectionState.Open)
                        cnnFrom.Open();

                    // Fill the datatable
                    using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                    {
                        da.Fill(dtMasterTask);
                    }

                    // 2. Perform TOTAL Validation
                    foreach (DataRow row in dtMasterTask.Rows)
                    {
                        string taskType = row["Description"].ToString();
                        string activity = row["Activity"].ToString();
                        string subjectName = row["SubjectName"].ToString();
                        // Convert.ToInt32 throws on a DBNull Grade or RawMark, and that exception
                        // leaves the method through the rethrow.
                        int grade = Convert.ToInt32(row["Grade"]);
                        int actualTotal = Convert.ToInt32(row["RawMark"]);

                        // -1 means no expected total is known; such rows are never reported.
                        int validMax = -1;

                        // Validate against EGRA rules
                        if (taskType == "Early Grade Reading Assessment" && grade >= 1 && grade <= 3)
                        {
                            validMax = GetEGRAExpected(activity, subjectName);
                        }
                        // Validate against Reading Proficiency rules
                        else if (taskType == "Reading Proficiency")
                        {
                            // Comprehension and Prosody total 3; Passage depends on the grade and
                            // the language group.
                            validMax = GetReadingProficiencyExpected(grade, activity, subjectName);
                        }

                        // Compare
                        if (validMax != -1 && actualTotal != validMax)
                        {
                            // Each mismatch adds a six-line block, so several can be shown
                            // together in one box.
                            taskFoundOutOfSync = true;
                            mismatches.AppendLine("Activity Totals Mismatch Found:");
                            mismatches.AppendLine($"   Task: {taskType} (Grade {grade})");
                            mismatches.AppendLine($"   Subject: {subjectName}");
                            mismatches.AppendLine($"   Activity: {activity}");
                            mismatches.AppendLine($"   Expected TOTAL: {validMax} | TOTAL Found: {actualTotal}");
                            mismatches.AppendLine("------------------------------------------------");
                        }
                    }

                    // 3. Display errors if out of sync
                    if (taskFoundOutOfSync)
                    {
                        MessageBox.Show(mismatches.ToString(),
                            "Warning: Activity Totals Have Been Changed",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);

                    }

                }
            }
            catch (Exception)
            { throw; }
            finally
            { if (cnnFrom.State == ConnectionState.Open) cnnFrom.Close(); }
        }



        // --- Helper Methods for Expected Totals ---

        private int GetEGRAExpected(string activity, string subject)
        {
            // Matching is exact and case-sensitive on the activity text. For example, Passage in
            // "Sesotho Home Language" gives 74, while Accuracy in any subject gives -1 and is
            // skipped.
            switch (activity)
            {
                case "Comprehension":
                    return 5;
                case "Sounds":
                    return 40;
                case "Words":
                    return 80;
                case "Passage":
                    if (subject == "Afrikaans Home Language") return 64;
                    if (subject == "IsiXhosa Home Language") return 53;
                    if (subject == "IsiZulu Home Language") return 56;
                    if (subject == "Sesotho Home Language") return 74;
                    if (subject == "Setswana Home Language") return 63;
                    // Checked after the exact names, so any subject containing English, Home or
                    // First Additional Language, expects 111.
                    if (subject.Contains("English")) return 111;
                    return -1; // Unknown passage subject
                default:
                    return -1; // Unknown activity (Accuracy, Fluency)
            }
        }

        /// <summary>
        /// Grade and language group pick the expected Passage total. Example: grade 5 Setswana
        /// contains "Setswana", so isAfrican gives 100; grade 6 IsiZulu matches no group and falls
        /// to 65; grade 7 English Home Language gives 180.
        /// </summary>
        private int GetReadingProficiencyExpected(int grade, string activity, string subject)
        {
            // Comprehension and Prosody are always 3, regardless of grade or subject
            if (activity == "Comprehension" || activity == "Prosody")
                return 3;

            // A subject fits at most one group: the first two compare exact names, the third
            // matches Sesotho or Setswana anywhere in the name, and none of the exact names
            // contains either word.
            bool isHomeLang = subject == "Afrikaans Home Language" || subject == "English Home Language";
            bool isFAL = subject == "Afrikaans First Additional Language" || subject == "English First Additional Language";
            bool isAfrican = subject.Contains("Sesotho") || subject.Contains("Setswana");

            switch (grade)
            {
                case 4:
                    if (isHomeLang) return 120;
                    if (isFAL) return 100;
                    if (isAfrican) return 80;
                    return 45; // Default for other languages (e.g., IsiZulu, IsiXhosa)

                case 5:
                    if (isHomeLang) return 140;
                    if (isFAL) return 120;
                    if (isAfrican) return 100;
                    return 55;

                case 6:
                    if (isHomeLang) return 160;
                    if (isFAL) return 140;
                    if (isAfrican) return 120;
                    return 65;

                case 7:
                    if (isHomeLang) return 180;
                    if (isFAL) return 160;
                    if (isAfrican) return 140;
                    return 75;

                default:
                    // Any grade outside 4 to 7 yields -1, so the row is not checked.
                    return -1; // Grade must be 4-7
            }
        }






    }
}
