/*
 * Window that shows one of two Crystal reports for a grade and class, or for a learner query built
 * by the caller. On load it opens the caller's connection, fills a DataSet with learner activity
 * marks and the General_Info table, passes it to crFoundation or crIntermediate chosen by the
 * phase string, and sets a logo image parameter when the Settings table allows one.
 * LoadSchoolLogoSettings and GetEMISno close the shared connection when they finish, so each step
 * that queries it opens it again first.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;


namespace ReadingProficiencyReport
{
    public partial class frmReport : Form
    {
        /// <summary>
        /// Connection supplied by the caller; this form opens and closes it but does not dispose
        /// it.
        /// </summary>
        public OleDbConnection conn;

        /// <summary>
        /// "FoundationReport" or "IntermediateReport" selects the report; any other value loads
        /// none and the viewer stays empty.
        /// </summary>
        public string sReportPhase;

        public crFoundation rptFoundation;

        public crIntermediate rptIntermediate;

        /// <summary>
        /// Concatenated into the single-list query as a number.
        /// </summary>
        public int iGradeFilter;

        /// <summary>
        /// "All" is replaced by an empty string in getDS, so the LIKE pattern becomes "%%" and
        /// every class matches.
        /// </summary>
        public string sClassFilter;

        /// <summary>
        /// When true, getDS runs MultiLearnerCommand as given and ignores the grade and class
        /// filters.
        /// </summary>
        public bool isMultipleLeanersSlected;

        public string MultiLearnerCommand;

        /// <summary>
        /// Set by LoadSchoolLogoSettings alongside its return value.
        /// </summary>
        public bool vReportLoadPic;

        private Form frmPrintScreen = new Form();

    

        public frmReport(OleDbConnection _conn, string _sReportPhase, string _sClass, int _iGrade, string _MultiLearnerCommand, bool _isMultipleLeanersSlected)
        {
            InitializeComponent();

            conn = _conn;
            sReportPhase = _sReportPhase;
            sClassFilter = _sClass;
            iGradeFilter = _iGrade;
            isMultipleLeanersSlected = _isMultipleLeanersSlected;
            MultiLearnerCommand = _MultiLearnerCommand;

         
        }
        
        private void frmReport_Load(object sender, EventArgs e)
        {
         
            // Opened here for getDS; LoadSchoolLogoSettings closes it again, and the image lookup
            // reopens it as needed.
            if (conn.State == ConnectionState.Closed )
                conn.Open();

            switch (sReportPhase)
            {   
                case "FoundationReport":
                    rptFoundation = new crFoundation();

                    // Clears connections stored in the report so it reads only the DataSet passed
                    // next.
                    rptFoundation.DataSourceConnections.Clear();
                    rptFoundation.SetDataSource(getDS());
                    if (LoadSchoolLogoSettings()) SetReportImage(rptFoundation);
                               

                    crViewer.RefreshReport();
                    crViewer.ReportSource = rptFoundation;
                    crViewer.Zoom(100);
                    break;

                case "IntermediateReport":
                    rptIntermediate = new crIntermediate();

                    rptIntermediate.DataSourceConnections.Clear();
                    rptIntermediate.SetDataSource(getDS());
                    if (LoadSchoolLogoSettings()) SetReportImage(rptIntermediate);

                    crViewer.ReportSource = rptIntermediate;
                    crViewer.Zoom(100);
                    crViewer.RefreshReport();
                    break;

            }
            
            // Closed even when the phase matched no report.
            conn.Close();

        }
         
        /// <summary>
        /// Builds the report's DataSet: "Command_1" holds the learner rows and "General_Info" the
        /// school details, both read through the one command object.
        /// </summary>
        public DataSet getDS()
        {
            DataSet ds = new DataSet();
            OleDbDataAdapter da = new OleDbDataAdapter();
            OleDbCommand cmd = new OleDbCommand();

            cmd.Connection = conn;

            if (sClassFilter == "All")
                sClassFilter = "";

            if (!isMultipleLeanersSlected)
            {
                // The inner AllActivities query lists each learner's subject activities, limited
                // to seven activity names, with the activity's RawMark renamed Total; the outer
                // query left-joins learner marks, so an activity without a mark still gives a row
                // with null marks. Max(IIf(...)) folds Term2 and Term4 into one row per learner
                // and activity: 30 of 40 in Term2 and 35 of 40 in Term4 give Mark_Term2 30,
                // Total_Term2 40, Mark_Term4 35, Total_Term4 40.
                cmd.CommandText = "SELECT AllActivities.LearnerId,  Learner_Info.AccessionNo, Learner_Info.SName, Learner_Info.FName, AllActivities.Grade,  Classes.ClassName, AllActivities.Name, AllActivities.Subjectid, AllActivities.Activity, AllActivities.LanguageType, Max(IIf([SubHeading] = 'Term2', [RawMark])) AS Mark_Term2, Max(IIf([SubHeading] = 'Term2', [Total])) AS Total_Term2, Max(IIf([SubHeading] = 'Term4', [RawMark])) AS Mark_Term4, Max(IIf([SubHeading] = 'Term4', [Total])) AS Total_Term4 FROM ((Classes INNER JOIN Learner_Info ON Classes.ClassId = Learner_Info.Class) INNER JOIN(SELECT LearnerSubjects.LearnerId, Subjects.Name,  SubjectCriteria.Subjectid, SubjectCriteria.CriterionId, SubjectCriteria.Description, SubjectCriteria.Grade, SubjectCriteriaActivities.Activity, SubjectCriteriaActivities.ActivityID, SubjectCriteriaActivities.OffActivityID, SubjectCriteriaActivities.RawMark AS Total, SubjectCriteria.SubHeading, LearnerSubjects.LanguageType FROM ((Subjects INNER JOIN SubjectCriteria ON Subjects.Id = SubjectCriteria.Subjectid) INNER JOIN LearnerSubjects ON Subjects.Id = LearnerSubjects.SubjectId) INNER JOIN SubjectCriteriaActivities ON SubjectCriteria.CriterionId = SubjectCriteriaActivities.CriterionID GROUP BY LearnerSubjects.LearnerId, Subjects.Name, SubjectCriteria.Subjectid, SubjectCriteria.CriterionId, SubjectCriteria.Description, SubjectCriteria.Grade, SubjectCriteriaActivities.Activity, SubjectCriteriaActivities.ActivityID, SubjectCriteriaActivities.OffActivityID, SubjectCriteriaActivities.RawMark, SubjectCriteria.SubHeading, LearnerSubjects.LanguageType HAVING (((SubjectCriteriaActivities.Activity) = 'Comprehension' OR(SubjectCriteriaActivities.Activity) = 'Passage' OR(SubjectCriteriaActivities.Activity) = 'sounds' OR(SubjectCriteriaActivities.Activity) = 'words' OR(SubjectCriteriaActivities.Activity) = 'accuracy' OR(SubjectCriteriaActivities.Activity) = 'fluency' OR(SubjectCriteriaActivities.Activity) = 'prosody'))) AS AllActivities ON Learner_Info.ID = AllActivities.LearnerId) LEFT JOIN LearnerCassActivities ON(AllActivities.ActivityID = LearnerCassActivities.ActivityID) AND(AllActivities.LearnerId = LearnerCassActivities.LearnerId) AND(AllActivities.CriterionId = LearnerCassActivities.CriterionID) WHERE (((AllActivities.Grade)=" + iGradeFilter + ") AND ((Classes.ClassName) LIKE ?)) GROUP BY AllActivities.LearnerId, Learner_Info.AccessionNo, Learner_Info.SName, Learner_Info.FName, AllActivities.Grade, Classes.ClassName, AllActivities.Name, AllActivities.Subjectid, AllActivities.Activity, AllActivities.LanguageType";
                // Binds the single ? in the LIKE clause; the grade is already in the text.
                cmd.Parameters.AddWithValue("?", "%" + sClassFilter + "%");
            }
            else
                cmd.CommandText = MultiLearnerCommand;



            da.SelectCommand = cmd;
            da.Fill(ds, "Command_1");

            cmd.CommandText = "Select * from General_Info";
            // The class parameter is removed so the General_Info query runs without an unused
            // parameter.
            cmd.Parameters.Clear();
            da.SelectCommand = cmd;
            da.Fill(ds, "General_Info");

            return ds;

        }

        /// <summary>
        /// Returns true only when the first Settings row has Reports "Yes", Statusi "S" and a
        /// non-empty IPicture; an empty table, any other value, or a database error gives false,
        /// the error being shown in a message box. The connection is closed on exit.
        /// </summary>
        private bool LoadSchoolLogoSettings()
        {
            OleDbDataReader reader_1 = null;
            vReportLoadPic = false;

            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                OleDbCommand command_1 = new OleDbCommand("SELECT Reports, Statusi, IPicture, LearnerPhoto, LearnerPhotographFolder FROM Settings", conn);

                reader_1 = command_1.ExecuteReader();

                if (reader_1.HasRows == true && reader_1.Read())
                {
                    if (reader_1["Reports"] != DBNull.Value && reader_1["Reports"].ToString() == "Yes")
                    {
                        if (reader_1["Statusi"] != DBNull.Value && reader_1["Statusi"].ToString() == "S")
                        {                            
                            // A DBNull IPicture converts to an empty string, so it also gives
                            // false.
                            if (reader_1["Statusi"] != DBNull.Value && !string.IsNullOrEmpty(reader_1["IPicture"].ToString()))
                                return vReportLoadPic = true;

                        }
                    }
                }

                return vReportLoadPic;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Database Error");
                return vReportLoadPic;
            }
            finally
            {
                reader_1?.Close();
                conn.Close();
            }
        }



        /// <summary>
        /// Sets the report parameter ImagePathParameter to the logo file path when that file
        /// exists, otherwise to an empty string, so the parameter is given a value in both cases.
        /// </summary>
        public void SetReportImage(CrystalDecisions.CrystalReports.Engine.ReportDocument  reportDocument)
        {
            // Get the image path from the registry
            string imagePath = GetImagePathSAMSFolder();

            // Ensure path exists or set a default
            if (!string.IsNullOrEmpty(imagePath) && System.IO.File.Exists(imagePath))
            {
                reportDocument.SetParameterValue("ImagePathParameter", imagePath);
            }
            else
            {
                // If image not found, pass an empty value
                reportDocument.SetParameterValue("ImagePathParameter", "");
                System.Console.WriteLine("Warning: Image path not found in Registry or file does not exist.");
            }
             
        }


        /// <summary>
        /// Takes the folder of the registry value SASAMSInterfacePath and appends the Emis value
        /// and "_Picture.bmp"; returns null when the key or value is missing. When no Emis value is
        /// found, the file name is just "_Picture.bmp".
        /// </summary>
        private string GetImagePathSAMSFolder()
        {


            Microsoft.Win32.RegistryKey rk = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\VB and VBA Program Settings\\MivatiaEmis\\Startup", false); // false for read-only


            if (rk != null)
            {
                string keyValue = rk.GetValue("SASAMSInterfacePath") as string;
                rk.Close();
                if (!string.IsNullOrEmpty(keyValue))
                {
                    // Extract folder path
                    string folderPath = System.IO.Path.GetDirectoryName(keyValue);

                    // Construct the final file path (e.g., "D:\AppBase\EMIS_Images\ATP_Picture.bmp")
                    return System.IO.Path.Combine(folderPath, GetEMISno() + "_Picture.bmp");
                }
            }
            return null;
        }


        /// <summary>
        /// Returns the Emis column of the first General_info row, or an empty string when there are
        /// no rows or the query fails; the connection is closed afterwards.
        /// </summary>
        private string GetEMISno()
        {
            string vEMIS = "";
            try
            {
                if (conn.State == ConnectionState.Closed)
                    conn.Open();

                OleDbCommand command_1 = new OleDbCommand("Select * FROM General_info", conn);

                OleDbDataReader reader_1 = command_1.ExecuteReader();

                if (reader_1.HasRows == true && reader_1.Read())
                {
                    vEMIS = reader_1["Emis"].ToString();
                    reader_1.Close();
                    return vEMIS;
                }

                reader_1.Close();

                return vEMIS;

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Database Error");
                return vEMIS;
            }
            finally
            {
                conn.Close();
            }
        }



    }
}
