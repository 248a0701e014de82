/*
 * Checks a product's online version file, then downloads and installs a newer full build, a patch,
 * or both, and restarts the product. The constructor reads marker files beside the executable
 * (https.txt, extractLocal.txt) and picks the version-file URL; the Load handler starts the
 * background worker, whose DoWork runs CheckUpdates to parse the file and set `_updateFlag` /
 * `_patchFlag`. RunWorkerCompleted then starts one asynchronous WebClient download, and each
 * completion handler closes running product processes, extracts the archive and writes ver.txt. It
 * then reports the version and ends the process. When both are pending, the update handler
 * extracts the build first and then chains the patch download, whose handler finishes the run.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using System.Drawing;
using System.Threading;
using System.ComponentModel;
using System.Diagnostics;
using Threading = System.Threading;
using System.ServiceModel;
using System.Reflection;
using System.IO.Compression;
using System.Net.Cache;
using System.Globalization;
using Ch = Chilkat;

namespace SmartUpdater
{
    public partial class FrmAutoUpdater : Form
    {
        #region class level variables

        /// <summary>
        /// Folder of the running assembly; every marker file, ver.txt, the product executable and
        /// the temp-file cleanup are resolved against it.
        /// </summary>
        string _dirVal = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Set by CheckUpdates when the online build version is higher than the local one; read by
        /// RunWorkerCompleted to choose the download path and by the patch handler to decide
        /// whether a post-update program is run.
        /// </summary>
        bool _updateFlag;
        /// <summary>
        /// Set by CheckUpdates when a newer patch is listed, either alongside a newer build or for
        /// the same build; combined with `_updateFlag` it selects one of three download paths.
        /// </summary>
        bool _patchFlag;
        string _downloadLink;
        string _downloadFileName;
        string _updateFolder;
        /// <summary>
        /// Full URL of the product's version file, chosen by GetUpdateFileLink in the constructor;
        /// empty for an unknown product name.
        /// </summary>
        string _updateFileLink; // smartefiling files download link
        /// <summary>
        /// Program started after a full build is extracted; CheckUpdates clears it on the
        /// patch-only path so nothing is queued for a patch alone.
        /// </summary>
        string _fileToExecuteAfterUpdate;
        /// <summary>
        /// Full path of the product executable, set only for the "stax" and "stds" products;
        /// launched by FormClosing and when no update is found.
        /// </summary>
        string _exefileName;
        /// <summary>
        /// Raw text of the online version file, kept so it can be written over the local ver.txt
        /// once an install succeeds.
        /// </summary>
        string _onlineTxtFileData;
        string _localTxtFilePath;

        string _patchLink;
        string _patchFileName;
        /// <summary>
        /// Build and patch versions read from the first line of the online file, e.g. "5,3" gives 5
        /// and 3.
        /// </summary>
        double _updateVer;
        double _updatePatchVer;

        /// <summary>
        /// Expected size of whichever file is downloading now; the progress handler uses it when
        /// the server sends no content length.
        /// </summary>
        long _showFileSize;
        long _fileSize;
        long _patchSize;

        /// <summary>
        /// Installed build and patch versions passed in by the caller; compared with the online
        /// values to decide what to download.
        /// </summary>
        double _localVer;
        double _patchVer;

        /// <summary>
        /// Registration key; when empty, no version report is sent to the tracking service.
        /// </summary>
        string _regKey;
        string _pname;

        /// <summary>
        /// The constructor overwrites this from the presence of extractLocal.txt, so the initial
        /// value never takes effect.
        /// </summary>
        bool _localExtractFirst = true; // used to extract zip files locally before copying to destination folder

        /// <summary>
        /// Scheme used for every update link; the constructor switches it to "https" when https.txt
        /// exists.
        /// </summary>
        string protocol = "http";

        /// <summary>
        /// Process names, without extension as GetProcessesByName expects, that are killed before
        /// files are extracted; GetUpdateFileLink appends the product's own executable name.
        /// </summary>
        List<String> _filesToClose = new List<string> { "chromedriver", "chromedriverxp", "phantomjs", "SmartEfileAuto", "javaw", "sf" };
        /// <summary>
        /// Archive component used by all three completion handlers; the constructor replaces this
        /// instance and unlocks it.
        /// </summary>
        Ch.Zip _zipApi = new Ch.Zip();

        #endregion

        #region constructor and other private methods

        /// <summary>
        /// The caller supplies the installed versions, the folder that receives downloads, the
        /// product code, the registration key and the program to run after a full update.
        /// </summary>
        public FrmAutoUpdater(double localVer, double patchVer, string updateFolder, string pName, string regKey, string fileToExecute)
        {
            // Controls must exist before the constructor writes to txtResponse below.
            InitializeComponent();

            _pname = pName;
            _regKey = regKey;

            _localVer = localVer;
            _patchVer = patchVer;

            _updateFolder = updateFolder;
            // The scheme must be fixed before GetUpdateFileLink runs, because that method builds
            // its URLs from `protocol` and probes them.
            if (File.Exists(_dirVal + @"\https.txt"))
                protocol = "https";
            // Besides returning the URL, this call may add a process name to `_filesToClose`, set
            // `_exefileName` and delete leftover temp files.
            _updateFileLink = GetUpdateFileLink(pName);
            _fileToExecuteAfterUpdate = fileToExecute;
            // Local copy of the version file, rewritten after a successful install so it matches
            // the online one.
            _localTxtFilePath = _dirVal + @"\ver.txt";

            _zipApi = new Ch.Zip();
            // The archive component is unlocked here, before any handler calls OpenZip or Unzip; a
            // failed unlock only shows a message and construction continues.
            bool success = _zipApi.UnlockComponent("YOUR_CHILKAT_UNLOCK_CODE");
            if (!success)
                MessageBox.Show("Error in ZIP Api...");

            //check if extract locally mode is turned on, if turned on, we will extract zip file to _upDatefolder and then copy the files to destination folder as per the flag
            //file - extractLocal.txt used
            if (File.Exists(_dirVal + @"\extractLocal.txt"))
            {
                // Local-extract mode unpacks into a tmp folder inside the update folder and then
                // copies into place, instead of unpacking straight over the install folder.
                _localExtractFirst = true;
                txtResponse.AppendText("extract locally mode enabled...");
            }
            else
            {
                _localExtractFirst = false;
            }
        }

        /// <summary>
        /// Decides whether this machine may install updates: server.txt forces yes, client.txt
        /// forces no, otherwise the answer comes from the drive the program runs from.
        /// </summary>
        private bool IsServer()
        {
            //check for client flags
            if (File.Exists(_dirVal + @"\server.txt"))
                return true;
            else if (File.Exists(_dirVal + @"\client.txt"))
                return false;
            else
            {
                // A drive-letter root such as "C:\" contains a colon; a UNC root such as
                // "\\host\share" does not and is treated as a client.
                string root = Directory.GetDirectoryRoot(_dirVal);
                if (root.Contains(":"))
                {
                    // Running from a mapped network drive means this machine is a client of the
                    // installation; any other drive type counts as the server.
                    DriveInfo d = new DriveInfo(Directory.GetDirectoryRoot(_dirVal));
                    if (d.DriveType == DriveType.Network)
                        return false;
                    else
                        return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Downloads the whole version file as text; CheckUpdates parses it and catches the wrapped
        /// exception to offer a retry.
        /// </summary>
        public string GetLatestVerionFile()
        {
            //** for fetching latest version from internet
            try
            {
                using (WebClient client = new WebClient())
                {
                    // NoCacheNoStore makes every check read the current file from the server
                    // rather than a cached copy.
                    client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    client.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");

                    // The response stream is disposed through the StreamReader that wraps it.
                    Stream stream = client.OpenRead(_updateFileLink);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }


            }
            catch (Exception ex)
            {
                // The original message is appended so the retry prompt in CheckUpdates shows the
                // network error.
                throw new Exception("Error in fetching new verion,try again..." + ex.Message);
            }
        }

        /// <summary>
        /// check updates for the product
        /// </summary>
        public void CheckUpdates()
        {
            // Repeats the whole check until it succeeds or the user declines a retry; the process
            // may also exit from inside the loop.
            while (true)
            {

                // CheckUpdates runs on the BackgroundWorker thread, so each text-box update is
                // marshalled to the UI thread with BeginInvoke.
                this.BeginInvoke((MethodInvoker)delegate()
                {
                    txtResponse.AppendText("Checking for update...");

                });

                try
                {
                    string data = GetLatestVerionFile();
                    _onlineTxtFileData = data;
                    // Splitting on both '\r' and '\n' with empty entries removed lets the file use
                    // either line ending, so lines[0] to lines[3] are the four header lines.
                    string[] lines = data.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                    //in updates.txt file - First line contains Build version and patchVersion (platform.patch);second line url of the new build;third line file name of the build with zip extension; fourth line file size of the zip file
                    //patchLink consists patch link,patchFileName,patch Size

                    _updateVer = Convert.ToDouble(lines[0].Split(',')[0], CultureInfo.InvariantCulture);
                    // The second value on the first line is the patch version; a missing comma
                    // throws IndexOutOfRange, which the catch below turns into a retry prompt.
                    _updatePatchVer = Convert.ToDouble(lines[0].Split(',')[1], CultureInfo.InvariantCulture);

                    // A higher build always means a full update, e.g. online "6,2" with local 5
                    // takes this branch whatever the local patch is.
                    if (_updateVer > _localVer)
                    {
                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\nNew Update found...");

                        });
                        // Only the server machine installs; on a client the user is told to update
                        // from the server and the process ends at once.
                        if (!IsServer())
                        {
                            MessageBox.Show("Kindly update the software from server machine.");
                            Environment.Exit(0);
                        }
                        // Each header line holds the build value before the comma and the patch
                        // value after it; this takes the build's download URL.
                        _downloadLink = lines[1].Split(',')[0];
                        // The builder keeps the port parsed from the original link, so for a
                        // default-port http link switching only the scheme would leave ":80" in
                        // the https URL; the port is therefore forced to 443.
                        UriBuilder ub = new UriBuilder(_downloadLink);
                        ub.Scheme = protocol;
                        if (protocol == "https")
                            ub.Port = 443;
                        _downloadLink = ub.ToString();


                        _downloadFileName = lines[2].Split(',')[0];
                        // Build archive size in bytes, used as the expected size when the server
                        // sends no content length.
                        _fileSize = long.Parse(lines[3].Split(',')[0]);

                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n\r\n");

                        });

                        // Lines from index 4 onward are release notes and are echoed into the text
                        // box.
                        for (int i = 4; i <= lines.Length - 1; i++)
                        {
                            // A fresh variable per iteration gives each queued delegate its own
                            // line; the delegates run later on the UI thread.
                            string s = lines[i];

                            this.BeginInvoke((MethodInvoker)delegate()
                            {
                                txtResponse.AppendText("\r\n" + s);

                            });
                        }
                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n**********************************");

                        });

                        _updateFlag = true;
                        //checking patch for update
                        if (_updatePatchVer > 0 && _updatePatchVer > _patchVer)
                        {
                            this.BeginInvoke((MethodInvoker)delegate()
                            {
                                txtResponse.AppendText("\r\n" + "New Patch found...");

                            });
                            if (!IsServer())
                            {
                                MessageBox.Show("Kindly update the software from server machine.");
                                Environment.Exit(0);
                            }
                            _patchLink = lines[1].Split(',')[1];
                            ub = new UriBuilder(_patchLink);
                            ub.Scheme = protocol;
                            if (protocol == "https")
                                ub.Port = 443;
                            _patchLink = ub.ToString();

                            _patchFileName = lines[2].Split(',')[1];
                            _patchSize = long.Parse(lines[3].Split(',')[1]);

                            this.BeginInvoke((MethodInvoker)delegate()
                            {
                                txtResponse.AppendText("\r\n\r\n");

                            });

                            // The release notes are echoed a second time when both a build and a
                            // patch are found.
                            for (int i = 4; i <= lines.Length - 1; i++)
                            {
                                string s = lines[i];

                                this.BeginInvoke((MethodInvoker)delegate()
                                {
                                    txtResponse.AppendText("\r\n" + s);

                                });
                            }
                            this.BeginInvoke((MethodInvoker)delegate()
                            {
                                txtResponse.AppendText("\r\n**********************************");
                            });

                            _patchFlag = true;
                        }
                    }
                    else if (_updatePatchVer > 0 && _updateVer == _localVer && _updatePatchVer > _patchVer)
                    {
                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n" + "New Patch found...");

                        });
                        if (!IsServer())
                        {
                            MessageBox.Show("Kindly update the software from server machine.");
                            Environment.Exit(0);
                        }
                        // Same URL rewrite as for the build link so the patch follows the chosen
                        // scheme.
                        _patchLink = lines[1].Split(',')[1];
                        UriBuilder ub = new UriBuilder(_patchLink);
                        ub.Scheme = protocol;
                        if (protocol == "https")
                            ub.Port = 443;
                        _patchLink = ub.ToString();

                        _patchFileName = lines[2].Split(',')[1];
                        _patchSize = long.Parse(lines[3].Split(',')[1]);

                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n\r\n");

                        });

                        for (int i = 4; i <= lines.Length - 1; i++)
                        {
                            string s = lines[i];

                            this.BeginInvoke((MethodInvoker)delegate()
                            {
                                txtResponse.AppendText("\r\n" + s);

                            });
                        }
                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n**********************************");

                        });

                        _patchFlag = true;
                        // Cleared so no post-update program is queued for a patch-only run.
                        _fileToExecuteAfterUpdate = "";
                    }
                    else
                    {
                        // Nothing newer: report the installed version, start the product and end
                        // the process, so the download stage is never reached on this path.
                        _updateFlag = false;

                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n" + "No update found...");

                        });
                        this.BeginInvoke((MethodInvoker)delegate()
                        {
                            txtResponse.AppendText("\r\n" + "Application is running latest version...");

                        });

                        try
                        {
                            if (_regKey != "")
                            {
                                // The reported version joins the two numbers as text before
                                // converting, e.g. build 5 and patch 3 give "53" and so 53, not 8.
                                UpdateVersion(_pname, _regKey, Convert.ToDouble(_updateVer.ToString() + _updatePatchVer.ToString()), true);
                            }

                            if (!string.IsNullOrEmpty(_exefileName))
                            {
                                if (File.Exists(_exefileName))
                                {
                                    // Starts the product with "open" as its command-line argument.
                                    Process.Start(_exefileName, "open");
                                }
                                else
                                {
                                    MessageBox.Show(_exefileName + " does not exists.");
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                            // After reporting an error the process ends as well, so no retry
                            // happens for this part.
                            Environment.Exit(0);
                        }

                        // Ends the process even when no executable is configured, so
                        // RunWorkerCompleted never runs on this path.
                        Environment.Exit(0);
                    }
                }
                catch (Exception ex)
                {
                    this.BeginInvoke((MethodInvoker)delegate()
                    {
                        txtResponse.AppendText("\r\n" + "Error:" + ex.Message);

                    });
                    // Network and parse errors land here; Retry restarts the whole check from the
                    // top, Cancel leaves the flags false.
                    MessageBox.Show("Error in updating..." + ex.Message);
                    DialogResult result = MessageBox.Show("Retry checking for Update???", "Retry Update ", MessageBoxButtons.RetryCancel);
                    if (result == System.Windows.Forms.DialogResult.Retry)
                    {
                        continue;
                    }
                }
                // Reached after a successful check or a declined retry; with both flags false,
                // RunWorkerCompleted closes the form.
                break;
            }
        }

        /// <summary>
        /// Returns update info file link under Updates folder based on the product
        /// stax
        /// stds
        /// stdsN
        /// svat_hr
        /// svat_pb
        /// svat_hp
        /// sgst
        /// </summary>
        private string GetUpdateFileLink(string pName)
        {
            // Maps a product code to its version-file URL; only "stax" and "stds" also register a
            // process to close, set the executable path and try a second host.
            switch (pName)
            {
                case "stax":
                    {
                        // Registers the product's own process so the install step kills it before
                        // overwriting files.
                        _filesToClose.Add("smarttax");
                        _exefileName = _dirVal + @"\smarttax.exe";

                        DirectoryInfo dirs = new DirectoryInfo(_dirVal);
                        try
                        {
                            // Leftover *.TMP and *.PendingOverwrite files in the program folder
                            // are removed before checking; any failure is ignored so checking can
                            // still go on.
                            FileInfo[] files = dirs.GetFiles("*.TMP");
                            foreach (FileInfo file in files)
                            {
                                File.Delete(file.FullName);
                            }
                        }
                        catch
                        {
                            //do nothing
                        }
                        try
                        {
                            FileInfo[] files = dirs.GetFiles("*.PendingOverwrite");
                            foreach (FileInfo file in files)
                            {
                                File.Delete(file.FullName);
                            }
                        }
                        catch
                        {
                            //do nothing
                        }

                        // The primary host is probed first; if it does not answer with 200 within
                        // the timeout, the same file is requested from the second host.
                        string url = protocol + "://www.vendor-primary.example/Updates/staxUpdate.txt";
                        if (!IsUrlAvailable(url))
                            url = protocol + "://www.vendor-secondary.example/Updates/staxUpdate.txt";
                        return url;
                    }
                case "stds":
                    {
                        _filesToClose.Add("smarttds");
                        _exefileName = _dirVal + @"\smarttds.exe";

                        string url = protocol + "://www.vendor-primary.example/Updates/stdsUpdate.txt";
                        if (!IsUrlAvailable(url))
                            url = protocol + "://www.vendor-secondary.example/Updates/stdsUpdate.txt";
                        return url;
                    }
                case "stdsN":
                    // The remaining products have a single host and no executable path, so
                    // FormClosing only shows a message for them.
                    return protocol + "://www.vendor-primary.example/Updates/stdsNewUpdate.txt";
                case "svat_hr": return protocol + "://www.vendor-primary.example/Updates/vat_hrUpdate.txt";
                case "svat_pb": return protocol + "://www.vendor-primary.example/Updates/vat_pbUpdate.txt";
                case "svat_hp": return protocol + "://www.vendor-primary.example/Updates/vat_hpUpdate.txt";
                case "sgst": return protocol + "://www.vendor-primary.example/Updates/sgst.txt";
                // An unknown product yields an empty link, so the download in GetLatestVerionFile
                // fails and CheckUpdates offers a retry.
                default: return "";
            }
        }

        /// <summary>
        /// check if a url is available or not
        /// </summary>
        public static bool IsUrlAvailable(string url)
        {
            try
            {
                HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                request.Timeout = 5000; //set the timeout to 5 seconds to keep the user from waiting too long for the page to load
                request.Method = "GET";

                using (HttpWebResponse response = request.GetResponse() as HttpWebResponse)
                {
                    // Disposing the response releases the connection; the body is never read.
                    return response.StatusCode == HttpStatusCode.OK; //Returns True if the status is OK
                }
            }
            catch (WebException)
            {
                return false; //Any WebException you'll want to return as false (false meaning the page does NOT exist)
            }
            catch (Exception)
            {
            }
            // Any non-web exception, such as a malformed URL, also yields false.
            return false;
        }

        /// <summary>
        /// update Version and product name for checking updation for regkey
        /// </summary>
        public void UpdateVersion(string pname, string regkey, double ver, bool verSpecified = true)
        {
            try
            {
                if (File.Exists(_dirVal + @"\https.txt"))
                {
                    // With https.txt present, a WCF REST client with transport security is used;
                    // requests are XML with a wrapped body, as set by the behavior added next.
                    ServiceVerTrackerHttpsClient client = new ServiceVerTrackerHttpsClient(
                        new WebHttpBinding(WebHttpSecurityMode.Transport),
                        new EndpointAddress("https://vendor-primary.example/checking/ServiceVerTrackerHttps.svc")
                    );
                    client.ChannelFactory.Endpoint.Behaviors.Add(new System.ServiceModel.Description.WebHttpBehavior
                    {
                        DefaultOutgoingRequestFormat = System.ServiceModel.Web.WebMessageFormat.Xml,
                        DefaultBodyStyle = System.ServiceModel.Web.WebMessageBodyStyle.Wrapped
                    });
                    client.UpdateVersion(pname, regkey, ver);
                }
                else
                {
                    ServiceVerTracker client = new ServiceVerTracker();
                    // Without https.txt the other service client is used, and only this one
                    // receives `verSpecified`.
                    client.UpdateVersion(pname, regkey, ver, verSpecified);
                }
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region form events

        /// <summary>
        /// Entry point of the whole flow once the form is shown.
        /// </summary>
        private void FrmAutoUpdater_Load(object sender, EventArgs e)
        {
            // Stops HTTP requests from sending an "Expect: 100-continue" header and waiting for
            // the interim reply.
            ServicePointManager.Expect100Continue = false;

            // Places the window at the bottom-right corner of the screen area not covered by the
            // taskbar.
            Rectangle workingArea = Screen.GetWorkingArea(this);
            this.Location = new Point(workingArea.Right - Size.Width,
                                      workingArea.Bottom - Size.Height);

            // CheckUpdates runs on a worker thread so the window stays responsive while the
            // version file is fetched.
            bwUpdate.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread; after CheckUpdates sets the flags, RunWorkerCompleted acts on
        /// them on the UI thread.
        /// </summary>
        private void bwUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            CheckUpdates();

            if (_updateFlag || _patchFlag) //update or patch found
            {
                this.BeginInvoke((MethodInvoker)delegate()
                {
                    progressDownload.Visible = true;
                });
            }

            // DoWork never reads CancellationPending, so this request does not change how the
            // worker ends.
            bwUpdate.CancelAsync();

        }

        /// <summary>
        /// Runs on the UI thread after DoWork returns and starts at most one download, whose
        /// completion handler carries on the install.
        /// </summary>
        private void bwUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                // The update folder must exist before DownloadFileAsync writes into it.
                if (!Directory.Exists(_updateFolder))
                    Directory.CreateDirectory(_updateFolder);

                if (_updateFlag && !_patchFlag) //update Only
                {
                    txtResponse.AppendText(Environment.NewLine + "Downloading Update...");
                    try
                    {
                        WebClient wc = new WebClient();
                        wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                        wc.DownloadFileCompleted += DownloadUpdateOnlyCompleted;
                        wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                        string outputFile = Path.GetFullPath(_updateFolder + @"\" + _downloadFileName);
                        // Expected size for the progress fallback must be set before the download
                        // starts raising progress events.
                        _showFileSize = _fileSize;
                        Uri uri = new Uri(_downloadLink);
                        // Re-applies port 443 in case the link still carries another port.
                        if (protocol == "https")
                            uri = uri.SetPort(443);
                        // Returns at once; DownloadUpdateOnlyCompleted runs when the file is saved
                        // or the transfer fails.
                        wc.DownloadFileAsync(uri, outputFile);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("error: " + ex.Message);
                    }

                }
                else if (!_updateFlag && _patchFlag) //patch only
                {
                    txtResponse.AppendText(Environment.NewLine + "Downloading Patch...");
                    try
                    {
                        // TLS 1.2 is forced for the patch download and the connection limit
                        // raised; the empty catch ignores a runtime that rejects these settings.
                        ServicePointManager.SecurityProtocol=SecurityProtocolType.Tls12;
                        ServicePointManager.DefaultConnectionLimit = 9999;
                    }
                    catch { }
                    try
                    {
                        string outputFile = Path.GetFullPath(_updateFolder + @"\" + _patchFileName);
                        _showFileSize = _patchSize;

                        WebClient wc = new WebClient();
                        wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                        wc.DownloadFileCompleted += DownloadPatchOnlyCompleted;
                        wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                        Uri uri = new Uri(_patchLink);
                        if (protocol == "https")
                            uri = uri.SetPort(443);
                        wc.DownloadFileAsync(uri, outputFile);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("error: " + ex.Message);
                    }

                }
                else if (_updateFlag && _patchFlag) //both update and patch 
                {
                    txtResponse.AppendText(Environment.NewLine + "Downloading Update and Patch...");
                    try
                    {
                        WebClient wc = new WebClient();
                        wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                        // Both pending: only the full build is downloaded here; its completion
                        // handler extracts it and then starts the patch download.
                        wc.DownloadFileCompleted += DownloadUpdateAndPatchCompleted;
                        wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                        string outputFile = Path.GetFullPath(_updateFolder + @"\" + _downloadFileName);
                        _showFileSize = _fileSize;
                        Uri uri = new Uri(_downloadLink);
                        if (protocol == "https")
                            uri = uri.SetPort(443);
                        wc.DownloadFileAsync(uri, outputFile);

                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("error: " + ex.Message);
                    }
                }
                else
                {
                    // Reached when the check failed and the retry was declined; closing runs
                    // FormClosing, which starts the product and ends the process.
                    btnClose_Click(null, null);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Updates the bar and label; WebClient raises this on the UI thread that started the
        /// download, so controls are touched directly.
        /// </summary>
        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // WebClient reports -1 for the total when the server sends no content length,
                // which selects the fallback branch.
                if (e.TotalBytesToReceive >= 0)//there is a problem from server end while getting total bytes to receive
                {
                    progressDownload.Maximum = 100;
                    progressDownload.Value = e.ProgressPercentage;
                    // Kilobytes use integer division, formatted to at least two digits, e.g. 5,632
                    // bytes of 1,048,576 shows "Downloaded 05 kb of 1024 kb".
                    lblDownloadStatus.Text = "Downloaded " + (e.BytesReceived / 1024).ToString("00") + " kb of " + (e.TotalBytesToReceive / 1024).ToString("00") + " kb";

                }
                else// take execpted file size as received bytes length
                {
                    double bytesReceived = e.BytesReceived;
                    // Percentage from the expected size, e.g. 512,000 of 1,024,000 bytes gives 50;
                    // it is capped at 100 in case the file is larger than listed.
                    double perc = bytesReceived / _showFileSize * 100;
                    if (perc > 100) perc = 100;
                    // Rounds to the nearest whole percent before it goes on the bar, e.g. 49.6
                    // becomes 50.
                    progressDownload.Value = int.Parse(Math.Round(perc).ToString());
                    lblDownloadStatus.Text = "Downloaded " + (bytesReceived / 1024).ToString("00") + " kb of " + (_showFileSize / 1024).ToString("00") + " kb";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Installs a full build when only an update is pending: closes running product processes,
        /// extracts or runs the download, records the new version and ends the process.
        /// </summary>
        private void DownloadUpdateOnlyCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failed download closes the form, which starts the existing product and ends the
            // process.
            if (e.Error != null)
            {
                MessageBox.Show("Error in downloading update..." + e.Error.Message);
                Close();
                return;
            }
            // The outer loop repeats the whole install when the user picks Retry after an error.
            while (true)
            {
                // Names the phase in progress so the error message says where the install failed.
                string step = "";

                try
                {
                    this.BeginInvoke((MethodInvoker)delegate()
                    {
                        txtResponse.AppendText(Environment.NewLine + "Download of Update Files Completed...Processing it...");
                    });

                    string file = _updateFolder + @"\" + _downloadFileName;
                    // When the file is missing, nothing is done and the loop ends with the form
                    // still open.
                    if (File.Exists(file))
                    {
                        // DefaultDesktopOnly shows the prompt on the active desktop, and the user
                        // confirms before processes are killed.
                        MessageBox.Show("Pl close the software on all machines and then press OK...", "Close Software on all machines", MessageBoxButtons.OK
                         , MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                        #region close files

                        // For each process name in the list, temp files are cleared again and
                        // every running process with that name is killed so its files can be
                        // overwritten.
                        for (int i = 0; i < _filesToClose.Count; i++)
                        {
                            string s = _filesToClose[i];
                            DirectoryInfo di = new DirectoryInfo(_dirVal);
                            try
                            {
                                FileInfo[] tfiles = di.GetFiles("*.TMP");
                                foreach (FileInfo file1 in tfiles)
                                {
                                    step = "deleting tmp files";
                                    File.Delete(file1.FullName);
                                }
                            }
                            catch
                            {
                                //do nothing
                            }
                            try
                            {
                                FileInfo[] rfiles = di.GetFiles("*.PendingOverwrite");
                                foreach (FileInfo file2 in rfiles)
                                {
                                    step = "deleting overwrite files";
                                    File.Delete(file2.FullName);
                                }
                            }
                            catch
                            {
                                //do nothing
                            }
                            Process[] processes = Process.GetProcessesByName(s);
                            foreach (Process proc in processes)
                                proc.Kill();
                        }

                        #endregion

                        // Archives are extracted; any other file type is started directly as an
                        // installer.
                        if (Path.GetExtension(file).Equals(".zip", StringComparison.CurrentCultureIgnoreCase))
                        {
                            while (true)
                            {
                                if (File.Exists(file))
                                {
                                    this.BeginInvoke((MethodInvoker)delegate()
                                    {
                                        txtResponse.AppendText("\r\n\r\nExtracting Files");
                                    });

                                    // Files are extracted to the parent of the update folder, e.g.
                                    // C:\App\Upd\build.zip is unpacked into C:\App.
                                    step = "(MAIN_UPDATE) extracting zip files to " + Directory.GetParent(file).Parent.FullName; // directory of update file minus temp file
                                    if (!_zipApi.OpenZip(file))
                                    {
                                        System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                        throw new Exception(_zipApi.LastErrorText);
                                    }
                                    try
                                    {
                                        if (_localExtractFirst)
                                        {
                                            // Local mode unpacks into a fresh "tmp" folder inside
                                            // the update folder first; an older tmp folder is
                                            // removed so stale files are not copied.
                                            string destPath = Directory.GetParent(file).FullName + @"\tmp";
                                            if (Directory.Exists(destPath))
                                                Directory.Delete(destPath, true);

                                            int fileCount = _zipApi.Unzip(destPath);
                                            // Unzip returns a negative count on failure, and the
                                            // library's error text becomes the exception message.
                                            if (fileCount < 0)
                                            {
                                                System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                                throw new Exception(_zipApi.LastErrorText);
                                            }
                                            else
                                            {
                                                System.Diagnostics.Debug.WriteLine("Success!");

                                                // Copies the unpacked tree over the install folder,
                                                // overwriting existing files, then removes the tmp
                                                // folder.
                                                CopyDirectory(new DirectoryInfo(destPath), new DirectoryInfo(Directory.GetParent(file).Parent.FullName));
                                                Directory.Delete(destPath, true); //delete tmp path
                                            }
                                        }
                                        else
                                        {
                                            int fileCount = _zipApi.Unzip(Directory.GetParent(file).Parent.FullName);
                                            if (fileCount < 0)
                                            {
                                                System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                                throw new Exception(_zipApi.LastErrorText);
                                            }
                                            else
                                            {
                                                System.Diagnostics.Debug.WriteLine("Success!");
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show(ex.Message);
                                        MessageBox.Show("Error in extracting update. Kindly process manually...");
                                        // When extraction fails, the archive is opened with its
                                        // shell-associated program for manual handling and the
                                        // process ends.
                                        Process.Start(file);
                                        Environment.Exit(0);
                                    }
                                }
                                else
                                {
                                    // Retry re-checks for the file in the inner loop; Cancel ends
                                    // the process.
                                    DialogResult result = MessageBox.Show("Update file not available, Retry???", "Retry Update File check", MessageBoxButtons.RetryCancel);
                                    if (result == System.Windows.Forms.DialogResult.Retry)
                                    {
                                        continue;
                                    }

                                    Environment.Exit(0);
                                }
                                break;
                            }

                            //start processing obtained after updation
                            if (!string.IsNullOrEmpty(_fileToExecuteAfterUpdate))
                            {
                                // Starts the post-update program only when it was given and exists
                                // on disk.
                                if (File.Exists(_fileToExecuteAfterUpdate))
                                    Process.Start(_fileToExecuteAfterUpdate);
                            }
                        }
                        else
                        {
                            // A non-archive download is launched, and the version file is still
                            // rewritten below.
                            Process.Start(file);
                        }
                        //write to online txt file
                        File.WriteAllText(_localTxtFilePath, _onlineTxtFileData);

                        // Reports the combined version, e.g. build 6 and patch 0 give "60".
                        if (_regKey != "")//means only tracked customers
                            UpdateVersion(_pname, _regKey, Convert.ToDouble(_updateVer.ToString() + _updatePatchVer.ToString()), true);

                        Environment.Exit(0);

                    }

                }
                catch (Exception ex)
                {
                    // The message is prefixed with `step`, the last phase that was reached.
                    MessageBox.Show(step + ": " + ex.Message);
                    DialogResult result = MessageBox.Show("Retry Update Installation???", "Retry Installation", MessageBoxButtons.RetryCancel);
                    if (result == System.Windows.Forms.DialogResult.Retry)
                    {
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Installs a patch: reached directly for a patch-only run, and chained from
        /// DownloadUpdateAndPatchCompleted once the build is extracted; it records the version and
        /// ends the process.
        /// </summary>
        private void DownloadPatchOnlyCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failed patch download closes the form, which starts the product and ends the
            // process.
            if (e.Error != null)
            {
                MessageBox.Show("Error in downloading patch..." + e.Error.Message);
                Close();
                return;
            }
            // Declared outside the retry loop, so a retried run keeps the last phase name until it
            // is overwritten.
            string step = "";
            while (true)
            {


                try
                {
                    this.BeginInvoke((MethodInvoker)delegate()
                    {
                        txtResponse.AppendText(Environment.NewLine + "Download of Patch Files Completed...Processing it...");
                    });

                    string file = _updateFolder + @"\" + _patchFileName;
                    // As in the update handler, a missing patch file ends the loop and leaves the
                    // form open.
                    if (File.Exists(file))
                    {
                        MessageBox.Show("Pl close the software on all machines and then press OK...", "Close Software on all machines", MessageBoxButtons.OK
                            , MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);

                        #region close files

                        for (int i = 0; i < _filesToClose.Count; i++)
                        {
                            string s = _filesToClose[i];
                            DirectoryInfo di = new DirectoryInfo(_dirVal);
                            try
                            {
                                FileInfo[] tfiles = di.GetFiles("*.TMP");
                                foreach (FileInfo file1 in tfiles)
                                {
                                    step = "deleting tmp files";
                                    File.Delete(file1.FullName);
                                }
                            }
                            catch
                            {
                                //do nothing
                            }
                            try
                            {
                                FileInfo[] rfiles = di.GetFiles("*.PendingOverwrite");
                                foreach (FileInfo file2 in rfiles)
                                {
                                    step = "deleting overwrite files";
                                    File.Delete(file2.FullName);
                                }
                            }
                            catch
                            {
                                // Unlike the *.TMP cleanup, a failure deleting *.PendingOverwrite
                                // files is rethrown, so it reaches the outer catch and the retry
                                // prompt.
                                throw;
                            }
                            Process[] processes = Process.GetProcessesByName(s);
                            foreach (Process proc in processes)
                                proc.Kill();
                        }

                        #endregion

                        if (Path.GetExtension(file).Equals(".zip", StringComparison.CurrentCultureIgnoreCase))
                        {
                            while (true)
                            {
                                if (File.Exists(file))
                                {
                                    this.BeginInvoke((MethodInvoker)delegate()
                                    {
                                        txtResponse.AppendText("\r\n\r\nExtracting Files");
                                    });

                                    step = "(PATCH_UPDATE) extracting zip files to " + Directory.GetParent(file).Parent.FullName; // directory of update file minus temp file
                                    // Here extraction errors are not caught locally; they go to
                                    // the outer catch, which offers to retry the whole patch
                                    // install.
                                    if (!_zipApi.OpenZip(file))
                                    {
                                        System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                        throw new Exception(_zipApi.LastErrorText);
                                    }

                                    if (_localExtractFirst)
                                    {
                                        string destPath = Directory.GetParent(file).FullName + @"\tmp";
                                        if (Directory.Exists(destPath))
                                            Directory.Delete(destPath, true);

                                        // Same tmp-then-copy extraction as the full build, into
                                        // the parent of the update folder.
                                        int fileCount = _zipApi.Unzip(destPath);
                                        if (fileCount < 0)
                                        {
                                            System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                            throw new Exception(_zipApi.LastErrorText);
                                        }
                                        else
                                        {
                                            System.Diagnostics.Debug.WriteLine("Success!");
                                            CopyDirectory(new DirectoryInfo(destPath), new DirectoryInfo(Directory.GetParent(file).Parent.FullName));
                                            Directory.Delete(destPath, true); //delete tmp path
                                        }
                                    }
                                    else
                                    {
                                        int fileCount = _zipApi.Unzip(Directory.GetParent(file).Parent.FullName);
                                        if (fileCount < 0)
                                        {
                                            System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                            throw new Exception(_zipApi.LastErrorText);
                                        }
                                        else
                                        {
                                            System.Diagnostics.Debug.WriteLine("Success!");
                                        }
                                    }
                                }
                                else
                                {
                                    DialogResult result = MessageBox.Show("Update file not available, Retry???", "Retry Update File check", MessageBoxButtons.RetryCancel);
                                    if (result == System.Windows.Forms.DialogResult.Retry)
                                    {
                                        continue;
                                    }

                                    Environment.Exit(0);
                                }
                                break;
                            }

                        }
                        else
                        {
                            Process.Start(file);
                        }
                        // On a patch-only run with the product executable present, the version
                        // file is written and Close leads into FormClosing, which starts the
                        // product and ends the process, so the lines below run only when that
                        // executable is absent or a build was also installed.
                        if (!string.IsNullOrEmpty(_exefileName))
                        {
                            if (File.Exists(_exefileName) && !_updateFlag)
                            {
                                step = "writing " + _localTxtFilePath + " file";
                                File.WriteAllText(_localTxtFilePath, _onlineTxtFileData);
                                Close();
                            }
                        }
                        // After a chained build install the post-update program is started here,
                        // once both the build and the patch are in place.
                        if (_updateFlag)
                        {
                            //start processing obtained after updation if update is completed
                            if (!string.IsNullOrEmpty(_fileToExecuteAfterUpdate))
                            {
                                if (File.Exists(_fileToExecuteAfterUpdate))
                                    Process.Start(_fileToExecuteAfterUpdate);
                            }
                        }

                        //write to online txt file
                        step = "writing " + _localTxtFilePath + " file";
                        // The version file is written last so it reflects both the build and the
                        // patch.
                        File.WriteAllText(_localTxtFilePath, _onlineTxtFileData);

                        if (_regKey != "")//means only tracked customers
                            UpdateVersion(_pname, _regKey, Convert.ToDouble(_updateVer.ToString() + _updatePatchVer.ToString()), true);

                        Environment.Exit(0);

                    }

                }
                catch (Exception ex)
                {
                    MessageBox.Show(step + ": " + ex.Message);
                    DialogResult result = MessageBox.Show("Retry Patch Installation???", "Retry Installation", MessageBoxButtons.RetryCancel);
                    if (result == System.Windows.Forms.DialogResult.Retry)
                    {
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Handles the build download when both a build and a patch are pending: closes processes,
        /// extracts the build and then starts the patch download instead of finishing.
        /// </summary>
        private void DownloadUpdateAndPatchCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // On error the form closes, which starts the existing product and ends the
                // process, so the patch is not downloaded either.
                MessageBox.Show("Error in downloading update..." + e.Error.Message);
                Close();
                return;
            }
            while (true)
            {


                try
                {
                    this.BeginInvoke((MethodInvoker)delegate()
                    {
                        txtResponse.AppendText(Environment.NewLine + "Download of Update Files Completed...Processing it...");
                    });

                    string file = _updateFolder + @"\" + _downloadFileName;
                    // No "close the software" prompt is shown on this path; processes are killed
                    // without asking.
                    if (File.Exists(file))
                    {

                        #region close files

                        for (int i = 0; i < _filesToClose.Count; i++)
                        {
                            string s = _filesToClose[i];
                            // Both temp-file patterns share one try, so a failure on *.TMP also
                            // skips the *.PendingOverwrite cleanup for that pass.
                            try
                            {
                                DirectoryInfo di = new DirectoryInfo(_dirVal);
                                FileInfo[] tfiles = di.GetFiles("*.TMP");
                                foreach (FileInfo file1 in tfiles)
                                {
                                    File.Delete(file1.FullName);
                                }
                                FileInfo[] rfiles = di.GetFiles("*.PendingOverwrite");
                                foreach (FileInfo file2 in rfiles)
                                {
                                    File.Delete(file2.FullName);
                                }
                            }
                            catch
                            {
                                //do nothing
                            }
                            Process[] processes = Process.GetProcessesByName(s);
                            foreach (Process proc in processes)
                                proc.Kill();
                        }

                        #endregion

                        if (Path.GetExtension(file).Equals(".zip", StringComparison.CurrentCultureIgnoreCase))
                        {
                            while (true)
                            {
                                if (File.Exists(file))
                                {
                                    this.BeginInvoke((MethodInvoker)delegate()
                                    {
                                        txtResponse.AppendText("\r\n\r\nExtracting Files");
                                    });

                                    if (!_zipApi.OpenZip(file))
                                    {
                                        System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                        throw new Exception(_zipApi.LastErrorText);
                                    }
                                    // Same two extraction modes as the other handlers; extraction
                                    // errors go to the outer retry prompt.
                                    if (_localExtractFirst)
                                    {
                                        string destPath = Directory.GetParent(file).FullName + @"\tmp";
                                        if (Directory.Exists(destPath))
                                            Directory.Delete(destPath, true);

                                        int fileCount = _zipApi.Unzip(destPath);
                                        if (fileCount < 0)
                                        {
                                            System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                            throw new Exception(_zipApi.LastErrorText);
                                        }
                                        else
                                        {
                                            System.Diagnostics.Debug.WriteLine("Success!");
                                            CopyDirectory(new DirectoryInfo(destPath), new DirectoryInfo(Directory.GetParent(file).Parent.FullName));
                                            Directory.Delete(destPath, true); //delete tmp path
                                        }
                                    }
                                    else
                                    {
                                        int fileCount = _zipApi.Unzip(Directory.GetParent(file).Parent.FullName);
                                        if (fileCount < 0)
                                        {
                                            System.Diagnostics.Debug.WriteLine(_zipApi.LastErrorText);
                                            throw new Exception(_zipApi.LastErrorText);
                                        }
                                        else
                                        {
                                            System.Diagnostics.Debug.WriteLine("Success!");
                                        }
                                    }

                                    //update has been installed..so download only patch now..
                                    txtResponse.AppendText("\r\nDownloading Patch...");
                                    // Only the patch is left; its completion handler writes
                                    // ver.txt, reports the version and ends the process, which is
                                    // why this handler does neither.
                                    try
                                    {
                                        WebClient wc = new WebClient();
                                        wc.Headers.Add("user-agent", "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; .NET CLR 1.0.3705;)");
                                        wc.DownloadFileCompleted += DownloadPatchOnlyCompleted;
                                        wc.DownloadProgressChanged += wc_DownloadProgressChanged;
                                        string outputFile = Path.GetFullPath(_updateFolder + @"\" + _patchFileName);
                                        // The expected size switches to the patch so the progress
                                        // fallback reads correctly for the second download.
                                        _showFileSize = _patchSize;
                                        Uri uri = new Uri(_patchLink);
                                        if (protocol == "https")
                                            uri = uri.SetPort(443);
                                        wc.DownloadFileAsync(uri, outputFile);

                                    }
                                    catch (Exception ex)
                                    {
                                        MessageBox.Show("error: " + ex.Message);
                                    }

                                }
                                else
                                {
                                    DialogResult result = MessageBox.Show("Update file not available, Retry???", "Retry Update File check", MessageBoxButtons.RetryCancel);
                                    if (result == System.Windows.Forms.DialogResult.Retry)
                                    {
                                        continue;
                                    }

                                    Environment.Exit(0);
                                }
                                break;
                            }

                        }
                        else
                        {
                            // A non-archive build is launched and no patch download is started on
                            // this path.
                            Process.Start(file);
                        }

                    }
                }
                catch (Exception ex)
                {
                    // Unlike the other handlers, no `step` prefix is shown here.
                    MessageBox.Show(ex.Message);

                    DialogResult result = MessageBox.Show("Retry Update Installation???", "Retry Installation", MessageBoxButtons.RetryCancel);
                    if (result == System.Windows.Forms.DialogResult.Retry)
                    {
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Also called directly with null arguments by RunWorkerCompleted when nothing is to be
        /// downloaded.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every close, including the calls from the completion handlers, starts the product
        /// executable if it exists and then ends the whole process.
        /// </summary>
        private void FrmAutoUpdater_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!string.IsNullOrEmpty(_exefileName))
            {
                // Passes "open" as the command-line argument, as in CheckUpdates.
                if (File.Exists(_exefileName))
                    Process.Start(_exefileName, "open");
                else
                    MessageBox.Show(_exefileName + " does not exists.");
            }
            else
                MessageBox.Show(_exefileName + " file does not exists.");

            // Ends the process here, so the other form events and any pending downloads never run
            // after closing.
            Environment.Exit(0);
        }

        /// <summary>
        /// Recursively copies every file and subfolder of `source` into `destination`, creating
        /// folders as needed and overwriting files of the same name; files that exist only in the
        /// destination are left in place.
        /// </summary>
        public static void CopyDirectory(DirectoryInfo source, DirectoryInfo destination)
        {
            if (!destination.Exists)
            {
                destination.Create();
            }

            // Copy all files.
            FileInfo[] files = source.GetFiles();
            foreach (FileInfo file in files)
            {
                // Overwrite is true, so installed files are replaced by the extracted copies.
                file.CopyTo(Path.Combine(destination.FullName, file.Name), true);
            }

            // Process subdirectories.
            DirectoryInfo[] dirs = source.GetDirectories();
            foreach (DirectoryInfo dir in dirs)
            {
                // Get destination directory.
                string destinationDir = Path.Combine(destination.FullName, dir.Name);

                // Call CopyDirectory() recursively.
                CopyDirectory(dir, new DirectoryInfo(destinationDir));
            }
        }

        #endregion

    }
}
