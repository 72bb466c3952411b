/*
 * Runs main_window in a message loop on an STA thread until the window closes.
 */
using System;
using System.Windows.Forms;

namespace OpenEtnaFlasher.NET
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new main_window());
        }
    }
}
