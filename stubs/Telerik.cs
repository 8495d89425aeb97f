// Stands in for Telerik's RadControls for Silverlight.
using System.Collections;
using System.Runtime.CompilerServices;
using System.Windows;
using Telerik.Windows.Controls.GridView;

namespace Telerik.Windows
{
    public class RadRoutedEventArgs : RoutedEventArgs
    {
    }

    public delegate void RadRoutedEventHandler(object sender, RadRoutedEventArgs e);
}

namespace Telerik.Windows.Controls
{
    public class RadGridView : UIElement
    {
        private readonly ConditionalWeakTable<object, GridViewRow> rows = new();

        public IEnumerable ItemsSource { get; set; }

        public object SelectedItem { get; set; }

        public object CurrentItem { get; set; }

        public List<GridViewRow> Rows => this.ItemsSource.Cast<object>().Select(item => this.rows.GetValue(item, i => new GridViewRow { DataContext = i, Grid = this })).ToList();

        public void BeginInsert()
        {
            var list = (IList)this.ItemsSource;
            list.Add(Activator.CreateInstance(list.GetType().GetGenericArguments()[0]));
        }

        public void EditCell(GridViewRow row, string column, string text)
        {
            var property = row.DataContext.GetType().GetProperty(column);
            property.SetValue(row.DataContext, Convert.ChangeType(text, property.PropertyType));
        }
    }

    public class RadMenuItem
    {
        public object Header { get; set; }
    }

    public class RadContextMenu
    {
        private static readonly Dictionary<object, RadContextMenu> Menus = new();
        private object clickedElement;

        public List<RadMenuItem> Items { get; } = new();

        public event RoutedEventHandler Opened;

        public event RadRoutedEventHandler ItemClick;

        public static void SetContextMenu(object element, RadContextMenu menu) => Menus[element] = menu;

        /// <summary>
        /// An element with no menu set throws KeyNotFoundException here, unlike Telerik, whose
        /// GetContextMenu returns null.
        /// </summary>
        public static RadContextMenu GetContextMenu(object element) => Menus[element];

        public T GetClickedElement<T>() where T : class => this.clickedElement as T;

        public void Open(object clickedElement)
        {
            this.clickedElement = clickedElement;
            this.Opened?.Invoke(this, new RoutedEventArgs());
        }

        public void Click(RadMenuItem item) => this.ItemClick?.Invoke(this, new RadRoutedEventArgs { OriginalSource = item });
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewRow
    {
        internal RadGridView Grid;

        public object DataContext { get; set; }

        public bool IsSelected { get => this.Grid.SelectedItem == this.DataContext; set => this.Grid.SelectedItem = value ? this.DataContext : null; }

        public bool IsCurrent { get => this.Grid.CurrentItem == this.DataContext; set => this.Grid.CurrentItem = value ? this.DataContext : null; }
    }
}
