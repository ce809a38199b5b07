// Stand-in for the Silverlight runtime's UI thread (System.Windows.Threading) and for the browser's
// window (System.Windows.Browser), whose Eval prints the script it is given.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace System.Windows.Threading
{
    /// <summary>
    /// Runs actions one at a time on its own thread, where SynchronizationContext.Current posts
    /// back to it; an exception from an action goes to Application.UnhandledException.
    /// </summary>
    public class Dispatcher
    {
        private readonly BlockingCollection<Action> _actions = new BlockingCollection<Action>();

        internal Dispatcher()
        {
            new Thread(this.run) { IsBackground = true, Name = "UI" }.Start();
        }

        public void BeginInvoke(Action action)
        {
            _actions.Add(action);
        }

        /// <summary>
        /// Runs the work on the UI thread and waits for it.
        /// </summary>
        internal T Invoke<T>(Func<T> work)
        {
            T result = default(T);
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                this.BeginInvoke(() =>
                {
                    try
                    {
                        result = work();
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            return result;
        }

        private void run()
        {
            SynchronizationContext.SetSynchronizationContext(new DispatcherSynchronizationContext(this));
            foreach (Action action in _actions.GetConsumingEnumerable())
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    if (Application.Current != null)
                        Application.Current.RaiseUnhandledException(ex);
                }
            }
        }
    }

    public class DispatcherSynchronizationContext : SynchronizationContext
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherSynchronizationContext(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            _dispatcher.BeginInvoke(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            _dispatcher.Invoke(() =>
            {
                d(state);
                return true;
            });
        }

        public override SynchronizationContext CreateCopy()
        {
            return this;
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        private static readonly HtmlWindow _window = new HtmlWindow();

        public static HtmlWindow Window
        {
            get { return _window; }
        }
    }

    public sealed class HtmlWindow
    {
        internal HtmlWindow()
        {
        }

        public object Eval(string code)
        {
            Console.WriteLine("Eval: " + code);
            return null;
        }
    }
}
