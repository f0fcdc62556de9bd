/*
 * Tests the print screen opened from Main and the report forms it produces. The constructor seeds
 * the year's tasks and two terms of Passage marks for learner 10, then shows Main.
 * OpenPrintScreen, Choose and ListLearners drive the combo boxes and Go button. Tick and
 * PrintReport select learners and open the report. Report builds a report form directly, and Rows
 * and LearnerIds read the data set the report was given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ReadingProficiencyReport.Tests
{
    public class PrintScreenAndReportTests : SampleSchool
    {
        readonly Main main;

        public PrintScreenAndReportTests()
        {
            // The year's tasks, and Passage marks for both terms for learner 10 (4A, Afrikaans
            // Home Language).
            Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddingTasks.txt")) +
                "INSERT INTO LearnerCassActivities (LearnerId, CriterionID, ActivityID, RawMark) " +
                "SELECT 10, A.CriterionID, A.ActivityID, IIf(C.SubHeading = 'Term2', 30, 35) FROM SubjectCriteria C " +
                "JOIN SubjectCriteriaActivities A ON A.CriterionID = C.CriterionId JOIN Subjects S ON S.Id = C.Subjectid " +
                "WHERE C.Grade = 4 AND S.Name = 'Afrikaans Home Language (IS)' AND A.Activity = 'Passage';");
            main = Show(new Main());
        }

        frmPrint OpenPrintScreen()
        {
            ClosingModals(Field<Button>(main, "btnPrint").PerformClick);
            // Exactly one visible print form must exist after Print. It is added to Forms with the
            // other forms the fixture holds.
            frmPrint print = Application.OpenForms.OfType<frmPrint>().Single(form => form.Visible);
            Forms.Add(print);
            return print;
        }

        static void Choose(frmPrint print, string grade, string className = null, string cycle = null)
        {
            // Each value is set as the selected item, so it must match an entry in the box
            // exactly.
            Field<ComboBox>(print, "cbxGrade").SelectedItem = grade;
            if (className != null)
                Field<ComboBox>(print, "cbxClass").SelectedItem = className;
            if (cycle != null)
                Field<ComboBox>(print, "cbxCycle").SelectedItem = cycle;
        }

        frmPrint ListLearners(string grade, string className, string cycle)
        {
            frmPrint print = OpenPrintScreen();
            Choose(print, grade, className, cycle);
            Field<Button>(print, "btnGo").PerformClick();
            return print;
        }

        static IEnumerable<DataGridViewRow> Learners(frmPrint print)
        {
            return Field<DataGridView>(print, "gridLearners").Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow);
        }

        static void Tick(frmPrint print, params int[] ids)
        {
            // The third cell holds the learner id and the first cell the tick box.
            foreach (DataGridViewRow row in Learners(print).Where(row => ids.Contains(Convert.ToInt32(row.Cells[2].Value))))
                row.Cells[0].Value = true;
        }

        /// <summary>Presses Print Report and gives the report window that it opened.</summary>
        static frmReport PrintReport(frmPrint print)
        {
            // Of the forms that came up during the click, exactly one must be a report form.
            return ClosingModals(Field<Button>(print, "btnPrintReport").PerformClick).OfType<frmReport>().Single();
        }

        frmReport Report(string phase, string className, int grade)
        {
            // Uses Main's connection, so the report reads the same seeded database as the screens.
            frmReport report = new frmReport(main.cnnFrom, phase, className, grade, "", false);
            Show(report);
            return report;
        }

        static DataTable Rows(frmReport report, string table = "Command_1")
        {
            // Reads the intermediate report when it exists, otherwise the foundation one. The
            // Command_1 table is taken by default.
            return ((CrystalDecisions.CrystalReports.Engine.ReportDocument)report.rptIntermediate ?? report.rptFoundation).DataSource.Tables[table];
        }

        static int[] LearnerIds(DataTable rows)
        {
            // A learner has a row per activity, so ids are made distinct and sorted before
            // comparing.
            return rows.Rows.Cast<DataRow>().Select(row => Convert.ToInt32(row["LearnerId"])).Distinct().OrderBy(id => id).ToArray();
        }

        [Fact]
        public void OpensWithTheYearsSinceReportYearAndTheSchoolsGrades()
        {
            frmPrint print = OpenPrintScreen();

            // Range starts at the report year, and its count is the current year minus the year
            // before it. That gives one entry per year through the current year, and Reverse puts
            // the newest first.
            Assert.Equal(Enumerable.Range(2026, DateTime.Now.Year - 2025).Reverse().Cast<object>(), Field<ComboBox>(print, "cbxYear").Items.Cast<object>());
            Assert.Equal(Enumerable.Range(1, 7).Select(grade => "Grade " + grade), Field<ComboBox>(print, "cbxGrade").Items.Cast<string>());
        }

        [Fact]
        public void ChoosingAGradeListsItsClassesAndItsPhasesCycles()
        {
            frmPrint print = OpenPrintScreen();

            Choose(print, "Grade 4");
            Assert.Equal(new[] { "All", "4A", "4B" }, Field<ComboBox>(print, "cbxClass").Items.Cast<string>());
            // Grade 4 falls in the Intermediate phase and grade 7 in the Senior phase, with one
            // cycle per term.
            Assert.Equal(new[] { "Term2 : Intermediate", "Term4 : Intermediate" }, Field<ComboBox>(print, "cbxCycle").Items.Cast<string>());

            Choose(print, "Grade 7");
            Assert.Equal(new[] { "Term2 : Senior", "Term4 : Senior" }, Field<ComboBox>(print, "cbxCycle").Items.Cast<string>());
        }

        [Fact]
        public void ASchoolWithOneGradeListsItsClassesAndCyclesToo()
        {
            // Keeps only grade 4 classes, so the grade list has a single entry.
            Sql("DELETE FROM Classes WHERE Grade <> 4;");
            frmPrint print = OpenPrintScreen();

            Choose(print, "Grade 4");

            Assert.Equal(new[] { "All", "4A", "4B" }, Field<ComboBox>(print, "cbxClass").Items.Cast<string>());
            Assert.Equal(new[] { "Term2 : Intermediate", "Term4 : Intermediate" }, Field<ComboBox>(print, "cbxCycle").Items.Cast<string>());
        }

        [Fact]
        public void GoListsTheClassesCurrentLearners()
        {
            frmPrint print = ListLearners("Grade 4", "4A", "Term2 : Intermediate");

            Assert.Equal(new[] { "Baloyi, Tsakani", "Khumalo, Zanele", "Venter, Pieter" }, Learners(print).Select(row => row.Cells[1].Value));
            Assert.Equal("3", Field<TextBox>(print, "txtTotLearners").Text);
        }

        [Fact]
        public void GoWithAllClassesListsTheWholeGradesCurrentLearners()
        {
            frmPrint print = ListLearners("Grade 4", "All", "Term2 : Intermediate");

            // The grid's order is not id order, so the expected ids are listed as shown.
            Assert.Equal(new[] { 12, 11, 14, 15, 10 }, Learners(print).Select(row => Convert.ToInt32(row.Cells[2].Value)));
        }

        [Fact]
        public void GoAndPrintReportWithASelectionMissingAskForAllSelections()
        {
            frmPrint print = OpenPrintScreen();
            Field<ComboBox>(print, "cbxYear").SelectedIndex = -1;

            Assert.Equal(new[] { "Validation Error: Please make all selections" }, Said(ClosingModals(Field<Button>(print, "btnPrintReport").PerformClick)));
            Choose(print, "Grade 2");
            Assert.Equal(new[] { "Validation Error: Please make all selections" }, Said(ClosingModals(Field<Button>(print, "btnGo").PerformClick)));
            // Year and cycle are flagged yellow while grade and class are not, after a grade was
            // chosen and year cleared.
            Assert.Equal(new[] { true, false, false, true }, new[] { "cbxYear", "cbxGrade", "cbxClass", "cbxCycle" }.Select(box => Field<ComboBox>(print, box).BackColor == System.Drawing.Color.Yellow));
        }

        [Fact]
        public void TickingSelectAllAndSelectNoneKeepTheCountAndTheFilter()
        {
            frmPrint print = ListLearners("Grade 4", "4A", "Term2 : Intermediate");

            // Ticking one of three learners gives a count of 1 and switches to the
            // multiple-learners choice.
            Tick(print, 11);
            Assert.Equal("1", Field<TextBox>(print, "txtSelLearners").Text);
            Assert.True(Field<RadioButton>(print, "radMultiLearners").Checked);

            // Select All ticks all three and returns to the whole-class choice. Clearing keeps
            // that choice with a count of 0.
            Field<Button>(print, "btnAll").PerformClick();
            Assert.Equal("3", Field<TextBox>(print, "txtSelLearners").Text);
            Assert.True(Field<RadioButton>(print, "radWClass").Checked);

            Field<Button>(print, "btnClear").PerformClick();
            Assert.Equal("0", Field<TextBox>(print, "txtSelLearners").Text);
            Assert.True(Field<RadioButton>(print, "radWClass").Checked);
        }

        [Fact]
        public void PrintReportForAWholeFoundationClassShowsTheEgraReport()
        {
            frmReport report = PrintReport(ListLearners("Grade 1", "1A", "Term4 : Foundation"));

            Assert.Equal("Early Grade Reading Assessment Report", report.Text);
            Assert.Null(report.rptIntermediate);
            Assert.Same(report.rptFoundation, Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(report, "crViewer").ReportSource);
            // Class 1A holds learners 2 and 3, and the school's info travels in a separate table.
            Assert.Equal(new[] { 2, 3 }, LearnerIds(Rows(report)));
            Assert.Equal("500123456", Rows(report, "General_Info").Rows[0]["Emis"]);
        }

        [Fact]
        public void PrintReportForTickedLearnersShowsTheReadingProficiencyReportOfThoseAlone()
        {
            frmPrint print = ListLearners("Grade 4", "4A", "Term4 : Intermediate");
            Tick(print, 10, 12);

            frmReport report = PrintReport(print);

            Assert.Equal("Reading Proficiency Report", report.Text);
            Assert.Same(report.rptIntermediate, Field<CrystalDecisions.Windows.Forms.CrystalReportViewer>(report, "crViewer").ReportSource);
            // Only the two ticked learners reach the report, not the class's third.
            Assert.Equal(new[] { 10, 12 }, LearnerIds(Rows(report)));
        }

        [Fact]
        public void DoneEndsTheProgram()
        {
            frmPrint print = OpenPrintScreen();

            Field<Button>(print, "btnExit").PerformClick();

            WaitFor(() => !print.Visible);
        }

        [Fact]
        public void TheTickedLearnersCommandHoldsOnlyTheTickedIds()
        {
            frmPrint print = ListLearners("Grade 4", "4A", "Term2 : Intermediate");
            // With nothing ticked the command text is empty.
            Assert.Equal("", print.getSelectedLearnersPrintReport(4, "4A"));

            Tick(print, 11);

            Assert.Contains("AND (AllActivities.LearnerId IN (11)))", print.getSelectedLearnersPrintReport(4, "4A"));
        }

        [Fact]
        public void TheReportsClassFilterTakesOneClassOrAll()
        {
            Assert.Equal(new[] { 14, 15 }, LearnerIds(Rows(Report("IntermediateReport", "4B", 4))));
            // The whole grade also holds learners outside 10 to 15, so the ids are intersected
            // with that range before comparing.
            Assert.Equal(new[] { 10, 11, 12, 13, 14, 15 }, LearnerIds(Rows(Report("IntermediateReport", "All", 4))).Intersect(Enumerable.Range(10, 6)));
        }

        [Fact]
        public void TheReportFoldsBothTermsIntoOneRowAndKeepsActivitiesWithoutMarks()
        {
            DataRow[] rows = Rows(Report("IntermediateReport", "4A", 4)).Select("LearnerId = 10 AND Name = 'Afrikaans Home Language (IS)'");

            DataRow passage = rows.Single(row => (string)row["Activity"] == "Passage");
            // The Passage row holds both terms side by side: marks 30 and 35 from the seed, each
            // out of 120.
            Assert.Equal(new long[] { 30, 120, 35, 120 }, new[] { "Mark_Term2", "Total_Term2", "Mark_Term4", "Total_Term4" }.Select(column => Convert.ToInt64(passage[column])));
            DataRow comprehension = rows.Single(row => (string)row["Activity"] == "Comprehension");
            // Comprehension has no seeded marks, yet its row stays with a null mark and its total
            // of 3.
            Assert.Equal(DBNull.Value, comprehension["Mark_Term2"]);
            Assert.Equal(3L, Convert.ToInt64(comprehension["Total_Term4"]));
        }

        [Fact]
        public void TheReportGetsTheSchoolsPictureWhereItStandsAndTheSettingsAllowIt()
        {
            string picture = Path.Combine(Folder, "500123456_Picture.bmp");
            Assert.Equal(picture, Report("FoundationReport", "1A", 1).rptFoundation.ParameterValues["ImagePathParameter"]);

            // Once the picture file is gone the parameter is set to an empty string.
            File.Delete(picture);
            Assert.Equal("", Report("FoundationReport", "1A", 1).rptFoundation.ParameterValues["ImagePathParameter"]);

            Sql("UPDATE Settings SET Reports = 'No';");
            // With reports turned off in Settings the parameter is not set at all.
            Assert.False(Report("FoundationReport", "1A", 1).rptFoundation.ParameterValues.ContainsKey("ImagePathParameter"));
        }
    }
}
