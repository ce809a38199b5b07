// Stand-in for the Silverlight runtime's System.Windows: Application and what an app's startup and
// XAML loading use, and MessageBox, which prints its text. Nothing is drawn; controls are plain objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xaml;
using System.Xml.Linq;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/winfx/2006/xaml/presentation", "System.Windows.Controls")]

namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Collapsed
    }

    public class RoutedEventArgs : EventArgs
    {
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class StartupEventArgs : EventArgs
    {
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject, bool handled)
        {
            this.ExceptionObject = exceptionObject;
            this.Handled = handled;
        }

        public Exception ExceptionObject { get; set; }
        public bool Handled { get; set; }
    }

    public class ResourceDictionary : Dictionary<object, object>
    {
    }

    public static class MessageBox
    {
        public static void Show(string messageText)
        {
            // Prints the text and returns at once, whereas Silverlight's MessageBox.Show opens a
            // modal dialog, waits for the user and returns a MessageBoxResult.
            Console.WriteLine("MessageBox: " + messageText);
        }
    }

    public class Deployment
    {
        private static readonly Deployment _current = new Deployment();
        private readonly Dispatcher _dispatcher = new Dispatcher();

        public static Deployment Current
        {
            get { return _current; }
        }

        /// <summary>
        /// The UI thread's dispatcher: handlers and completed events run on its one thread.
        /// </summary>
        public Dispatcher Dispatcher
        {
            get { return _dispatcher; }
        }
    }

    public class Application
    {
        public Application()
        {
            this.Resources = new ResourceDictionary();
            Current = this;
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public ResourceDictionary Resources { get; set; }

        public event StartupEventHandler Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Loads the XAML that the app assembly embeds under the path of
        /// "/ASSEMBLY;component/PATH" onto the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(new[] { ";component/" }, 2, StringSplitOptions.None);
            Assembly assembly = Assembly.Load(parts[0]);
            using (Stream xaml = assembly.GetManifestResourceStream(parts[1]))
            {
                if (xaml == null)
                    throw new IOException("No XAML resource " + parts[1] + " in " + parts[0] + ".");
                XDocument document = XDocument.Load(xaml);
                XamlXmlReader reader = new XamlXmlReader(document.CreateReader(), new XamlXmlReaderSettings { LocalAssembly = assembly });
                XamlObjectWriter writer = new XamlObjectWriter(reader.SchemaContext, new XamlObjectWriterSettings { RootObjectInstance = component });
                XamlServices.Transform(reader, writer);
                FrameworkElement element = component as FrameworkElement;
                if (element != null)
                    element.NameScope = writer.RootNameScope;
                // Mono's writer registers each x:Name but leaves the element's Name unset.
                foreach (XAttribute name in document.Descendants().Attributes(XName.Get("Name", XamlLanguage.Xaml2006Namespace)))
                    ((FrameworkElement)writer.RootNameScope.FindName(name.Value)).Name = name.Value;
            }
        }

        internal void RaiseStartup()
        {
            if (this.Startup != null)
                this.Startup(this, new StartupEventArgs());
        }

        internal void RaiseExit()
        {
            if (this.Exit != null)
                this.Exit(this, EventArgs.Empty);
        }

        /// <summary>
        /// An exception that no handler of the app marks handled is written to standard error.
        /// </summary>
        internal void RaiseUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs(exception, false);
            if (this.UnhandledException != null)
                this.UnhandledException(this, e);
            if (!e.Handled)
                Console.Error.WriteLine("Unhandled exception: " + exception);
        }
    }

    public class UIElement
    {
        public Visibility Visibility { get; set; }
    }

    [RuntimeNameProperty("Name")]
    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        internal INameScope NameScope { get; set; }

        public object FindName(string name)
        {
            // Only the FrameworkElement passed to LoadComponent gets a name scope, so here
            // FindName on any element inside it gives null; in Silverlight an element searches the
            // name scope it belongs to.
            return this.NameScope != null ? this.NameScope.FindName(name) : null;
        }

        internal virtual IEnumerable<FrameworkElement> LogicalChildren
        {
            get { return new FrameworkElement[0]; }
        }

        /// <summary>
        /// What the host's show command prints after the type and name.
        /// </summary>
        internal virtual string ShownValue
        {
            get { return null; }
        }
    }

    [ContentProperty("Content")]
    public class DataTemplate
    {
        /// <summary>
        /// Holds one built element rather than a template, whereas Silverlight's DataTemplate has
        /// no Content property and builds a new element tree on each LoadContent call.
        /// </summary>
        public FrameworkElement Content { get; set; }
    }
}
