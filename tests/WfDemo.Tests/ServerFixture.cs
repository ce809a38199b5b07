using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using WfDemo.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WfDemo.Tests
{
    /// <summary>
    /// The server, set up as its console host does, for every test of the "Server" collection.
    /// </summary>
    public sealed class ServerFixture : IDisposable
    {
        private readonly StringWriter _log = new StringWriter();
        private readonly TextWriter _synchronizedLog;

        public ServerFixture()
        {
            _synchronizedLog = TextWriter.Synchronized(_log);
            this.Program = new Program(_synchronizedLog);
        }

        public Program Program { get; private set; }

        public string Log
        {
            get { lock (_synchronizedLog) { return _log.ToString(); } }
        }

        public void Dispose()
        {
            this.Program.Dispose();
        }

        public static void WaitUntil(Func<bool> condition, string what)
        {
            Stopwatch elapsed = Stopwatch.StartNew();
            while (!condition())
            {
                if (elapsed.Elapsed > TimeSpan.FromSeconds(20))
                    throw new TimeoutException("Timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// A call that a client of Mono's starts while another of its calls is pending can lose its
        /// reply or never end (its proxy lets all calls share one wait), so the round trips that a
        /// click starts are let finish first.
        /// </summary>
        public static void Settle()
        {
            Thread.Sleep(500);
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
