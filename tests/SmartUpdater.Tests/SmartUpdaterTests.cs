/*
 * Runs SmartUpdater.exe end to end through Harness. Install prepares a folder holding ver.txt
 * ("1.5,0" by default), an empty server.txt and marker copies of smarttax.exe and wsp1.exe. Each
 * test serves update-info files made by Info, and zips, under the vendor host names, then starts
 * the exe and answers its dialogs in order. The number of Answer calls must match the dialogs the
 * program shows, or a test times out waiting. Results are checked from the files left in the
 * install folder (.ran files from markers, unpacked entries, ver.txt) and from the server log's
 * request and UpdateVersion lines.
 */
using System.IO;
using Xunit;

namespace SmartUpdater.Tests
{
    // The jobs of SmartUpdater.exe, each run as a user would: the built exe in an install
    // folder of its own, against the stand-in update server, its dialogs answered.
    public class SmartUpdaterTests
    {
        const string Exe = "SmartUpdater.exe";
        const string Primary = "www.vendor-primary.example";
        /// <summary>
        /// The update-info file for product stax on the primary host.
        /// </summary>
        const string StaxInfo = Primary + "/Updates/staxUpdate.txt";

        /// <summary>
        /// With ver null no ver.txt is written. server.txt is written empty; the client-machine
        /// test deletes it, and then no download is made.
        /// </summary>
        static Harness Install(string folder = "app", string ver = "1.5,0")
        {
            Harness h = new Harness("SmartUpdater", folder);
            if (ver != null)
                File.WriteAllText(h.InstallFile("ver.txt"), ver);
            File.WriteAllText(h.InstallFile("server.txt"), "");
            h.PlaceMarker("smarttax.exe");
            h.PlaceMarker("wsp1.exe");
            return h;
        }

        // The update-info file: version,patch; the two links; the two file names; the two sizes; notes.
        static string Info(string versions, string update, string patch = "patch.zip")
        {
            return versions + "\r\nhttp://" + Primary + "/downloads/" + update + ",http://" + Primary + "/downloads/" + patch +
                "\r\n" + update + "," + patch + "\r\n100,100\r\nWhat is new\r\n";
        }

        // Starts stax with the key, answers "Error in ZIP Api..." and the message that follows it,
        // and waits for the end.
        static void RunStax(Harness h, string key)
        {
            var program = h.Start(Exe, "stax", key);
            h.Answer();
            h.Answer();
            Harness.Ends(program);
        }

        /// <summary>
        /// Starts with the given arguments, answers the single message and expects exit code 0.
        /// </summary>
        static void Refused(Harness h, params string[] args)
        {
            var program = h.Start(Exe, args);
            h.Answer();
            Harness.Ends(program);
        }

        /// <summary>
        /// Reads any install file by name, not only .ran files.
        /// </summary>
        static string Ran(Harness h, string name) => File.ReadAllText(h.InstallFile(name));

