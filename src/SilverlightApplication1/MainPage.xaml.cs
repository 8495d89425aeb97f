/*
 * Hosts a Telerik grid with a row context menu, and sets a new MyDataContext as the page's data
 * context. Menu "Add" starts an insert row, and "Delete" removes the clicked row's item from the
 * grid's items source. Opening the menu selects the row under it, and the button sends pending
 * changes to the server.
 */
namespace SilverlightApplication1
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using WebApplication1;

    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();

            this.DataContext = new MyDataContext();
        }

        private void RadContextMenu_ItemClick(object sender, Telerik.Windows.RadRoutedEventArgs e)
        {
            Telerik.Windows.Controls.RadContextMenu parentContextMenu = (Telerik.Windows.Controls.RadContextMenu)sender;
            Telerik.Windows.Controls.RadMenuItem selectedMenuItem = e.OriginalSource as Telerik.Windows.Controls.RadMenuItem;

            // Clicks that did not come from a menu item are ignored.
            if (selectedMenuItem == null)
                return;

            string itemHeader = Convert.ToString(selectedMenuItem.Header);

            // Matches on the header text, so renaming a header stops its action; any other header
            // does nothing.
            switch (itemHeader)
            {
                case "Add":
                    {
                        this.RadGridView1.BeginInsert();
                        break;
                    }
                case "Delete":
                    {
                        Telerik.Windows.Controls.GridView.GridViewRow row = parentContextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();
                        // No row is found when the menu was opened away from a row, and then
                        // nothing is removed.
                        if (row != null)
                        {
                            ((System.Collections.IList)this.RadGridView1.ItemsSource).Remove(row.DataContext);
                        }
                        break;
                    }
            }
        }

        void RadContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            Telerik.Windows.Controls.RadContextMenu contextMenu = (Telerik.Windows.Controls.RadContextMenu)sender;
            Telerik.Windows.Controls.GridView.GridViewRow row = contextMenu.GetClickedElement<Telerik.Windows.Controls.GridView.GridViewRow>();
            if (row != null)
            {
                // Marks the row under the menu as both selected and current before any item is
                // chosen.
                row.IsSelected = row.IsCurrent = true;
            }
        }

        /// <summary>
        /// The cast assumes DataContext is still the MyDataContext set in the constructor.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ((MyDataContext)this.DataContext).SubmitChanges();
        }
    }
}
