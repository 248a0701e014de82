/*
 * Works out the installed version and opens the update window, then always ends the process. With
 * no arguments it reads the version pair from ver.txt beside the executable and uses fixed product
 * values. With two arguments it reads the same file but passes both arguments on. With six, every
 * constructor value comes from the command line. Any exception is shown in a message box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.Security.Cryptography;
using System.IO;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Globalization;

namespace SmartUpdater
{
    static class Program
    {
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                // Process-wide network settings applied before any request; a failure here is
                // swallowed so the updater still starts.
                ServicePointManager.Expect100Continue = true;  
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                ServicePointManager.DefaultConnectionLimit = 9999;
            }
            catch
            {
            }

			try
			{
				if (args.Length == 0)
				{
					string file = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ver.txt";
					if (File.Exists(file))
					{
						// Blank lines are dropped, so the first non-empty line holds the values,
						// e.g. "2.5,3" gives ver 2.5 and patchVer 3; a line without a comma throws
						// and lands in the catch below.
						string[] data = File.ReadAllText(file).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
						if (data.Length == 0)
							MessageBox.Show("Local version file is empty. Kindly call customer care...");
						else
						{
							double ver = Convert.ToDouble(data[0].Split(',')[0], CultureInfo.InvariantCulture);
							double patchVer = Convert.ToDouble(data[0].Split(',')[1], CultureInfo.InvariantCulture);
							Application.Run(new FrmAutoUpdater(ver, patchVer, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Updates", "stax", "", "wsp1.exe"));
						}

					}
					else
					{
						// Without ver.txt, only a folder whose lowercased path contains "smarttax"
						// starts at version 1.00 with a second value of 0.
						if(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location).ToLower().Contains("smarttax"))
							Application.Run(new FrmAutoUpdater(1.00, 0, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Updates", "stax", "", "wsp1.exe"));
						else
						{
							MessageBox.Show("Invalid folder: " + Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)) ;
						}
					}
				}
				else if (args.Length == 2)
				{
					string file = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\ver.txt";
					if (File.Exists(file))
					{
						string[] data = File.ReadAllText(file).Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
						if (data.Length == 0)
							MessageBox.Show("Local version file is empty. Kindly call customer care...");
						else
						{
							double ver = Convert.ToDouble(data[0].Split(',')[0], CultureInfo.InvariantCulture);
							double patchVer = Convert.ToDouble(data[0].Split(',')[1], CultureInfo.InvariantCulture);
							Application.Run(new FrmAutoUpdater(ver, patchVer, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Updates", args[0], args[1], "wsp1.exe"));
						}

					}
					else
					{
						Application.Run(new FrmAutoUpdater(1.00, 0, Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\Updates", args[0], args[1], "wsp1.exe"));
					}
				}
				else if (args.Length == 6)
				{
					// Six arguments map one-to-one onto the constructor, the first two parsed as
					// numbers.
					Application.Run(new FrmAutoUpdater(Convert.ToDouble(args[0]), Convert.ToDouble(args[1]), args[2], args[3], args[4], args[5]));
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
				// Runs after the window closes or any message box, ending the process with exit
				// code 0 whatever happened.
				Environment.Exit(0);
			}
		}
	}
}
