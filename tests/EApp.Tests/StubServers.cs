/*
 * Runs two local Python servers as child processes for tests in the "Stubs" collection, one on
 * port 9898 started from stubs/api_stub.py and an SMTP receiver on port 2525 whose printed output
 * is collected. The constructor starts both processes before waiting on either port, so they boot
 * side by side, and it returns only once each port accepts a connection. The SMTP output is
 * appended on a reader thread and read back through Mails, so both sides lock the same builder.
 * Dispose kills whichever process is still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

namespace EApp.Tests
{
    /// <summary>
    /// Starts the API and PDF stand-in (stubs/api_stub.py) and an SMTP receiver for the tests
    /// that go through the services, and stops them after these tests.
    /// </summary>
    public sealed class StubServers : IDisposable
    {
        /// <summary>
        /// Found by walking up from the test binaries' folder until a folder holding
        /// stubs/api_stub.py turns up.
        /// </summary>
        public static readonly string RepoRoot = FindRepoRoot();

        private readonly Process _api;
        private readonly Process _smtp;
        /// <summary>
        /// Filled from the SMTP process's output thread, so every access locks on this instance.
        /// </summary>
        private readonly StringBuilder _mails = new StringBuilder();

        public StubServers()
        {
            _api = Start("python3", Quote(Path.Combine(RepoRoot, "stubs", "api_stub.py")), null);
            // The -u flag keeps Python from buffering its output, so received mails show up in
            // Mails as they are printed.
            _smtp = Start("/usr/bin/python3", "-u -m aiosmtpd -n -l 127.0.0.1:2525", _mails);
            WaitForPort(9898);
            WaitForPort(2525);
        }

        /// <summary>What the SMTP receiver has printed of the mails it received.</summary>
        public string Mails
        {
            get { lock (_mails) { return _mails.ToString(); } }
        }

        public void Dispose()
        {
            foreach (var process in new[] { _api, _smtp })
            {
                if (!process.HasExited)
                {
                    // A process that has already exited is skipped, because Kill is only called on
                    // one still running.
                    process.Kill();
                }
            }
        }

        /// <summary>Starts a server, reading what it prints so that its pipes never fill.</summary>
        private static Process Start(string fileName, string arguments, StringBuilder output)
        {
            var process = Process.Start(new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // Runs on a thread-pool thread for each line; at end of stream e.Data is null and
            // AppendLine then adds just a line break.
            process.OutputDataReceived += (sender, e) =>
            {
                if (output != null)
                {
                    lock (output) { output.AppendLine(e.Data); }
                }
            };
            // Standard error is read and dropped so that a full pipe cannot block the server.
            process.ErrorDataReceived += (sender, e) => { };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        private static void WaitForPort(int port)
        {
            // Tries 100 times with 100 ms pauses, so a server gets about ten seconds (plus connect
            // time) before the exception below.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port))
                    {
                        return;
                    }
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("Nothing listens on port " + port);
        }

        private static string Quote(string path)
        {
            // Keeps a repository path containing spaces as a single argument to python3.
            return "\"" + path + "\"";
        }

        private static string FindRepoRoot()
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "stubs", "api_stub.py")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }
    }

    /// <summary>
    /// xUnit builds a single StubServers for all test classes in this collection and disposes it
    /// after the last one finishes.
    /// </summary>
    [CollectionDefinition("Stubs")]
    public class StubsCollection : ICollectionFixture<StubServers>
    {
    }
}
