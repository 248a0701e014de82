/*
 * Runs the updater executable end to end through Harness. Each test serves update-info and
 * download files at URLs, starts the program with its arguments, answers its dialogs, and waits
 * for it to end with Harness.Ends. It then checks the request log and the files left in the
 * install folder or on the server share. Files must be served before Start, because the program
 * fetches them as soon as it runs.
 */
using System.IO;
using Xunit;

namespace SmartUpdater.Tests
{
    // The jobs of the DevExpress updater, run as a user would against the stand-in server:
    // <exe> <version> <updateFolder> <product> <regkey> [serverName].
    public class XtraTests
    {
        const string Exe = "SmartUpdater.Xtra.exe";
        const string Main = "www.updates-main.example";
        const string Mirror = "www.updates-mirror.example";

        // The update-info file: version, link, file name, size, notes.
        static string Info(string version, string file)
        {
            // Builds five CRLF-separated lines. For example, Info("2.0", "gst.zip") gives "2.0",
            // the main host's /downloads/gst.zip link, "gst.zip", "100" and "What is new". The
            // size line is always 100, whatever is later served at the link.
            return version + "\r\nhttp://" + Main + "/downloads/" + file + "\r\n" + file + "\r\n100\r\nWhat is new\r\n";
        }

        // A server name whose share \\<server>\SmartGst Updates maps, under MONO_IOMAP, to a
        // folder of this run.
        static string Server(Harness h, out string share)
        {
            // Trims the leading slash so the path can be used as a server name. Prefixing "/"
            // again gives the share path: an install at /tmp/run/install yields server
            // "tmp/run/server" and share "/tmp/run/server/SmartGst Updates".
            string server = Path.Combine(Path.GetDirectoryName(h.Install), "server").TrimStart('/');
            share = "/" + server + "/SmartGst Updates";
            Directory.CreateDirectory(share);
            return server;
        }

        [Fact]
        public void StartShowsTheWindowAndReportsTheInstalledVersionAtOnce()
        {
            using (Harness h = new Harness("SmartUpdater.Xtra"))
            {
                // Only the version and folder are passed, without product and key. The run needs
                // one answered dialog to end and must not record a version.
                var wrongCount = h.Start(Exe, "1.5", h.InstallFile("Updates"));
                h.Answer();
                Harness.Ends(wrongCount);
                Assert.DoesNotContain("UpdateVersion", h.Log);

                // The window check is followed by Cancel, yet the version is still logged, so it
                // is reported before any update step.
                var program = h.Start(Exe, "1.5", h.InstallFile("Updates"), "sgst", "KB1");
                h.Answer();
                Assert.True(h.WindowShown("Auto Updater"));
                h.Answer("Cancel");
                Harness.Ends(program);
                Assert.Contains("UpdateVersion product=sgst key=KB1 version=1.5", h.Log);
            }
        }

        [Fact]
        public void NothingNewerClosesTheWindow()
        {
            using (Harness h = new Harness("SmartUpdater.Xtra"))
            {
                h.Serve(Mirror + "/updates/sgst.txt", Info("2.0", "gst.zip"));
                // Nothing is served on the main host, so its 404 sends the program to the mirror.
                // The same version means no dialog, and it ends without an answer.
                Harness.Ends(h.Start(Exe, "2.0", h.InstallFile("Updates"), "sgst", ""));
                Assert.Contains("GET http://" + Main + "/updates/sgst.txt 404", h.Log);
                Assert.Contains("GET http://" + Mirror + "/updates/sgst.txt 200", h.Log);

                // Version 1.0 is older than the installed 1.5, so nothing is downloaded. Because
                // the main host answers, the mirror is never asked.
                h.Serve(Main + "/updates/sbil.txt", Info("1.0", "bil.zip"));
                Harness.Ends(h.Start(Exe, "1.5", h.InstallFile("Updates"), "sbil", ""));
                Assert.Contains("GET http://" + Main + "/updates/sbil.txt 200", h.Log);
                Assert.DoesNotContain(Mirror + "/updates/sbil.txt", h.Log);
                Assert.DoesNotContain("/downloads/", h.Log);
            }
        }

        [Fact]
        public void UpdateUnpacksOverTheFolderAndCopiesToTheServerShare()
        {
            using (Harness h = new Harness("SmartUpdater.Xtra"))
            {
                string share;
                string server = Server(h, out share);
                h.Serve(Main + "/updates/sgst.txt", Info("2.0", "gst.zip"));
                h.Serve(Main + "/downloads/gst.zip", Harness.Zip("newfile.txt", "v2", "sub/inner.txt", "inner"));
                // The server name is passed, so the downloaded zip is also copied to the share.
                var program = h.Start(Exe, "1.5", h.InstallFile("Updates"), "sgst", "", server);
                h.Answer();
                Harness.Ends(program);
                Assert.Equal("v2", File.ReadAllText(h.InstallFile("newfile.txt")));
                Assert.Equal("inner", File.ReadAllText(h.InstallFile("sub/inner.txt")));
                Assert.True(File.Exists(Path.Combine(share, "gst.zip")));

                // A download that is no zip is started as an installer.
                h.Serve(Main + "/updates/sgst.txt", Info("3.0", "setup.exe"));
                h.Serve(Main + "/downloads/setup.exe", Harness.MarkerExe);
                // No server name is passed, so only the installer start is checked.
                program = h.Start(Exe, "2.0", h.InstallFile("Updates"), "sgst", "");
                h.Answer();
                Harness.Ends(program);
                Assert.True(File.Exists(h.InstallFile("Updates/setup.ran")));

                // A download that fails is said at once: nothing copied to the share or unpacked.
                h.Serve(Main + "/updates/sgst.txt", Info("4.0", "missing.zip"));
                // Nothing is served at missing.zip's link, so the download fails.
                program = h.Start(Exe, "3.0", h.InstallFile("Updates"), "sgst", "", server);
                h.Answer();
                Harness.Ends(program);
                Assert.False(File.Exists(Path.Combine(share, "missing.zip")));
            }
        }

        [Fact]
        public void InstallsFromTheServerShareWithoutADownload()
        {
            using (Harness h = new Harness("SmartUpdater.Xtra"))
            {
                string share;
                string server = Server(h, out share);
                // The zip is placed on the share beforehand. The "Yes" answer lets the program
                // take it from there, so no /downloads/ request appears in the log.
                File.WriteAllBytes(Path.Combine(share, "gst.zip"), Harness.Zip("newfile.txt", "from share"));
                h.Serve(Main + "/updates/sgst.txt", Info("2.0", "gst.zip"));
                var program = h.Start(Exe, "1.5", h.InstallFile("Updates"), "sgst", "", server);
                h.Answer("Yes");
                h.Answer();
                Harness.Ends(program);
                Assert.Equal("from share", File.ReadAllText(h.InstallFile("newfile.txt")));
                Assert.DoesNotContain("/downloads/", h.Log);
            }
        }
    }
}
