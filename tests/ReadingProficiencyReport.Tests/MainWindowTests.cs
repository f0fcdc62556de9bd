/*
 * Tests what Main shows and offers when it starts, and what its Browse and Exit buttons do. Each
 * test builds a fresh Main through Show, and reads its controls by name through Field. AddCriteria
 * seeds criteria rows, so start-up can be tested against different counts for the report year.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace ReadingProficiencyReport.Tests
{
    public class MainWindowTests : SampleSchool
    {
        /// <summary>
        /// Inserts count Term2 criteria for subject 1, grade 1. The recursive CTE yields the
        /// numbers 1 to count, one inserted row each.
        /// </summary>
        void AddCriteria(int count, int year)
        {
            Sql("WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < @p0) " +
                "INSERT INTO SubjectCriteria (Subjectid, Grade, DataYear, SubHeading, Description) " +
                "SELECT 1, 1, @p1, 'Term2', 'Early Grade Reading Assessment' FROM n;", count, year);
        }

        [Fact]
        public void StartShowsTheRegistryDatabaseAndOffersAddTasks()
        {
            Main main = Show(new Main());

            Assert.Equal("Reading Proficiency & EGRA Report (1.0)", main.Text);
            Assert.Equal(Database, Field<TextBox>(main, "txtBrowseDB").Text);
            Assert.True(Field<Button>(main, "btnAddTasks").Enabled);
            Assert.False(Field<Button>(main, "btnPrint").Enabled);
        }

        [Fact]
        public void StartOffersPrintOnlyWithExactly200CriteriaForTheReportYear()
        {
            // Criteria for another year must not count toward the report year.
            AddCriteria(200, 2025);
            Assert.False(Field<Button>(Show(new Main()), "btnPrint").Enabled);

            AddCriteria(200, 2026);
            Main main = Show(new Main());
            Assert.True(Field<Button>(main, "btnPrint").Enabled);
            Assert.False(Field<Button>(main, "btnAddTasks").Enabled);

            // A 201st criterion disables Print again, so the count must be exactly 200, not at
            // least 200.
            AddCriteria(1, 2026);
            Assert.False(Field<Button>(Show(new Main()), "btnPrint").Enabled);
        }

        [Fact]
        public void StartWithoutTheRegistryKeySaysSoAndGoesNoFurther()
        {
            // Removing the key leaves Main no database path to read.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\VB and VBA Program Settings\MivatiaEmis\Startup");
            List<Exception> errors = new List<Exception>();
            ThreadExceptionEventHandler thrown = (sender, e) => errors.Add(e.Exception);
            // Catches any exception the UI thread leaves unhandled, so a crash after the message
            // would fail the test. The handler is removed before asserting so it cannot outlive
            // the test.
            Application.ThreadException += thrown;

            var said = Said(ClosingModals(() => Show(new Main())));
            Application.ThreadException -= thrown;

            Assert.Equal(new[] { "No Database Path: The 'Database' value was not found in the SA-SAMS registry key." }, said);
            Assert.Empty(errors);
        }

        [Fact]
        public void CancellingBrowseKeepsTheRegistryDatabase()
        {
            Main main = Show(new Main());
            // The box is emptied first, so the assertion shows the registry path was put back
            // rather than merely kept.
            Field<TextBox>(main, "txtBrowseDB").Text = "";

            var said = Said(ClosingModals(Field<Button>(main, "btnBrowse").PerformClick));

            Assert.Single(said);
            Assert.Equal(Database, Field<TextBox>(main, "txtBrowseDB").Text);
            Assert.True(Field<Button>(main, "btnAddTasks").Enabled);
        }

        [Fact]
        public void ExitClosesTheProgram()
        {
            Main main = Show(new Main());

            Field<Button>(main, "btnExit").PerformClick();

            // Waits instead of asserting at once, since the form may hide only after the click
            // returns.
            WaitFor(() => !main.Visible);
        }
    }
}