        [Fact]
        public void StartReadsVerTxtOrTheArgumentsAndRefusesOtherwise()
        {
            using (Harness h = Install())
            {
                // A wrong count, an empty ver.txt, a ver.txt line without its patch value ("Error
                // in Updater"), no ver.txt outside a smarttax folder: one message each, no check.
                string ver = h.InstallFile("ver.txt");
                Refused(h, "1", "2", "3");
                File.WriteAllText(ver, "\r\n\r\n");
                Refused(h);
                File.WriteAllText(ver, "2.0");
                Refused(h);
                File.Delete(ver);
                Refused(h);
                // None of the four refusals fetched anything from the server.
                Assert.DoesNotContain("GET", h.Log);

                // Six arguments: every value from the command line.
                h.Serve(StaxInfo, Info("3.0,0", "full.zip"));
                // Arguments: version 3.0, patch 0, the Updates folder, product stax, key K6 and
                // wsp1.exe. The served 3.0,0 is no newer, so one dialog follows. As these asserts
                // show, the report joins the version's digits with the patch: 3.0 and 0 give 30.
                var six = h.Start(Exe, "3.0", "0", h.InstallFile("Updates"), "stax", "K6", "wsp1.exe");
                h.Answer();
                Harness.Ends(six);
                Assert.Contains("UpdateVersion product=stax key=K6 version=30", h.Log);
            }
            // The install folder is named SmartTax, so a missing ver.txt is not refused here as it
            // was in "app".
            using (Harness h = Install("SmartTax", ver: null))
            {
                // No ver.txt in a smarttax folder: version 1.00 of stax with no key.
                h.Serve(StaxInfo, Info("1.0,0", "full.zip"));
                var program = h.Start(Exe);
                h.Answer();
                Harness.Ends(program);
                Assert.Contains("GET http://" + StaxInfo + " 200", h.Log);
                Assert.DoesNotContain("UpdateVersion", h.Log);
                // With no key, no UpdateVersion report is sent, and smarttax.exe is started with
                // the argument open.
                Assert.Equal("open", Ran(h, "smarttax.ran"));
            }
            using (Harness h = Install(ver: "1.50,0"))
            {
                // A machine whose decimal separator is a comma reads ver.txt and the update-info
                // file with their dots: 1.50 is older than 2.0.
                h.Lang = "de_DE.UTF-8";
                h.Serve(StaxInfo, Info("2.0,0", "full.zip"));
                h.Serve(Primary + "/downloads/full.zip", Harness.Zip("newfile.txt", "v2"));
                RunStax(h, "K1");
                Assert.Equal("v2", Ran(h, "newfile.txt"));
                Assert.Contains("UpdateVersion product=stax key=K1 version=20", h.Log);
            }
        }

        [Fact]
        public void NothingNewerReportsTheVersionAndStartsTheProduct()
        {
            using (Harness h = Install(ver: "2.0,0"))
            {
                // Product stds starts smarttds.exe rather than smarttax.exe.
                h.PlaceMarker("smarttds.exe");
                // Served only on the secondary host: the primary answers 404 first, and the fetch
                // then falls back to the secondary.
                h.Serve("www.vendor-secondary.example/Updates/stdsUpdate.txt", Info("2.0,0", "full.zip"));
                var program = h.Start(Exe, "stds", "K2");
                h.Answer();
                Harness.Ends(program);
                Assert.Contains("GET http://" + Primary + "/Updates/stdsUpdate.txt 404", h.Log);
                Assert.Contains("GET http://www.vendor-secondary.example/Updates/stdsUpdate.txt 200", h.Log);
                Assert.Contains("UpdateVersion product=stds key=K2 version=20", h.Log);
                Assert.Equal("open", Ran(h, "smarttds.ran"));
                // An equal version downloads nothing.
                Assert.DoesNotContain("/downloads/", h.Log);
            }
        }

        [Fact]
        public void FullUpdateUnpacksOverTheFolderRewritesVerTxtAndReports()
        {
            using (Harness h = Install())
            {
                string info = Info("2.0,0", "full.zip");
                h.Serve(StaxInfo, info);
                h.Serve(Primary + "/downloads/full.zip", Harness.Zip("newfile.txt", "v2", "sub/inner.txt", "inner"));
                // Leftover .TMP and .PendingOverwrite files must be gone after a full update, as
                // the assert below checks.
                File.WriteAllText(h.InstallFile("left.TMP"), "");
                File.WriteAllText(h.InstallFile("left.PendingOverwrite"), "");
                RunStax(h, "K3");
                Assert.Equal("v2", Ran(h, "newfile.txt"));
                Assert.Equal("inner", Ran(h, "sub/inner.txt"));
                // After a full update, the file to run afterwards (wsp1.exe from Install) is
                // started instead of the product.
                Assert.True(File.Exists(h.InstallFile("wsp1.ran")));
                // ver.txt is replaced by the whole update-info text, not just its first line.
                Assert.Equal(info, Ran(h, "ver.txt"));
                Assert.Contains("UpdateVersion product=stax key=K3 version=20", h.Log);
                Assert.False(File.Exists(h.InstallFile("left.TMP")) || File.Exists(h.InstallFile("left.PendingOverwrite")));

                // extractLocal.txt in the working folder: through Updates/tmp and CopyDirectory.
                File.WriteAllText(h.InstallFile("ver.txt"), "1.5,0");
                File.WriteAllText(h.InstallFile("extractLocal.txt"), "");
                h.Serve(StaxInfo, Info("3.0,0", "local.zip"));
                h.Serve(Primary + "/downloads/local.zip", Harness.Zip("newfile.txt", "v3", "sub/deep/file.txt", "deep"));
                RunStax(h, "K3");
                Assert.Equal("v3", Ran(h, "newfile.txt"));
                Assert.Equal("deep", Ran(h, "sub/deep/file.txt"));
                Assert.False(Directory.Exists(h.InstallFile("Updates/tmp")));

                // A download that is no zip is started as an installer.
                File.WriteAllText(h.InstallFile("ver.txt"), "1.5,0");
                h.Serve(StaxInfo, Info("4.0,0", "setup.exe"));
                h.Serve(Primary + "/downloads/setup.exe", Harness.MarkerExe);
                RunStax(h, "K3");
                // The installer is saved and run in the Updates folder, so its marker writes
                // setup.ran there.
                Assert.True(File.Exists(h.InstallFile("Updates/setup.ran")));
                Assert.StartsWith("4.0,0", Ran(h, "ver.txt"));
            }
        }

