/*
 * A TextBox that selects all of its text whenever it gets keyboard focus.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace App.ViewModels;

public class FocusSelectTextBox : TextBox
{
    public FocusSelectTextBox()
    {
        GotKeyboardFocus += static (object sender, KeyboardFocusChangedEventArgs e) => ((TextBox)sender).SelectAll();
    }
}
