/*
 * Tests that the Add Tasks button writes the year's tasks and what Print checks afterwards.
 * AddTasks presses the button on a shown Main and keeps the messages it raised. ChangeTotal then
 * edits a Term2 total in the database, and PrintLearnerReport presses Print on a fresh Main, so
 * each print starts from what is stored. The theories at the end call Main's private
 * expected-total rules by reflection. A rule result of -1 stands for a case that has no expected
 * total.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ReadingProficiencyReport.Tests
{
    public class AddTasksAndTotalsCheckTests : SampleSchool
    {
        /// <summary>
        /// Gives back the strings that Said reports for whatever modals opened during the click.
        /// </summary>
        List<string> AddTasks(Main main)
        {
            return Said(ClosingModals(() =>
            {
                Field<Button>(main, "btnAddTasks").PerformClick();
                // Add Tasks may return before its work ends, so the test waits until the loading
                // picture hides before reading messages or the database.
                WaitFor(() => !Field<PictureBox>(main, "pbxLoading").Visible);
            }));
        }

        /// <summary>
        /// Opens a new Main rather than reusing the one that added tasks, so the check runs against
        /// the tasks as stored.
        /// </summary>
        List<string> PrintLearnerReport()
        {
            Main main = Show(new Main());
            List<string> said = Said(ClosingModals(Field<Button>(main, "btnPrint").PerformClick));
            // Print is expected to hide Main and leave exactly one visible print form, which is
            // handed to Forms.
            Assert.False(main.Visible);
            Forms.AddRange(Application.OpenForms.OfType<frmPrint>().Where(form => form.Visible));
            Assert.Single(Application.OpenForms.OfType<frmPrint>(), form => form.Visible);
            return said;
        }

        /// <summary>
        /// Parameters bind in order as total, activity, grade, subject. The LIKE pattern is the
        /// subject followed by " (%". For example, "Afrikaans Home Language" matches a stored
        /// "Afrikaans Home Language (IS)" but not a name without the bracket. Only Term2 criteria
        /// for that grade are changed.
        /// </summary>
        void ChangeTotal(string activity, int grade, string subject, int total)
        {
            Sql("UPDATE SubjectCriteriaActivities SET RawMark = @p0 WHERE Activity = @p1 AND CriterionID IN " +
                "(SELECT CriterionId FROM SubjectCriteria C JOIN Subjects S ON C.Subjectid = S.Id WHERE C.Grade = @p2 " +
                "AND C.SubHeading = 'Term2' AND S.Name LIKE @p3 || ' (%');", total, activity, grade, subject);
        }

        [Fact]
        public void AddTasksWritesTheYearsTasksAndOffersPrint()
        {
            Main main = Show(new Main());

            List<string> said = AddTasks(main);

            Assert.Equal(new[] { "Complete: The tasks where successfully added.\n\nPlease go to SA-SAMS on 12.3.11 to see your added tasks.\n\nThank you!!!" }, said);
            // Shows 72 assessment criteria plus 128 reading proficiency criteria, 200 in all. That
            // is the count the start-up test needs before it offers Print.
            Assert.Equal("72|128", Sql("SELECT SUM(Description = 'Early Grade Reading Assessment') || '|' || SUM(Description = 'Reading Proficiency') FROM SubjectCriteria WHERE DataYear = 2026;"));
            // Grades 1 to 3 carry 432 activities and grades 4 and up carry 384.
            Assert.Equal("432|384", Sql("SELECT SUM(C.Grade <= 3) || '|' || SUM(C.Grade >= 4) FROM SubjectCriteriaActivities A JOIN SubjectCriteria C ON A.CriterionID = C.CriterionId;"));
            Assert.True(main.IsTasksAdded());
            Assert.True(Field<Button>(main, "btnPrint").Enabled);
            Assert.False(Field<Button>(main, "btnAddTasks").Enabled);
        }

        [Fact]
        public void AddTasksOnADatabaseWithoutTheTablesSaysSoAndStillOffersPrint()
        {
            Main main = Show(new Main());
            // Dropping both tables makes the insert fail, which must produce the error message
            // rather than an exception.
            Sql("DROP TABLE SubjectCriteria; DROP TABLE SubjectCriteriaActivities;");

            List<string> said = AddTasks(main);

            Assert.Equal(new[] { "Error: There was an error adding tasks.\n\nPlease contact the administrator." }, said);
            Assert.True(Field<Button>(main, "btnPrint").Enabled);
            Assert.False(Field<Button>(main, "btnAddTasks").Enabled);
        }

        [Fact]
        public void PrintRightAfterAddTasksWarnsOfNothingAndOpensThePrintScreen()
        {
            AddTasks(Show(new Main()));

            Assert.Empty(PrintLearnerReport());
        }

        [Fact]
        public void PrintNamesEveryChangedTotalInOneWarningAndStillOpensThePrintScreen()
        {
            AddTasks(Show(new Main()));
            ChangeTotal("Sounds", 1, "Afrikaans Home Language", 41);
            ChangeTotal("Passage", 5, "English First Additional Language", 99);

            // Line endings are made "\n" so the Contains checks hold whatever newline the message
            // uses.
            string warning = Assert.Single(PrintLearnerReport()).Replace("\r\n", "\n");

            Assert.StartsWith("Warning: Activity Totals Have Been Changed: ", warning);
            // Expected 40 against 41 found. Both changed totals must appear in the single warning.
            Assert.Contains("Task: Early Grade Reading Assessment (Grade 1)\n   Subject: Afrikaans Home Language\n   Activity: Sounds\n   Expected TOTAL: 40 | TOTAL Found: 41", warning);
            Assert.Contains("Task: Reading Proficiency (Grade 5)\n   Subject: English First Additional Language\n   Activity: Passage\n   Expected TOTAL: 120 | TOTAL Found: 99", warning);
        }

        [Fact]
        public void ActivitiesAndLanguagesWithNoExpectedTotalAreNeverReported()
        {
            AddTasks(Show(new Main()));
            ChangeTotal("Accuracy", 2, "IsiZulu Home Language", 1);
            ChangeTotal("Passage", 3, "Sepedi Home Language", 1);

            Assert.Empty(PrintLearnerReport());
        }

        [Fact]
        public void ASubjectNameWithoutABracketIsCheckedByItsWholeName()
        {
            AddTasks(Show(new Main()));
            Sql("UPDATE Subjects SET Name = 'English Home Language' WHERE Name = 'English Home Language (IS)';");

            // With the bracket gone, the subject must still be matched by its whole name, so the
            // unchanged totals raise no warning.
            Assert.Empty(PrintLearnerReport());
        }

        [Theory]
        [InlineData("Passage", "Afrikaans Home Language", 64)]
        [InlineData("Passage", "IsiXhosa Home Language", 53)]
        [InlineData("Passage", "IsiZulu Home Language", 56)]
        [InlineData("Passage", "Sesotho Home Language", 74)]
        [InlineData("Passage", "Setswana Home Language", 63)]
        [InlineData("Passage", "English First Additional Language", 111)]
        [InlineData("Passage", "Tshivenda Home Language", -1)]
        [InlineData("Sounds", "Sepedi Home Language", 40)]
        [InlineData("Words", "Sepedi Home Language", 80)]
        [InlineData("Comprehension", "Sepedi Home Language", 5)]
        [InlineData("Fluency", "English Home Language", -1)]
        public void EgraTotals(string activity, string subject, int expected)
        {
            Assert.Equal(expected, Expected("GetEGRAExpected", activity, subject));
        }

        [Theory]
        [InlineData(4, "Passage", "English Home Language", 120)]
        [InlineData(5, "Passage", "Afrikaans First Additional Language", 120)]
        [InlineData(6, "Passage", "Setswana First Additional Language", 120)]
        [InlineData(7, "Passage", "IsiZulu Home Language", 75)]
        [InlineData(7, "Prosody", "IsiZulu Home Language", 3)]
        [InlineData(3, "Passage", "English Home Language", -1)]
        public void ReadingProficiencyTotals(int grade, string activity, string subject, int expected)
        {
            Assert.Equal(expected, Expected("GetReadingProficiencyExpected", grade, activity, subject));
        }

        /// <summary>
        /// Invokes a private instance method of Main by name and casts its result to int. The using
        /// disposes the Main built for the call.
        /// </summary>
        static int Expected(string rule, params object[] arguments)
        {
            using (Main main = new Main())
                return (int)typeof(Main).GetMethod(rule, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, arguments);
        }
    }
}