        [Fact]
        public void ADownloadThatFailsOrCannotBeUnpackedIsShownAndNotRecorded()
        {
            using (Harness h = Install())
            {
                // No download (404): said at once, and closing starts the product again.
                h.Serve(StaxInfo, Info("2.0,0", "full.zip"));
                var program = h.Start(Exe, "stax", "K3");
                h.Answer();
                h.Answer();
                Harness.Ends(program);
                Assert.Equal("open", Ran(h, "smarttax.ran"));

                // A download that is no zip: its error and Retry/Cancel after "Pl close...".
                h.Serve(Primary + "/downloads/full.zip", "not a zip");
                // Four dialogs end in a Retry/Cancel box. The program is killed rather than
                // awaited, because the next Start overwrites the harness's process and Dispose
                // would then kill only the last one.
                program = h.Start(Exe, "stax", "K3");
                h.Answer();
                h.Answer();
                h.Answer();
                h.Answer("Cancel");
                program.Kill();

                // A zip whose file cannot be written (over the Updates folder): its error, then
                // "Error in extracting update. Kindly process manually...".
                h.Serve(Primary + "/downloads/full.zip", Harness.Zip("Updates", "x"));
                program = h.Start(Exe, "stax", "K3");
                for (int i = 0; i < 4; i++)
                    h.Answer();
                program.Kill();
                // A failed unpack leaves ver.txt as it was, sends no report and does not run
                // wsp1.exe.
                Assert.Equal("1.5,0", Ran(h, "ver.txt"));
                Assert.DoesNotContain("UpdateVersion", h.Log);
                Assert.False(File.Exists(h.InstallFile("wsp1.ran")));
            }
        }

        [Fact]
        public void PatchOnlyUnpacksThePatchAndStartsTheProduct()
        {
            using (Harness h = Install(ver: "2.0,0"))
            {
                // Installed 2.0,0 against served 2.0,1: only the patch is newer, so only patch.zip
                // is fetched.
                string info = Info("2.0,1", "full.zip");
                h.Serve(StaxInfo, info);
                h.Serve(Primary + "/downloads/patch.zip", Harness.Zip("patchfile.txt", "p1"));
                RunStax(h, "K4");
                Assert.Equal("p1", Ran(h, "patchfile.txt"));
                Assert.Equal(info, Ran(h, "ver.txt"));
                Assert.Equal("open", Ran(h, "smarttax.ran"));
                Assert.DoesNotContain("full.zip", h.Log);
            }
        }

        [Fact]
        public void UpdateAndPatchUnpacksBoth()
        {
            using (Harness h = Install())
            {
                // Installed 1.5,0 against served 2.0,1: both the version and the patch are newer,
                // so full.zip and patch.zip are unpacked.
                h.Serve(StaxInfo, Info("2.0,1", "full.zip"));
                h.Serve(Primary + "/downloads/full.zip", Harness.Zip("newfile.txt", "v2"));
                h.Serve(Primary + "/downloads/patch.zip", Harness.Zip("patchfile.txt", "p1"));
                RunStax(h, "K5");
                Assert.Equal("v2", Ran(h, "newfile.txt"));
                Assert.Equal("p1", Ran(h, "patchfile.txt"));
                Assert.True(File.Exists(h.InstallFile("wsp1.ran")));
                // Version 2.0 with patch 1 is reported as 21.
                Assert.Contains("UpdateVersion product=stax key=K5 version=21", h.Log);
            }
        }

