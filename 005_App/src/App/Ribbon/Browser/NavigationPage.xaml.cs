/*
 * Loads the page's XAML components, then sets a PlaceholderViewModel as DataContext so its
 * bindings have a source.
 */
using System.Windows.Controls;

namespace App.Ribbon.Browser
{
    /// <summary>
    /// Interaction logic for NavigationPage.xaml
    /// </summary>
    public partial class SelectionDockPage : Page
    {
        public SelectionDockPage()
        {
            InitializeComponent();
            DataContext = new PlaceholderViewModel();
        }
    }
}
