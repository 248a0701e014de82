/*
 * Entry point that applies the DevExpress skin settings, then opens the update window with the
 * host's arguments: a version parsed as a double, three strings and an optional fifth string that
 * defaults to empty.
 */
using System;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;

namespace SmartUpdater
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            BonusSkins.Register();
            SkinManager.EnableFormSkins();
            UserLookAndFeel.Default.SetSkinStyle("DevExpress Style");
            try
            {
                // With four arguments the fifth value is empty; any other count only shows a
                // message.
                if (args.Length == 4)
                {
                    // Application startup 
                    Application.Run(new FrmAutoUpdater(Convert.ToDouble(args[0]), args[1], args[2], args[3], ""));

                }
                else if (args.Length == 5)
                {
                    Application.Run(new FrmAutoUpdater(Convert.ToDouble(args[0]), args[1], args[2], args[3], args[4]));
                }
                else
                {
                    MessageBox.Show("Pl update using the software...");
               }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error in Updater: " + ex.Message);
            }
            finally
            {
                // Runs after the window closes or startup throws, so the process always ends with
                // exit code 0.
                Environment.Exit(0);
            }

        }
    }
}
