/*
 * Starts fastcgi-mono-server4 serving the WfDemo.Web folder on TCP port 9000 and nginx with the
 * repository's nginx.conf. It then polls Default.aspx on port 8080 until the page answers, checks
 * the markup for the form, script manager and Silverlight object, and always stops both processes
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using Mono.Unix.Native;
using Xunit;

namespace WfDemo.Tests
{
    /// <summary>
    /// Serves the page as the README does: fastcgi-mono-server4 behind nginx.
    /// </summary>
    public class WebPageTests
    {
        private static Process start(string fileName, string arguments)
        {
            return Process.Start(new ProcessStartInfo(fileName, arguments) { UseShellExecute = false });
        }

        [Fact]
        public async Task DefaultPageHoldsFormScriptManagerAndSilverlightObject()
        {
            // Five folders up from a tests/WfDemo.Tests/bin/<configuration>/<framework> output
            // folder is the repository root.
            string repositoryFolder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            using (Process fastCgi = start("fastcgi-mono-server4", "/applications=/:" + Path.Combine(repositoryFolder, "WfDemo.Web") + " /socket=tcp:127.0.0.1:9000"))
            using (Process nginx = start("nginx", "-p " + repositoryFolder + "/ -c nginx.conf"))
            using (HttpClient http = new HttpClient())
            {
                try
                {
                    string page = null;
                    Stopwatch elapsed = Stopwatch.StartNew();
                    while (page == null)
                    {
                        // Requests fail while the servers are still starting, so each failure
                        // waits 200 ms and retries. Once 60 seconds have passed, the filter stops
                        // matching and the exception fails the test.
                        try
                        {
                            page = await http.GetStringAsync("http://127.0.0.1:8080/Default.aspx");
                        }
                        catch (HttpRequestException) when (elapsed.Elapsed < TimeSpan.FromSeconds(60))
                        {
                            await Task.Delay(200);
                        }
                    }

                    Assert.Contains("<form method=\"post\" action=\"Default.aspx\" id=\"form1\">", page);
                    // [^"]+ accepts any non-empty d value.
                    Assert.Matches("<script src=\"/ScriptResource.axd\\?d=[^\"]+\" type=\"text/javascript\"></script>", page);
                    Assert.Contains("Sys.WebForms.PageRequestManager._initialize('ScriptManager1', document.getElementById('form1'));", page);
                    Assert.Contains("<object data=\"data:application/x-silverlight-2,\" type=\"application/x-silverlight-2\"", page);
                    Assert.Contains("<param name=\"source\" value=\"ClientBin/WfDemo.Silverlight.xap\" />", page);
                }
                finally
                {
                    // SIGQUIT asks nginx to shut down gracefully, while fastcgi is killed
                    // outright. Each wait is capped at ten seconds.
                    Syscall.kill(nginx.Id, Signum.SIGQUIT);
                    fastCgi.Kill();
                    nginx.WaitForExit(10000);
                    fastCgi.WaitForExit(10000);
                }
            }
        }
    }
}
