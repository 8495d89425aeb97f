// Stands in for Silverlight 3's plug-in runtime, with its page and XAML loader.
using System.Collections;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
    public class UIElement
    {
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public Exception ExceptionObject { get; set; }

        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class Deployment
    {
        public static Deployment Current { get; } = new();

        public Dispatcher Dispatcher { get; } = new();
    }

    public class Application
    {
        public Application() => Current = this;

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public List<object> ApplicationLifetimeObjects { get; } = new();

        public event EventHandler<StartupEventArgs> Startup;

        public event EventHandler Exit;

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public void Start() => this.Startup?.Invoke(this, new StartupEventArgs());

        public void Stop() => this.Exit?.Invoke(this, EventArgs.Empty);

        internal bool Handle(Exception exception)
        {
            var args = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
            this.UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var name = resourceLocator.OriginalString.Split("component/")[1];
            Build(component, XElement.Load(component.GetType().Assembly.GetManifestResourceStream(name)), component);
        }

        private static object Build(object target, XElement element, object component)
        {
            var type = target.GetType();
            foreach (var attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                var name = attribute.Name.LocalName;
                var value = attribute.Value;
                var handler = type.GetEvent(name);
                if (name == "Name")
                    ((UserControl)component).Names[value] = target;
                else if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component, value));
                else if (value.StartsWith("{Binding "))
                    ((UserControl)component).Bindings.Add(context => type.GetProperty(name).SetValue(target, context.GetType().GetProperty(value[9..^1]).GetValue(context)));
                else if (attribute.Name.Namespace == XNamespace.None)
                    type.GetProperty(name).SetValue(target, value);
            }

            foreach (var child in element.Elements())
            {
                var parts = child.Name.LocalName.Split('.');
                var list = parts.Length == 2 ? type.GetProperty(parts[1]) : type.GetProperty("Children") ?? type.GetProperty("Items");
                foreach (var item in parts.Length == 2 ? child.Elements().Select(New) : new[] { New(child) })
                {
                    if (list != null)
                        ((IList)list.GetValue(target)).Add(item);
                    else if (parts.Length == 2)
                        Resolve(child.Name.Namespace, parts[0]).GetMethod("Set" + parts[1]).Invoke(null, new[] { target, item });
                    else
                        type.GetProperty("Content").SetValue(target, item);
                }
            }

            return target;

            object New(XElement e) => Build(Activator.CreateInstance(Resolve(e.Name.Namespace, e.Name.LocalName)), e, component);
        }

        private static Type Resolve(XNamespace xmlns, string name)
        {
            var space = xmlns.NamespaceName;
            var clr = space.StartsWith("clr-namespace:") ? space[14..].Split(';')[0] : space.Contains("telerik") ? "Telerik.Windows.Controls" : "System.Windows.Controls";
            return typeof(Application).Assembly.GetType(clr + "." + name);
        }
    }
}

namespace System.Windows.Controls
{
    public class UserControl : UIElement
    {
        internal readonly Dictionary<string, object> Names = new();
        internal readonly List<Action<object>> Bindings = new();
        private object dataContext;

        public UIElement Content { get; set; }

        public object DataContext
        {
            get
            {
                return this.dataContext;
            }
            set
            {
                this.dataContext = value;
                // Bindings are applied once, when DataContext is set; unlike Silverlight, later
                // PropertyChanged events do not update the bound properties.
                this.Bindings.ForEach(binding => binding(value));
            }
        }

        /// <summary>
        /// An unknown name throws KeyNotFoundException here, unlike Silverlight, whose FindName
        /// returns null.
        /// </summary>
        public object FindName(string name) => this.Names[name];
    }

    public class Panel : UIElement
    {
        public List<UIElement> Children { get; } = new();
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class Button : UIElement
    {
        public object Content { get; set; }

        public event RoutedEventHandler Click;

        public void OnClick() => this.Click?.Invoke(this, new RoutedEventArgs());
    }
}

namespace System.Windows.Threading
{
    public class Dispatcher
    {
        private readonly Queue<Action> queue = new();

        /// <summary>
        /// BeginInvoke only queues the action, and nothing runs until Run drains the queue on the
        /// calling thread. Silverlight's dispatcher runs queued actions on the UI thread by itself.
        /// </summary>
        public void BeginInvoke(Action action) => this.queue.Enqueue(action);

        public void Run()
        {
            while (this.queue.TryDequeue(out var action))
            {
                try
                {
                    action();
                }
                catch (Exception exception) when (Application.Current.Handle(exception))
                {
                }
            }
        }
    }
}

namespace System.Windows.Browser
{
    public static class HtmlPage
    {
        public static Uri DocumentUri { get; set; }

        public static HtmlWindow Window { get; } = new();
    }

    public class HtmlWindow
    {
        public object Eval(string code)
        {
            // The script is only written to the error output and null is returned, unlike
            // Silverlight, which evaluates it in the browser page.
            Console.Error.WriteLine(code);
            return null;
        }
    }
}

namespace System.Windows.Ink
{
    internal class Stroke
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal class Storyboard
    {
    }
}
