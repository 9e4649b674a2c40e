/*
 * Entry point that lets only one instance run through a named mutex, then sets up WinForms
 * rendering and the grid localization provider before running frmMain.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Telerik.WinControls.UI.Localization;

namespace DuplicatedFilesFinder
{
    internal static class Program
    {
        /// <summary>
        /// One instance at a time: a second start shows AlreadyRunning and ends.
        /// </summary>
        [STAThread]
        internal static void Main()
        {
            bool createdNew;

            // The using block holds the mutex until Application.Run returns, so the name stays
            // claimed for the whole session.
            using (Mutex mutex = new Mutex(true, "DuplicatedFilesFinder", out createdNew))
            {
                if (!createdNew)
                {
                    MessageBox.Show(enmMessageBox.AlreadyRunning.Localize(), Application.ProductName);
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                // Assigned before frmMain is constructed, so the grids created there already find
                // this provider.
                RadGridLocalizationProvider.CurrentProvider = new RadGridLocalizeProvider();

                Application.Run(new frmMain());
            }
        }
    }
}