        [Fact]
        public void HttpsTxtTakesEveryRequestAndTheReportOverHttps()
        {
            using (Harness h = Install())
            {
                File.WriteAllText(h.InstallFile("https.txt"), "");
                h.Serve(StaxInfo, Info("2.0,0", "full.zip"));
                h.Serve(Primary + "/downloads/full.zip", Harness.Zip("newfile.txt", "v2"));
                RunStax(h, "K6");
                Assert.Equal("v2", Ran(h, "newfile.txt"));
                Assert.Contains("GET https://" + StaxInfo + " 200", h.Log);
                Assert.Contains("GET https://" + Primary + "/downloads/full.zip 200", h.Log);
                Assert.Contains("POST https://vendor-primary.example/checking/ServiceVerTrackerHttps.svc/UpdateVersion", h.Log);
                Assert.Contains("UpdateVersion product=stax key=K6 version=20", h.Log);
                Assert.DoesNotContain("GET http:", h.Log);
            }
        }

        [Fact]
        public void NewerVersionOnAClientMachineIsRefused()
        {
            using (Harness h = Install())
            {
                // With no server.txt, the machine counts as a client: the newer 2.0 is not
                // downloaded, and ver.txt stays unchanged.
                File.Delete(h.InstallFile("server.txt"));
                h.Serve(StaxInfo, Info("2.0,0", "full.zip"));
                h.Serve(Primary + "/downloads/full.zip", Harness.Zip("newfile.txt", "v2"));
                RunStax(h, "K7");
                Assert.DoesNotContain("/downloads/", h.Log);
                Assert.False(File.Exists(h.InstallFile("newfile.txt")));
                Assert.Equal("1.5,0", Ran(h, "ver.txt"));
            }
        }

        [Fact]
        public void FetchErrorOffersRetryWhichFetchesAgain()
        {
            using (Harness h = Install(ver: "2.0,0"))
            {
                // Nothing is served yet, so both hosts answer 404. After two dialogs the main
                // window is showing, and the default Answer then clicks Retry once the file exists
                // on the secondary host.
                var program = h.Start(Exe, "stax", "K8");
                h.Answer();
                h.Answer();
                Assert.True(h.WindowShown("Smart Updater 1.2"));
                h.Serve("www.vendor-secondary.example/Updates/staxUpdate.txt", Info("2.0,0", "full.zip"));
                h.Answer();
                Harness.Ends(program);
                Assert.Contains("GET http://www.vendor-secondary.example/Updates/staxUpdate.txt 404", h.Log);
                Assert.Contains("GET http://www.vendor-secondary.example/Updates/staxUpdate.txt 200", h.Log);
                Assert.Contains("UpdateVersion product=stax key=K8 version=20", h.Log);
                Assert.Equal("open", Ran(h, "smarttax.ran"));
            }
        }

        [Fact]
        public void ClosingTheWindowStartsTheProductOrSaysItIsMissing()
        {
            using (Harness h = Install())
            {
                // Nothing is served, so, as in the retry test, the third dialog offers Cancel;
                // Cancel closes the window, and the product is started.
                var program = h.Start(Exe, "stax", "K9");
                h.Answer();
                h.Answer();
                h.Answer("Cancel");
                Harness.Ends(program);
                Assert.Equal("open", Ran(h, "smarttax.ran"));

                File.Delete(h.InstallFile("smarttax.exe"));
                File.Delete(h.InstallFile("smarttax.ran"));
                // With smarttax.exe gone, one more message follows the Cancel, and nothing is
                // started.
                program = h.Start(Exe, "stax", "K9");
                h.Answer();
                h.Answer();
                h.Answer("Cancel");
                h.Answer();
                Harness.Ends(program);
                Assert.False(File.Exists(h.InstallFile("smarttax.ran")));
            }
        }
    }
}
