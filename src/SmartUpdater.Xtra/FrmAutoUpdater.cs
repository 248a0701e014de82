/*
 * Checks a remote text manifest for a newer version of one of three products, shows its release
 * notes, and installs the update either from a share on a named server or by downloading it. The
 * constructor picks the manifest address and the product name. Loading the form docks it
 * bottom-right and starts bwUpdate, whose DoWork runs CheckUpdates on a worker thread and sets
 * _updateFlag. Its RunWorkerCompleted starts an asynchronous WebClient download, and
 * DownloadCompleted stops the running product, extracts or launches the package, copies it to the
 * server share and exits the process. Control writes made from the worker thread are queued
 * through BeginInvoke.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using DevExpress.XtraEditors;
using System.ComponentModel;
using Ionic.Zip;
using Microsoft.VisualBasic.FileIO;
using System.Net.Cache;
using System.Globalization;

namespace SmartUpdater
{
    public class FrmAutoUpdater : XtraForm
    {
        /// <summary>
        /// Read by both bwUpdate handlers. It is set true only at the end of a successful check
        /// that found a newer version and did not exit through the server install. It stays false
        /// when there is no update, or after an error the user cancels.
        /// </summary>
        bool _updateFlag;
        /// <summary>
        /// The second non-empty manifest line, which is the URL the download reads from.
        /// </summary>
        string _downloadLink;
        string _updateFolder;
        string _updateFileLink;
        /// <summary>
        /// The third non-empty manifest line. The same name is used under _updateFolder, on the
        /// server share, and in the extraction path.
        /// </summary>
        string _downloadFileName;
        string _fileToExecute;
        string _serverName;
        /// <summary>
        /// Folder of the executing assembly. Only the presence of https.txt inside it is checked;
        /// its content is never read.
        /// </summary>
        internal static string _dirval = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        /// <summary>
        /// Used to build every manifest URL, so it must be final before GetUpdateFileLink runs.
        /// </summary>
        string _protocol = "http";

        /// <summary>
        /// Parsed from the first manifest line with the invariant culture, so "3.2" reads as 3.2
        /// even where the local decimal separator is a comma.
        /// </summary>
        double _updateVer;
        /// <summary>
        /// The fourth non-empty manifest line, in bytes. It is used for the percentage only when
        /// the server sends no length.
        /// </summary>
        long _fileSize;
        double _localVer;
        /// <summary>
        /// Replaced by GetUpdateFileLink. It builds the share path \\server\&lt;name&gt; Updates\
        /// and the process name &lt;name&gt;WinUi that gets killed.
        /// </summary>
        private string _productName = "SmartGst";

        private PanelControl panelControl1;
        private LabelControl lblDownloadStatus;
        private ProgressBarControl progressDownload;
        private MemoEdit txtResponse;
        private BackgroundWorker bwUpdate;
        private SimpleButton btnClose;
        private IContainer components = null;

        /// <summary>
        /// InitializeComponent runs first, then the protocol is settled before GetUpdateFileLink,
        /// which uses _protocol to build the link. GetUpdateFileLink also probes the main host
        /// synchronously with a 5 second timeout. An empty serverName turns off every share lookup
        /// and copy.
        /// </summary>
        public FrmAutoUpdater(double localVer, string updateFolder,string pName, string regKey, string serverName = "")
        {
            
            
            InitializeComponent();
            if (File.Exists(_dirval + "\\https.txt"))
                _protocol = "https";
            
            try
            {
                // A non-empty key passes product, key and local version to UpdateVersionAsync
                // without awaiting it. Exceptions thrown while making the call are swallowed so
                // the form still opens.
                if (regKey != "")
                    new ServiceVerTracker().UpdateVersionAsync(pName, regKey, localVer, true);
            }
            catch { }

            _localVer = localVer;
            _updateFolder = updateFolder;
            _updateFileLink = GetUpdateFileLink(pName);
            _serverName = serverName;
        }

        /// <summary>
        /// Returns the whole manifest text. Any failure is rethrown as a plain Exception with a
        /// message prefix; CheckUpdates catches it and offers a retry.
        /// </summary>
        public string GetLatestVerionFile()
        {
            try
            {
                using (WebClient client = new WebClient())
                {
                    client.Headers.Add("user-agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");

                    // NoCacheNoStore forces a fresh read, so a cached older manifest cannot hide a
                    // new version.
                    client.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                    Stream stream = client.OpenRead(_updateFileLink);
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Error in fetching new verion,try again..." + ex.Message);
            }
        }

        /// <summary>
        /// Expects a manifest of version, download URL, file name and size in bytes, followed by
        /// release-note lines. Runs on the bwUpdate thread: text goes through BeginInvoke, while
        /// message boxes are shown directly with DefaultDesktopOnly. The loop repeats only when the
        /// user picks Retry after an exception; every other path reaches the break.
        /// </summary>
        public void CheckUpdates()
        {
            while (true)
            {
                BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("Checking for update...")));
                try
                {
                    string data = GetLatestVerionFile();
                    // The first split keeps empty entries, so element 0 is the first line even
                    // with \r\n endings. A blank or non-numeric first line throws FormatException,
                    // which leads to the retry prompt.
                    _updateVer = Convert.ToDouble(data.Split('\r', '\n').FirstOrDefault(), CultureInfo.InvariantCulture);

                    if (_updateVer > _localVer)
                    {
                        BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\nNew Update found...")));
                        // Dropping empty entries keeps \r\n pairs and blank lines from shifting
                        // the indexes. For "3.2\r\nURL\r\nu.zip\r\n1048576\r\nFixes", the link is
                        // URL, the name is u.zip, the size is 1048576 and "Fixes" is shown. Fewer
                        // than four non-empty lines throw and lead to the retry prompt.
                        string[] dataarr = data.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                        _downloadLink = dataarr[1];
                        _downloadFileName = dataarr[2];
                        _fileSize = long.Parse(dataarr[3]);

                        BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\n\r\n")));
                        for (int i = 4; i <= dataarr.Length - 1; i++)
                        {
                            // s1 is a fresh variable per iteration, so each queued lambda appends
                            // its own line instead of reading i after the loop has moved on.
                            string s1 = dataarr[i];
                            BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\n" + s1)));
                        }

                        BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\n**********************************")));

                        // The share file must already hold a package with the manifest's file
                        // name.
                        if (!String.IsNullOrEmpty(_serverName) && File.Exists(@"\\" + _serverName + @"\" + _productName + @" Updates\" + _downloadFileName))
                        {
                            DialogResult result = MessageBox.Show("Update is available on Server machine, Do you want to install update from server???", "Update Available on Server", MessageBoxButtons.YesNo, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                            if (result == DialogResult.Yes)
                            {
                                string updateFile = Path.GetFullPath(_updateFolder + "/" + _downloadFileName);

                                if (!Directory.Exists(_updateFolder))
                                    Directory.CreateDirectory(_updateFolder);
                                try
                                {
                                    // When this machine is the server, no copy is made and the
                                    // file must already be in the local update folder. Copy
                                    // failures are ignored; the File.Exists check below decides
                                    // what happens next.
                                    if (!Environment.MachineName.Equals(_serverName, StringComparison.InvariantCultureIgnoreCase))
                                        FileSystem.CopyFile(@"\\" + _serverName + @"\" + _productName + @" Updates\" + _downloadFileName, updateFile, UIOption.AllDialogs);
                                }
                                catch { }

                                // If the file is absent, control falls through to set _updateFlag,
                                // and the normal download runs instead.
                                if (File.Exists(updateFile))
                                {
                                    MessageBox.Show("For Updating Software, Pl close the software and press OK...", "Close Software", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                                    Process[] runningProcesses = Process.GetProcessesByName(_productName+"WinUi");
                                    foreach (Process p in runningProcesses)
                                    {
                                        p.Kill();
                                    }

                                    string ext = Path.GetExtension(updateFile);
                                    if (ext == ".zip")
                                    {
                                        BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\n\r\nExtracting Files")));

                                        // Entry names are read as UTF-8 here. DownloadCompleted
                                        // uses default ReadOptions instead.
                                        ReadOptions options = new ReadOptions {Encoding = Encoding.UTF8};
                                        using (ZipFile zip1 = ZipFile.Read(updateFile, options))
                                        {
                                            zip1.ExtractAll(Directory.GetParent(updateFile).Parent.FullName, ExtractExistingFileAction.OverwriteSilently);
                                        }

                                        if (!String.IsNullOrEmpty(_fileToExecute))
                                        {
                                            if (File.Exists(_fileToExecute))
                                                Process.Start(_fileToExecute);
                                        }
                                    }
                                    else
                                        Process.Start(updateFile);

                                    // Environment.Exit ends the process at once. _updateFlag is
                                    // therefore never set and no download starts.
                                    BeginInvoke((MethodInvoker)(() => this.Hide()));
                                    Environment.Exit(0);
                                }
                            }
                        }

                        // Reached when the user declined the server copy, the share had no file,
                        // or the copied file did not appear.
                        _updateFlag = true;
                    }
                    else
                    {
                        _updateFlag = false;
                        BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\nNo update found...")));
                        BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\nApplication is running latest version...")));
                    }
                    
                        
                }
                catch (Exception ex)
                {
                    // After an error, the user sees two dialogs. Retry repeats the whole check,
                    // including the manifest fetch. Cancel breaks with _updateFlag false, so
                    // RunWorkerCompleted closes the form.
                    BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\nError:" + ex.Message)));
                    MessageBox.Show("Error in updating..." + ex.Message);
                    DialogResult result = MessageBox.Show("Retry checking for Update???", "Retry Update ", MessageBoxButtons.RetryCancel);
                    if (result == DialogResult.Retry)
                    {
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// True only for a 200 OK response within 5 seconds. Other statuses, timeouts and malformed
        /// URLs all give false.
        /// </summary>
        public static bool IsUrlAvailable(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 5000;
                request.Method = "GET";
                request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0";
                try
                {
                    // this call performs the request and returns after the headers 
                    // were retrieved, without downloading the actual content
                    using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                    {
                        return response.StatusCode == HttpStatusCode.OK;
                    }
                }
                catch (WebException)
                {
                    // an error occured, typically a 400-something or 500-something statuscode
                    return false;
                }
            }
            catch (Exception)
            {
                // something else went wrong
            }
            return false;
        }
        /// <summary>
        /// Maps a product code to its manifest URL and sets _productName. The mirror is used
        /// whenever the main host fails the probe, and the mirror itself is not probed. An unknown
        /// code returns an empty string and leaves the default product name.
        /// </summary>
        private string GetUpdateFileLink(string pName)
        {
            switch (pName)
            {
                case "sgst":
                    {
                        string fileLink = _protocol + "://www.updates-main.example/updates/sgst.txt";
                        var result = IsUrlAvailable(fileLink);
                        if (!result)
                            fileLink = _protocol + "://www.updates-mirror.example/updates/sgst.txt";
                        _productName = "SmartGst";
                        return fileLink;
                    }
                case "sbil":
                {
                    string fileLink = _protocol + "://www.updates-main.example/updates/sbil.txt";
                        var result = IsUrlAvailable(fileLink);
                        if (!result)
                            fileLink = _protocol + "://www.updates-mirror.example/updates/sbil.txt";
                        _productName = "SmartBilling";
                        return fileLink;
                    }
                case "staxN":
                    {
                    string fileLink = _protocol + "://www.updates-main.example/updates/staxN.txt";
                        var result = IsUrlAvailable(fileLink);
                        if (!result)
                            fileLink = _protocol + "://www.updates-mirror.example/updates/staxN.txt";
                        _productName = "SmartTax";
                        return fileLink;
                    }
            }
            return "";
        }

        /// <summary>
        /// Anchors the window's bottom-right corner to the working area. For a 1920x1040 area and a
        /// 720x330 form, the location is (1200, 710). The update check then starts off the UI
        /// thread.
        /// </summary>
        private void FrmUpdater_Load(object sender, EventArgs e)
        {
            var desktopHeight = Screen.GetWorkingArea(this).Bottom;
            var desktopWidth = Screen.GetWorkingArea(this).Right;
            Location = new System.Drawing.Point(desktopWidth - Width, desktopHeight - Height);
            bwUpdate.RunWorkerAsync();
        }


        /// <summary>
        /// The progress bar is revealed only when a download will follow.
        /// </summary>
        private void bwUpdate_DoWork(object sender, DoWorkEventArgs e)
        {
            CheckUpdates();
            if (_updateFlag)
                BeginInvoke((MethodInvoker)(() => progressDownload.Visible = true));
        }

        /// <summary>
        /// Runs on the UI thread, so the text box is written directly. Because the download is
        /// started from here, WebClient raises its progress and completion events on this thread
        /// too. e.Error is not inspected, since CheckUpdates catches its own exceptions.
        /// </summary>
        private void bwUpdate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                if (_updateFlag)    
                {
                    txtResponse.AppendText("\r\nDownloading Update...");
                    

                    try
                    {
                        WebClient client = new WebClient();
                        client.Headers.Add("user-agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");
                        client.DownloadFileCompleted += new AsyncCompletedEventHandler(DownloadCompleted);
                        client.DownloadProgressChanged += wc_DownloadProgressChanged;
                        // Same path construction as the server branch, so both install routes look
                        // for the package in one place.
                        var path = Path.GetFullPath( _updateFolder + "/" + _downloadFileName);
                        if (!Directory.Exists(_updateFolder))
                            Directory.CreateDirectory(_updateFolder);
                        client.DownloadFileAsync(new System.Uri(_downloadLink), path);   
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("error: " + ex.Message);
                    }

                }
                else
                {
                    // No newer version, or the check was cancelled, so the form simply closes.
                    btnClose_Click(null,null);
                } 
                

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// When the response has a length, the bar runs from 0 to that byte count. Otherwise
        /// TotalBytesToReceive is -1 and the manifest size drives a 0–100 percentage.
        /// </summary>
        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                if ((int)e.TotalBytesToReceive >= 0)
                {
                    progressDownload.Properties.Maximum = (int)e.TotalBytesToReceive;
                    progressDownload.EditValue = (int) e.BytesReceived;
                    lblDownloadStatus.Text = "Downloaded " + e.BytesReceived + " bytes of " + e.TotalBytesToReceive +
                                             " bytes";
                }
                else
                {
                    double bytesIn = e.BytesReceived;
                    // With a size of 1048576 and 600000 bytes received, this gives 57.2. A zero
                    // size gives infinity, which the cap below turns into 100.
                    double percentage = bytesIn/_fileSize*100;
                    if (percentage > 100)
                        percentage = 100;
                    // Rounds and converts the percentage to int, so 57.2 becomes 57.
                    progressDownload.EditValue = int.Parse(Math.Round(percentage).ToString());
                    lblDownloadStatus.Text = "Downloaded " + bytesIn + " bytes of " + _fileSize + " bytes";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// A failed download shows the error and closes the form. On success the user is asked to
        /// close the product, its processes are killed, and the package is installed and shared
        /// before the process exits. The outer loop reruns the install only when the user picks
        /// Retry after an exception.
        /// </summary>
        private void DownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                MessageBox.Show("Error in downloading update..." + e.Error.Message);
                Close();
                return;
            }
            while (true)
            {
                try
                {
                    BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\nDownload Complete...")));
                    string pathFrom = _updateFolder + "/" + _downloadFileName;
                    // If the downloaded file is missing here, nothing is installed and the loop
                    // breaks, leaving the form open.
                    if (File.Exists(pathFrom))
                    {
                        MessageBox.Show("Pl close the software and press OK...", "Close Software", MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                        Process[] runningProcesses = Process.GetProcessesByName(_productName + @"WinUi");
                        foreach (Process p in runningProcesses)
                        {
                            p.Kill();
                        }

                        if (
                            Path.GetExtension(pathFrom)
                                .Equals(".zip", StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Keeps asking while the zip is missing. Cancel ends the whole
                            // process.
                            while (true)
                            {
                                if (File.Exists(pathFrom))
                                {
                                    // The package is copied to the share before extraction so that
                                    // other machines' CheckUpdates can find it. A copy error here
                                    // is not caught locally and goes to the outer retry prompt.
                                    if (!String.IsNullOrEmpty(_serverName) && Directory.Exists(@"\\" + _serverName + @"\" + _productName + @" Updates"))
                                    {
                                        if (!Environment.MachineName.Equals(_serverName, StringComparison.InvariantCultureIgnoreCase))
                                            FileSystem.CopyFile(pathFrom, @"\\" + _serverName + @"\" + _productName + @" Updates\" + _downloadFileName, UIOption.AllDialogs);
                                    }

                                    BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\n\r\nExtracting Files")));

                                    // Default options, unlike the UTF-8 encoding used in the
                                    // server branch of CheckUpdates.
                                    ReadOptions options =  new ReadOptions();
                                    using (ZipFile zip1 = ZipFile.Read(pathFrom, options))
                                    {
                                        // Same target as the server branch: the parent of the
                                        // update folder.
                                        zip1.ExtractAll(Directory.GetParent(pathFrom).Parent.FullName, ExtractExistingFileAction.OverwriteSilently);
                                    }


                                    if (!String.IsNullOrEmpty(_fileToExecute))
                                    {
                                        if (File.Exists(_fileToExecute))
                                            Process.Start(_fileToExecute);
                                    }

                                    break;
                                }
                                else
                                {
                                    DialogResult result = MessageBox.Show("Update file not available, Retry???",
                                        "Retry Update File check", MessageBoxButtons.RetryCancel);
                                    if (result == DialogResult.Retry)
                                    {
                                        continue;
                                    }
                                    Environment.Exit(0);
                                }
                            }
                        }
                        else
                        {
                            // In the non-zip branch, copy failures are ignored so the package
                            // still starts.
                            try
                            {
                                if (!String.IsNullOrEmpty(_serverName) && Directory.Exists(@"\\" + _serverName + @"\" + _productName + @" Updates"))
                                {
                                    if (!Environment.MachineName.Equals(_serverName, StringComparison.InvariantCultureIgnoreCase))
                                        FileSystem.CopyFile(pathFrom, @"\\" + _serverName + @"\" + _productName + @" Updates\" + _downloadFileName, UIOption.AllDialogs);
                                }
                            }
                            catch (Exception)
                            {

                            }

                            // A non-zip package, such as an installer, is opened through its shell
                            // association.
                            Process.Start(pathFrom);
                        }

                        // After extraction or launch, the process ends and control never returns
                        // to the form.
                        Environment.Exit(0);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    // Retry starts again from "Download Complete", including the close prompt and
                    // the process kill.
                    DialogResult dr = MessageBox.Show("Retry Update Installation???", "Retry Installation", MessageBoxButtons.RetryCancel);
                    if (dr == DialogResult.Retry)
                    {
                        continue;
                    }
                }
                break;
            }
        }

        /// <summary>
        /// Also called with null arguments when no update was found.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void bwDownload_DoWork(object sender, DoWorkEventArgs e)
        {
            WebClient client = new WebClient();
            client.Headers.Add("user-agent", "Mozilla/5.0 (Windows NT 10.0; WOW64; rv:53.0) Gecko/20100101 Firefox/53.0");
            client.DownloadFile("http://www.updates-main.example/downloads/Sdf/Update" + _updateVer + ".msi", _updateFolder + "/" + "Update" + _updateVer + ".msi");
        }

        private void bwDownload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            BeginInvoke((MethodInvoker)(() => txtResponse.AppendText("\r\nDownload Complete...")));

            if (File.Exists(_updateFolder + "/" + "Update" + _updateVer + ".msi"))
            {
                Process.Start(_updateFolder + "/" + "Update" + _updateVer + ".msi");
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Disposes the designer container before the base form cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires the Load handler and both bwUpdate events. Those handlers
        /// are what drive the whole check-and-install sequence.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmAutoUpdater));
            panelControl1 = new PanelControl();
            btnClose = new SimpleButton();
            lblDownloadStatus = new LabelControl();
            progressDownload = new ProgressBarControl();
            txtResponse = new MemoEdit();
            bwUpdate = new BackgroundWorker();
            ((ISupportInitialize)panelControl1).BeginInit();
            panelControl1.SuspendLayout();
            ((ISupportInitialize)progressDownload.Properties).BeginInit();
            ((ISupportInitialize)txtResponse.Properties).BeginInit();
            SuspendLayout();
            // 
            // panelControl1
            // 
            panelControl1.Controls.Add(btnClose);
            panelControl1.Controls.Add(lblDownloadStatus);
            panelControl1.Controls.Add(progressDownload);
            panelControl1.Controls.Add(txtResponse);
            panelControl1.Dock = DockStyle.Fill;
            panelControl1.Location = new Point(0, 0);
            panelControl1.Name = "panelControl1";
            panelControl1.Size = new Size(703, 289);
            panelControl1.TabIndex = 0;
            // 
            // btnClose
            // 
            btnClose.Location = new Point(616, 324);
            btnClose.Name = "btnClose";
            btnClose.Size = new Size(11, 23);
            btnClose.TabIndex = 6;
            btnClose.Text = "X";
            btnClose.Click += new EventHandler(btnClose_Click);
            // 
            // lblDownloadStatus
            // 
            lblDownloadStatus.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
            lblDownloadStatus.AutoSizeMode = LabelAutoSizeMode.None;
            lblDownloadStatus.Location = new Point(6, 245);
            lblDownloadStatus.Name = "lblDownloadStatus";
            lblDownloadStatus.Size = new Size(692, 14);
            lblDownloadStatus.TabIndex = 5;
            lblDownloadStatus.Text = "-";
            // 
            // progressDownload
            // 
            progressDownload.Location = new Point(5, 265);
            progressDownload.Name = "progressDownload";
            progressDownload.Size = new Size(693, 18);
            progressDownload.TabIndex = 4;
            // 
            // txtResponse
            // 
            txtResponse.Location = new Point(5, 5);
            txtResponse.Name = "txtResponse";
            txtResponse.Properties.ScrollBars = ScrollBars.None;
            txtResponse.Size = new Size(693, 234);
            txtResponse.TabIndex = 3;
            // 
            // bwUpdate
            // 
            bwUpdate.WorkerReportsProgress = true;
            bwUpdate.WorkerSupportsCancellation = true;
            bwUpdate.DoWork += new DoWorkEventHandler(bwUpdate_DoWork);
            bwUpdate.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwUpdate_RunWorkerCompleted);
            // 
            // FrmAutoUpdater
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(703, 289);
            Controls.Add(panelControl1);
            Icon = (Icon)resources.GetObject("$this.Icon");
            Name = "FrmAutoUpdater";
            Text = "Auto Updater";
            Load += new EventHandler(FrmUpdater_Load);
            ((ISupportInitialize)panelControl1).EndInit();
            panelControl1.ResumeLayout(false);
            ((ISupportInitialize)progressDownload.Properties).EndInit();
            ((ISupportInitialize)txtResponse.Properties).EndInit();
            ResumeLayout(false);
        }
    }
}
