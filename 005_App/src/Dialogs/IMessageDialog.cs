/*
 * Declares one Show call that takes WPF message box options and returns a MessageBoxResult.
 */
using System.Windows;

namespace Dialogs;

public interface IMessageDialog
{
	MessageBoxResult Show(string message, string caption, MessageBoxButton buttons, MessageBoxImage icon);
}
