using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ReadingProficiencyReport.Tests
{
    /// <summary>
    /// A sample school made the setup script's way, with the registry pointing at it; and the
    /// means to drive the program's forms as a person would.
    /// </summary>
    public abstract class SampleSchool : IDisposable
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));

        // One folder for every test: the program keeps the registry values it has read, so each
        // new sample school stands where the last one stood.
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "rpr-tests-school");
        protected readonly string Database;
        protected readonly List<Form> Forms = new List<Form>();

        protected SampleSchool()
        {
            Database = Run("bash", Path.Combine(Root, "stubs/sams/setup.sh") + " " + Folder).Trim();
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        }

        public void Dispose()
        {
            foreach (Form form in Forms)
                form.Dispose();
            Directory.Delete(Folder, true);
        }

        static string Run(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (Process process = Process.Start(start))
            {
                string output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(file + " failed: " + error);
                return output;
            }
        }

        /// <summary>
        /// Runs SQL on the sample database with the values bound to @p0, @p1 …, and gives the first
        /// column of the first row that it selects.
        /// </summary>
        protected object Sql(string sql, params object[] values)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + Database))
            using (SqliteCommand command = new SqliteCommand(sql, connection))
            {
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                connection.Open();
                return command.ExecuteScalar();
            }
        }

        protected T Show<T>(T form) where T : Form
        {
            Forms.Add(form);
            form.Show();
            Application.DoEvents();
            return form;
        }

        protected static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Runs the action while closing each modal window that it opens, and gives those windows.
        /// </summary>
        protected static List<Form> ClosingModals(Action action)
        {
            List<Form> closed = new List<Form>();
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    {
                        closed.Add(form);
                        form.Close();
                    }
                };
                timer.Start();
                action();
            }
            return closed;
        }

        /// <summary>What each modal window said: "caption: text" for a message box, else its title.</summary>
        protected static List<string> Said(List<Form> modals)
        {
            return modals.Select(form =>
            {
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                return text == null ? form.Text : form.Text + ": " + text.GetValue(form);
            }).ToList();
        }

        /// <summary>Lets the program's own message loop run until the condition holds.</summary>
        protected static void WaitFor(Func<bool> condition)
        {
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while (!condition() && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(condition(), "timed out");
        }
    }
}
