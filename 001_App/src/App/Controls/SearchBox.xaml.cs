/*
 * Code-behind for a search box that forwards input to MainViewModel. Typing runs findItem, Escape
 * resets the text and searches again, and Ctrl+A and Space call the view model's toggle methods.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using App.ViewModels;
using Resources;

namespace App.Controls
{
    /// <summary>
    /// Логика взаимодействия для SearchBox.xaml
    /// </summary>
    public partial class SearchBox : UserControl
    {
        public SearchBox()
        {
            InitializeComponent();
        }
        private void tb_TextChanged(object sender, TextChangedEventArgs e)
        {
            string _text = (sender as TextBox)?.Text;
            // Searches on empty or whitespace text and on three or more characters, so "ab" is
            // skipped while "abc" or clearing the box runs findItem.
            if (!string.IsNullOrWhiteSpace(_text) && _text.Length < 3) return;
            (DataContext as MainViewModel).findItem();
        }
        private void tbKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape) {
                (sender as TextBox).Text = StringTable.Text010();
                (DataContext as MainViewModel).findItem();
            }
        }
        private void HandleKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.A && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                (DataContext as MainViewModel).tgCheckboxesValue();
            if (e.Key == Key.Space)
                (DataContext as MainViewModel).tgItemSelect();
        }
    }
}
