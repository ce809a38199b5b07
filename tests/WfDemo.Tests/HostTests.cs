/*
 * Starts the server and the Silverlight app as separate mono processes and drives them through
 * their redirected standard streams. The server's startup lines are read up to its stop prompt,
 * and then it is either interrupted or killed. The app receives one command per line on its input,
 * and its output is scanned for the first line with a given prefix. Each line read goes through
 * readLine, which gives up after 20 seconds, so a silent process fails the test instead of hanging
 * it. The last test checks the WPF order texts without starting any process.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Mono.Unix.Native;
using WfDemo.Wpf;
using WfDemo.Wpf.OrderProcessService;
using Xunit;

namespace WfDemo.Tests
{
    /// <summary>
    /// Runs when the "Server" collection's server is not: the host started here binds the same ports.
    /// </summary>
    public class HostTests
    {
        /// <summary>
        /// Collects every line the host prints before its prompt. It then sends SIGINT, which is
        /// what Ctrl+C delivers, and expects the host to exit within 10 seconds with "Stopped." as
        /// its only remaining output.
        /// </summary>
        [Fact]
        public void ServerHostRunsUntilInterrupted()
        {
            using (Process host = start("WfDemo.Core.exe"))
            {
                try
                {
                    StringBuilder started = new StringBuilder();
                    string line;
                    // The loop also ends on null, which is the end of output. A host that exits
                    // before printing its prompt therefore fails on the missing listen lines
                    // instead of blocking.
                    while ((line = readLine(host)) != null && line != "Press Ctrl+C to stop.")
                        started.AppendLine(line);

                    // Interrupting instead of killing makes the host go through its Ctrl+C
                    // handling, which is what prints the stop line checked below.
                    Syscall.kill(host.Id, Signum.SIGINT);

                    Assert.True(host.WaitForExit(10000));
                    Assert.Contains("Listening on net.tcp://127.0.0.1:20002/WfDemo", started.ToString());
                    Assert.Contains("Listening on http://127.0.0.1:20001/", started.ToString());
                    Assert.Equal("Stopped.", host.StandardOutput.ReadToEnd().Trim());
                }
                finally
                {
                    // The host is killed only if it is still running, so a failed assertion does
                    // not leave it bound to the ports that later tests need.
                    if (!host.HasExited)
                        host.Kill();
                }
            }
        }

        /// <summary>
        /// Logs in as a manager and then kills the server. Refresh and Login must each end in a
        /// message box line, not a crash, and the login status keeps the earlier success.
        /// </summary>
        [Fact]
        public void SilverlightAppShowsFailedCallsAndGoesOn()
        {
            using (Process server = start("WfDemo.Core.exe"))
            {
                // The app starts only after the prompt, so its connection finds the ports already
                // listening.
                readUntil(server, "Press Ctrl+C to stop.");
                Process app = start("WfDemo.Stubs.Silverlight.exe WfDemo.Silverlight.dll");
                try
                {
                    app.StandardInput.WriteLine("type txtUsername alice");
                    app.StandardInput.WriteLine("type txtPassword 456");
                    app.StandardInput.WriteLine("click Login");
                    // Because showLoginStatus runs inside WaitUntil, "show" is sent again on every
                    // poll until the status text matches.
                    ServerFixture.WaitUntil(() => showLoginStatus(app).Contains("IsLoginSucceeded=True, IsManager=True"), "the manager's login");
                    // The login's load of the unprocessed orders is let finish before the server goes.
                    ServerFixture.Settle();
                    // Kill, not SIGINT, so the server disappears without closing its connections.
                    server.Kill();
                    Assert.True(server.WaitForExit(10000));

                    // With the server gone, a failed call is shown to the user, not thrown.
                    app.StandardInput.WriteLine("click Refresh");
                    // "Eval: " is the prefix an unhandled error is reported with. Stopping on it
                    // as well makes the assertion fail at once instead of reading until the
                    // timeout.
                    Assert.StartsWith("MessageBox: ", readUntil(app, "MessageBox: ", "Eval: "));
                    app.StandardInput.WriteLine("click Login");
                    Assert.StartsWith("MessageBox: ", readUntil(app, "MessageBox: ", "Eval: "));
                    Assert.Contains("IsLoginSucceeded=True, IsManager=True", showLoginStatus(app));
                }
                finally
                {
                    // The server is also disposed by its using block. The app is disposed
                    // explicitly here because it was not created in one.
                    foreach (Process process in new[] { server, app })
                        if (!process.HasExited)
                            process.Kill();
                    app.Dispose();
                }
            }
        }

        /// <summary>
        /// Runs mono with the given arguments from the test output directory. UseShellExecute must
        /// be false for the input and output to be redirected.
        /// </summary>
        private static Process start(string arguments)
        {
            return Process.Start(new ProcessStartInfo("mono", arguments)
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
        }

        /// <summary>
        /// The process's next line of output, or null at its end; fails if none comes within 20 seconds.
        /// </summary>
        private static string readLine(Process process)
        {
            Task<string> line = process.StandardOutput.ReadLineAsync();
            if (!line.Wait(TimeSpan.FromSeconds(20)))
                throw new TimeoutException("Timed out waiting for the output of mono " + process.StartInfo.Arguments);
            // The result is null once the process has closed its output.
            return line.Result;
        }

        /// <summary>
        /// Reads the process's output up to the first line that starts with one of the prefixes.
        /// </summary>
        private static string readUntil(Process process, params string[] prefixes)
        {
            string line;
            // Lines are trimmed before the prefix test, so indented lines of a "show" dump can
            // match. The result is null if the output ends first.
            while ((line = readLine(process)) != null && !prefixes.Any(prefix => line.Trim().StartsWith(prefix)))
            {
            }
            return line;
        }

        /// <summary>
        /// The dump line of the login status box is taken to be the first line starting with
        /// "TextBox txtLoginStatus".
        /// </summary>
        private static string showLoginStatus(Process app)
        {
            app.StandardInput.WriteLine("show");
            return readUntil(app, "TextBox txtLoginStatus");
        }

        /// <summary>
        /// Both texts are checked with EndsWith because they start with a part this test does not
        /// fix. With no manager name set, they end with the client. After a refusal, a "Refused by"
        /// result is appended.
        /// </summary>
        [Fact]
        public void OrderTextsShowResultOnlyOnceManagerDecided()
        {
            Order order = new Order { ProductId = "P7", Quantity = 2, Price = 3.5, ClientUsername = "bob" };
            string text = AppUtilities.GetOrderText(order);
            string singleLine = AppUtilities.GetOrderTextInSingleLine(order);

            // A price of 3.5 shows as 3.50. While no decision is set, the multi-line text ends
            // with a newline after the client line.
            Assert.EndsWith("Product Id = P7, Quantity = 2, Price = 3.50" + Environment.NewLine + "Client = bob" + Environment.NewLine, text);
            Assert.EndsWith(" > Product[P7] 2 x $3.50  placed by bob", singleLine);

            order.ManagerName = "mike";
            order.IsOrderApproved = false;
            Assert.EndsWith("Client = bob" + Environment.NewLine + "Result = Refused by mike", AppUtilities.GetOrderText(order));
            Assert.EndsWith("placed by bob  Refused by mike", AppUtilities.GetOrderTextInSingleLine(order));
        }
    }
}
