/*
 * Runs the main form, passing it the command-line arguments, until it closes.
 */
using System;
using System.Windows.Forms;

namespace DashboardCola {
    static class Program {
        [STAThread]
        static void Main(string[] args) {
            Application.Run(new MainForm(args));
        }
    }
}
