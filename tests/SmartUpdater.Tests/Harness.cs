using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SmartUpdater.Tests
{
    // One job run: an install folder holding a copy of the built program, the stand-in update
    // server on a free port serving a folder of its own, and the program started as a user would,
    // under Mono and the display, its dialogs answered with xdotool.
    sealed class Harness : IDisposable
    {
        /// <summary>
        /// Found by walking up from the test assembly's folder to the first folder holding
        /// SmartUpdater.slnx.
        /// </summary>
        static readonly string Repo = FindRepo();
        /// <summary>
        /// One HOME for every harness and every process it starts; Dispose does not clear it, so
        /// whatever is written there stays from test to test.
        /// </summary>
        static readonly string Home = Path.Combine(Path.GetTempPath(), "smartupdater-tests-home");
        /// <summary>
        /// Compiled at most once per test run, on the first use of MarkerExe.
        /// </summary>
        static readonly Lazy<string> Marker = new Lazy<string>(CompileMarker);

        /// <summary>
        /// A GUID-named folder for each harness, so runs never share install or server files;
        /// Dispose deletes it.
        /// </summary>
        readonly string _dir = Path.Combine(Path.GetTempPath(), "smartupdater-tests", Guid.NewGuid().ToString("N"));
        readonly Process _server;
        readonly int _port;
        Process _program;
        /// <summary>
        /// Reading stderr starts in Start, so a full pipe cannot stall the program; Answer shows
        /// the result only once the program has ended.
        /// </summary>
        System.Threading.Tasks.Task<string> _programErrors;

        public string Root { get; }
        public string Install { get; }

        // The program's LANG, which sets its culture under Mono (null: as the tests have it).
        public string Lang { get; set; }

        public Harness(string project, string installFolder = "app")
        {
            Root = Path.Combine(_dir, "root");
            Install = Path.Combine(_dir, installFolder);
            Directory.CreateDirectory(Root);
            Directory.CreateDirectory(Install);
            // The build configuration is taken from the tests' own output path, for example
            // Release, so tests run against a program built the same way; only top-level files are
            // copied.
            string bin = Path.Combine(Repo, "src", project, "bin", Configuration(), "net48");
            foreach (string file in Directory.GetFiles(bin))
                File.Copy(file, Path.Combine(Install, Path.GetFileName(file)));

            // Binding port 0 makes the system pick a free port; the listener is stopped at once so
            // the server can bind that port itself.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            _port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Directory.CreateDirectory(Home);
            _server = StartProcess("bash", Quote(Path.Combine(Repo, "stubs", "UpdateServer", "start.sh")) + " " + _port + " " + Quote(Root), _dir);
            // Waits up to 60 s for the server's first log line, written after its listener has
            // started.
            Until(() => Log.Contains("listening"), 60, () => "the update server did not start");
        }

        public string Log
        {
            get
            {
                // A missing log or folder raises an IOException subclass and reads as empty, so
                // Until can poll before the server has written anything.
                try { return File.ReadAllText(Path.Combine(Root, "server.log")); }
                catch (IOException) { return ""; }
            }
        }

        public string InstallFile(string name) => Path.Combine(Install, name);

        // Puts a file on the stand-in server at http://host/path.
        public void Serve(string hostAndPath, byte[] content)
        {
            string file = Path.Combine(Root, hostAndPath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, content);
        }

        public void Serve(string hostAndPath, string content) => Serve(hostAndPath, System.Text.Encoding.UTF8.GetBytes(content));

        // A tiny managed program that writes its arguments to <its own name>.ran beside itself:
        // the product's exe, the file to execute after an update, or an installer.
        public static byte[] MarkerExe => File.ReadAllBytes(Marker.Value);

        /// <summary>
        /// When the program starts this name, for example smarttax.exe with the argument open, the
        /// marker writes "open" into smarttax.ran.
        /// </summary>
        public void PlaceMarker(string name) => File.WriteAllBytes(InstallFile(name), MarkerExe);

        /// <summary>
        /// Arguments come in name and content pairs: Zip("a.txt", "x", "sub/b.txt", "y") gives two
        /// entries. leaveOpen keeps the MemoryStream usable after the archive is disposed, which is
        /// when the archive finishes writing, so ToArray must come after the using block.
        /// </summary>
        public static byte[] Zip(params string[] namesAndContents)
        {
            MemoryStream memory = new MemoryStream();
            using (ZipArchive zip = new ZipArchive(memory, ZipArchiveMode.Create, true))
                for (int i = 0; i < namesAndContents.Length; i += 2)
                    using (StreamWriter writer = new StreamWriter(zip.CreateEntry(namesAndContents[i]).Open()))
                        writer.Write(namesAndContents[i + 1]);
            return memory.ToArray();
        }

        public Process Start(string exe, params string[] args)
        {
            // Runs in the install folder, with http_proxy set to this harness's server and LANG
            // set when Lang is given; every argument, the exe path included, is wrapped in double
            // quotes.
            _program = StartProcess("mono", string.Join(" ", new[] { Path.Combine(Install, exe) }.Concat(args).Select(Quote)), Install, _port, Lang);
            _programErrors = _program.StandardError.ReadToEndAsync();
            return _program;
        }

        // Waits for the next message box, then clicks its button named button (by default its
        // first one: OK, Retry or Yes).
        public void Answer(string button = "OK|Retry|Yes")
        {
            // The button is a window whose whole name is its text, so the anchored pattern matches
            // "OK", "Retry" or "Yes" exactly and not a title that merely contains them.
            string pattern = "^(" + button + ")$", dialog = null;
            // Waits up to 60 s; on failure, the message lists the visible windows and, if the
            // program has ended, its exit code and stderr.
            Until(() => (dialog = Windows(pattern).FirstOrDefault()) != null, 60, () => "no " + button + " dialog appeared; " + Shown() +
                (_program.HasExited ? "; the program ended with " + _program.ExitCode + ": " + _programErrors.Result : "; the program runs"));
            Thread.Sleep(300);
            // Now and then a click is lost (seen on a cold start): click again while the dialog stays.
            DateTime clicked = DateTime.MinValue;
            // Clicks at 10,5 inside the button at most every 5 s, for up to 30 s, until that
            // window id is gone. The check is by id, not by name, so a following box with the same
            // button does not count as the first staying open.
            Until(() =>
            {
                if (DateTime.Now - clicked > TimeSpan.FromSeconds(5))
                {
                    Xdotool("mousemove --window " + dialog + " 10 5 click 1");
                    clicked = DateTime.Now;
                }
                return !Windows(pattern).Contains(dialog);
            }, 30, () => "the dialog stayed open");
        }

        public bool WindowShown(string title) => Windows("^" + title + "$").Any();

        public static void Ends(Process program)
        {
            // Allows 60 s; a run only passes if it exits with code 0.
            Assert.True(program.WaitForExit(60000), "the program did not end; " + (program.HasExited ? "" : Shown()));
            Assert.Equal(0, program.ExitCode);
        }

        public void Dispose()
        {
            // Kill on a process that has already ended throws InvalidOperationException, which is
            // ignored so the rest of the cleanup still runs.
            try { _program?.Kill(); } catch (InvalidOperationException) { }
            try { _server.Kill(); } catch (InvalidOperationException) { }
            _server.WaitForExit(5000);
            try { Directory.Delete(_dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// The pattern "." matches every visible window with a non-empty name.
        /// </summary>
        static string Shown() => "windows: " + string.Join(", ", Windows(".").Select(w => Xdotool("getwindowname " + w).Trim()));

        static string[] Windows(string name)
        {
            return Xdotool("search --onlyvisible --name " + Quote(name)).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        static string Xdotool(string args)
        {
            using (Process p = StartProcess("xdotool", args, null))
            {
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        static void Until(Func<bool> condition, int seconds, Func<string> failure)
        {
            // Polls every 250 ms. failure() is called only once time has run out, so its xdotool
            // calls are not made on every pass.
            for (DateTime end = DateTime.Now.AddSeconds(seconds); !condition(); Thread.Sleep(250))
                Assert.True(DateTime.Now < end, DateTime.Now < end ? "" : failure());
        }

        static Process StartProcess(string file, string args, string workingDirectory, int port = 0, string lang = null)
        {
            // Only mono runs get stderr redirected, because Start reads it.
            ProcessStartInfo info = new ProcessStartInfo(file, args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = file == "mono",
                WorkingDirectory = workingDirectory ?? Path.GetTempPath(),
            };
            info.EnvironmentVariables["HOME"] = Home;
            // Asks Mono to map Windows-style paths, such as backslashes and differing letter case,
            // for the program.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            // A port of 0 means no proxy, as for the server, xdotool and mcs.
            if (port != 0)
                info.EnvironmentVariables["http_proxy"] = "http://127.0.0.1:" + port;
            if (lang != null)
                info.EnvironmentVariables["LANG"] = lang;
            Process process = Process.Start(info);
            // stdout is drained into Stream.Null for every process but xdotool, whose output
            // Xdotool reads itself.
            if (file != "xdotool")
                process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
            return process;
        }

        static string Quote(string s) => "\"" + s + "\"";

        static string FindRepo()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "SmartUpdater.slnx")))
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            return dir;
        }

        static string Configuration()
        {
            // The folder after the last "bin" in the test's base path: …/bin/Release/net48/ gives
            // Release.
            string[] parts = AppDomain.CurrentDomain.BaseDirectory.Split(Path.DirectorySeparatorChar);
            return parts[Array.LastIndexOf(parts, "bin") + 1];
        }

        static string CompileMarker()
        {
            string dir = Path.Combine(Path.GetTempPath(), "smartupdater-tests");
            Directory.CreateDirectory(dir);
            string source = Path.Combine(dir, "marker.cs");
            // The marker writes its arguments, joined by spaces, to its own path with the
            // extension changed to .ran.
            File.WriteAllText(source, "class Marker { static void Main(string[] args) { string exe = " +
                "System.Reflection.Assembly.GetEntryAssembly().Location; System.IO.File.WriteAllText(" +
                "System.IO.Path.ChangeExtension(exe, \".ran\"), string.Join(\" \", args)); } }");
            string exePath = Path.Combine(dir, "marker.exe");
            using (Process mcs = StartProcess("mcs", "-out:" + Quote(exePath) + " " + Quote(source), dir))
                mcs.WaitForExit();
            return exePath;
        }
    }
}
