/*
 * Runs the built service assembly under mono as a child process and captures its console output.
 * One test expects the startup banner. The other holds port 8080 itself and expects a bind error
 * with no banner.
 */
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace WizardService.Tests
{
    // Both tests use port 8080; xunit runs the tests of one class one at a time.
    public class ServerTests
    {
        static string RunServer()
        {
            var start = new ProcessStartInfo("mono", "\"" + typeof(CommService).Assembly.Location + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (var process = Process.Start(start))
            {
                // Closing standard input right away gives the child end-of-file, so it is not left
                // waiting for typed input and ReadToEnd can return.
                process.StandardInput.Close();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }

        [Fact]
        public void ServerOpensHostAndPrintsBanner()
        {
            Assert.Contains("Starting Server with ICommService", RunServer());
        }

        [Fact]
        public void ServerPrintsErrorWhenPortIsTaken()
        {
            // Taking port 8080 on loopback first makes the server's own bind fail. The banner must
            // then be absent, which shows the banner is printed only after a successful open.
            var listener = new TcpListener(IPAddress.Loopback, 8080);
            listener.Start();
            try
            {
                string output = RunServer();
                Assert.Contains("Address already in use", output);
                Assert.DoesNotContain("Starting Server", output);
            }
            finally
            {
                // Stopping in finally frees 8080 for the other test.
                listener.Stop();
            }
        }
    }
}
