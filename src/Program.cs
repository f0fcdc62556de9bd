/*
 * Starts the program by running the Main form's message loop.
 */
using System;
using System.Windows.Forms;

namespace ReadingProficiencyReport
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new Main());
        }
    }
}
