// Stand-in for the Windows Phone SDK: System.Windows.Application, with a LoadComponent that
// builds an object tree from a .xaml file embedded in the component's assembly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        internal static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml";

        public static Application Current { get; private set; }

        public Application()
        {
            Current = this;
            Host = new SilverlightHost();
            ApplicationLifetimeObjects = new List<object>();
        }

        public UIElement RootVisual { get; set; }

        public SilverlightHost Host { get; private set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Raises UnhandledException and tells whether a handler marked the exception handled.
        /// </summary>
        internal bool OnUnhandledException(Exception exception)
        {
            ApplicationUnhandledExceptionEventArgs args = new ApplicationUnhandledExceptionEventArgs(exception);
            if (UnhandledException != null)
            {
                UnhandledException(this, args);
            }
            return args.Handled;
        }

        /// <summary>
        /// Reads the .xaml that the Uri names ("/Assembly;component/Path.xaml") and builds its
        /// tree onto the component: elements that have a type here are created, their x:Name goes
        /// to the component's names, and event attributes are hooked to the component's methods.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string path = resourceLocator.OriginalString;
            XElement xaml = ReadXaml(component.GetType().Assembly, path.Substring(path.IndexOf(";component/") + 11));
            Build(component, xaml, component);
        }

        /// <summary>
        /// The .xaml embedded under that path, or null when the assembly has none.
        /// </summary>
        internal static XElement ReadXaml(Assembly assembly, string path)
        {
            Stream stream = assembly.GetManifestResourceStream(path);
            if (stream == null)
            {
                return null;
            }
            using (stream)
            {
                return XElement.Load(stream);
            }
        }

        private static void Build(object target, XElement element, object root)
        {
            foreach (XAttribute attribute in element.Attributes())
            {
                Set(target, attribute, root);
            }

            Panel panel = target as Panel;
            object parent = panel != null ? panel.Children : target;
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (!name.Contains("."))
                {
                    Add(parent, Create(child, root));
                    continue;
                }

                // A property element such as Application.ApplicationLifetimeObjects fills that
                // list; one with no list here (resources, row definitions) is passed over.
                PropertyInfo property = target.GetType().GetProperty(name.Substring(name.IndexOf('.') + 1));
                IList list = property == null ? null : property.GetValue(target) as IList;
                if (list != null)
                {
                    foreach (XElement item in child.Elements())
                    {
                        Add(list, Create(item, root));
                    }
                }
            }
        }

        private static object Create(XElement element, object root)
        {
            // Looks up the element's type by its bare name among this stub's own classes only,
            // ignoring the XML namespace; an unknown element is dropped with everything under it,
            // where the real XAML parser throws.
            Type type = typeof(Application).Assembly.GetTypes().FirstOrDefault(t => t.Name == element.Name.LocalName);
            if (type == null)
            {
                return null;
            }
            object created = Activator.CreateInstance(type);
            Build(created, element, root);
            return created;
        }

        private static void Add(object parent, object child)
        {
            if (child == null)
            {
                return;
            }
            if (parent is IList)
            {
                ((IList)parent).Add(child);
            }
            else if (parent is ContentControl)
            {
                ((ContentControl)parent).Content = child;
            }
        }

        private static void Set(object target, XAttribute attribute, object root)
        {
            string value = attribute.Value;
            if (attribute.Name == Xaml + "Name")
            {
                ((FrameworkElement)root).Names[value] = target;
                return;
            }

            // Namespaced and attached attributes and markup extensions have no member here.
            string name = attribute.Name.LocalName;
            if (attribute.IsNamespaceDeclaration || attribute.Name.Namespace != XNamespace.None || name.Contains(".") || value.StartsWith("{"))
            {
                return;
            }

            EventInfo handler = target.GetType().GetEvent(name);
            if (handler != null)
            {
                handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, root, value));
                return;
            }

            PropertyInfo property = target.GetType().GetProperty(name);
            if (property == null || !property.CanWrite)
            {
                return;
            }
            // Only double and string properties are set; the real parser converts other types such
            // as Thickness, brushes, enums and booleans from their text, which this stub leaves at
            // their defaults.
            if (property.PropertyType == typeof(double))
            {
                property.SetValue(target, double.Parse(value, CultureInfo.InvariantCulture));
            }
            else if (property.PropertyType.IsAssignableFrom(typeof(string)))
            {
                property.SetValue(target, value);
            }
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public ApplicationUnhandledExceptionEventArgs(Exception exception)
        {
            ExceptionObject = exception;
        }

        public Exception ExceptionObject { get; private set; }

        public bool Handled { get; set; }
    }
}

namespace System.Windows.Interop
{
    public class SilverlightHost
    {
        public SilverlightHost()
        {
            Settings = new Settings();
        }

        public Settings Settings { get; private set; }
    }

    public class Settings
    {
        /// <summary>
        /// Only stored in this stub; on the phone, setting it shows the frame-rate counter on
        /// screen.
        /// </summary>
        public bool EnableFrameRateCounter { get; set; }
    }
}
