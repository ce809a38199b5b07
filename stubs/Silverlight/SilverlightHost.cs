// Stand-in for the browser plug-in that hosts a Silverlight app: it loads the app assembly, creates
// its Application, raises Startup, then takes commands from standard input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace WfDemo.Stubs.Silverlight
{
    public class SilverlightHost
    {
        private const string Usage = "Commands: show | type NAME TEXT | click NAME-or-Content | select GRID ROW | quit";

        private readonly Dispatcher _dispatcher = Deployment.Current.Dispatcher;

        private SilverlightHost(Type applicationType)
        {
            _dispatcher.Invoke(() =>
            {
                ((Application)Activator.CreateInstance(applicationType)).RaiseStartup();
                return true;
            });
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.WriteLine("Usage: WfDemo.Stubs.Silverlight.exe APP.dll");
                return 2;
            }
            SilverlightHost host = Start(Assembly.LoadFrom(args[0]));
            Console.WriteLine(Usage);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
                Console.Write(host.Execute(line));
            host._dispatcher.Invoke(() =>
            {
                Application.Current.RaiseExit();
                return true;
            });
            return 0;
        }

        /// <summary>
        /// Creates the app assembly's Application on the UI thread and raises its Startup.
        /// </summary>
        public static SilverlightHost Start(Assembly applicationAssembly)
        {
            // Takes the assembly's single Application subclass and throws when there is none or
            // more than one, whereas the plug-in creates the type that the app manifest names as
            // its entry point.
            return new SilverlightHost(applicationAssembly.GetTypes().Single(t => t.IsSubclassOf(typeof(Application))));
        }

        /// <summary>
        /// Runs one command on the UI thread and returns what it prints.
        /// </summary>
        public string Execute(string command)
        {
            string[] words = command.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            return _dispatcher.Invoke(() =>
            {
                if (words.Length == 1 && words[0] == "show")
                {
                    StringWriter output = new StringWriter();
                    show(output, Application.Current.RootVisual as FrameworkElement, "");
                    return output.ToString();
                }
                FrameworkElement target = words.Length >= 2 ? find(Application.Current.RootVisual as FrameworkElement, words[1]) : null;
                if (target == null)
                    return words.Length >= 2 ? "No element " + words[1] + Environment.NewLine : Usage + Environment.NewLine;
                if (words[0] == "type" && target is TextBox)
                    ((TextBox)target).Text = words.Length == 3 ? words[2] : "";
                else if (words[0] == "click" && target is Button)
                    ((Button)target).RaiseClick();
                else if (words[0] == "select" && target is DataGrid && words.Length == 3)
                    ((DataGrid)target).SelectedItem = ((DataGrid)target).Items.ElementAtOrDefault(int.Parse(words[2]));
                else
                    return Usage + Environment.NewLine;
                return "";
            });
        }

        private static FrameworkElement find(FrameworkElement element, string nameOrContent)
        {
            if (element == null)
                return null;
            ContentControl contentControl = element as ContentControl;
            if (element.Name == nameOrContent || (contentControl != null && nameOrContent.Equals(contentControl.Content)))
                return element;
            return element.LogicalChildren.Select(c => find(c, nameOrContent)).FirstOrDefault(found => found != null);
        }

        private static void show(TextWriter output, FrameworkElement element, string indent)
        {
            if (element == null)
                return;
            output.WriteLine(indent + string.Join(" ", new[] { element.GetType().Name, element.Name, element.ShownValue, "Visibility=" + element.Visibility }
                .Where(part => !string.IsNullOrEmpty(part))));
            DataGrid grid = element as DataGrid;
            if (grid != null)
            {
                int row = 0;
                foreach (object item in grid.Items)
                {
                    IEnumerable<string> properties = item.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(item, null));
                    output.WriteLine(indent + "  " + (item == grid.SelectedItem ? "*" : " ") + "row " + row++ + ": " + string.Join(", ", properties));
                }
            }
            foreach (FrameworkElement child in element.LogicalChildren)
                show(output, child, indent + "  ");
        }
    }
}
