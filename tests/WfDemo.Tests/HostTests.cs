using System;
using System.Diagnostics;
using System.Text;
using Mono.Unix.Native;
using WfDemo.Wpf;
using WfDemo.Wpf.OrderProcessService;
using Xunit;

namespace WfDemo.Tests
{
    /// <summary>
    /// Runs when the "Server" collection's server is not: the host binds the same ports, and the
    /// Silverlight app here finds no server.
    /// </summary>
    public class HostTests
    {
        [Fact]
        public void ServerHostRunsUntilInterrupted()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "WfDemo.Core.exe")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardOutput = true
            };
            using (Process host = Process.Start(startInfo))
            {
                try
                {
                    StringBuilder started = new StringBuilder();
                    string line;
                    while ((line = host.StandardOutput.ReadLine()) != null && line != "Press Ctrl+C to stop.")
                        started.AppendLine(line);

                    Syscall.kill(host.Id, Signum.SIGINT);

                    Assert.True(host.WaitForExit(10000));
                    Assert.Contains("Listening on net.tcp://127.0.0.1:20002/WfDemo", started.ToString());
                    Assert.Contains("Listening on http://127.0.0.1:20001/", started.ToString());
                    Assert.Equal("Stopped.", host.StandardOutput.ReadToEnd().Trim());
                }
                finally
                {
                    if (!host.HasExited)
                        host.Kill();
                }
            }
        }

        [Fact]
        public void SilverlightAppReportsUnhandledExceptionAndGoesOn()
        {
            ProcessStartInfo startInfo = new ProcessStartInfo("mono", "WfDemo.Stubs.Silverlight.exe WfDemo.Silverlight.dll")
            {
                WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory,
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using (Process host = Process.Start(startInfo))
            {
                host.StandardInput.WriteLine("type txtUsername alice");
                host.StandardInput.WriteLine("type txtPassword 456");
                host.StandardInput.WriteLine("click Login");
                StringBuilder output = new StringBuilder();
                string line;
                while ((line = host.StandardOutput.ReadLine()) != null && !line.StartsWith("Eval: "))
                    output.AppendLine(line);
                host.StandardInput.WriteLine("show");
                host.StandardInput.WriteLine("quit");
                string afterward = host.StandardOutput.ReadToEnd();

                Assert.True(host.WaitForExit(10000));
                Assert.StartsWith("Eval: throw new Error(\"Unhandled Error in Silverlight Application ", line);
                Assert.Contains("LoginControl.ServiceClient_LoginCompleted", afterward);
                Assert.Contains("MainPage", afterward);
            }
        }

        [Fact]
        public void OrderTextsShowResultOnlyOnceManagerDecided()
        {
            Order order = new Order { ProductId = "P7", Quantity = 2, Price = 3.5, ClientUsername = "bob" };
            string text = AppUtilities.GetOrderText(order);
            string singleLine = AppUtilities.GetOrderText2(order);

            Assert.EndsWith("Product Id = P7, Quantity = 2, Price = 3.50" + Environment.NewLine + "Client = bob" + Environment.NewLine, text);
            Assert.EndsWith(" > Product[P7] 2 x $3.50  placed by bob", singleLine);

            order.ManagerName = "mike";
            order.IsOrderApproved = false;
            Assert.EndsWith("Client = bob" + Environment.NewLine + "Result = Refused by mike", AppUtilities.GetOrderText(order));
            Assert.EndsWith("placed by bob  Refused by mike", AppUtilities.GetOrderText2(order));
        }
    }
}
