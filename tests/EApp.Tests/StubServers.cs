using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace EApp.Tests
{
    /// <summary>
    /// Starts the API and PDF stand-in (stubs/api_stub.py) for the tests that go through the
    /// services, and stops it after them.
    /// </summary>
    public sealed class StubServers : IDisposable
    {
        public static readonly string RepoRoot = FindRepoRoot();

        private readonly Process _api;

        public StubServers()
        {
            _api = Start("python3", Quote(Path.Combine(RepoRoot, "stubs", "api_stub.py")));
            WaitForPort(9898);
        }

        public void Dispose()
        {
            if (!_api.HasExited)
            {
                _api.Kill();
            }
        }

        private static Process Start(string fileName, string arguments)
        {
            return Process.Start(new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
        }

        private static void WaitForPort(int port)
        {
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

    [CollectionDefinition("Stubs")]
    public class StubsCollection : ICollectionFixture<StubServers>
    {
    }
}
