/*
 * Two small dialog helpers. MessageBoxService forwards IMessageDialog calls straight to the WPF
 * MessageBox, and ProgressDialogHost keeps the ProgressDialog it opened so it can close it later.
 */
using System.Windows;
using System.Windows.Shell;
using Dialogs;

namespace Fentetor.Lib.Dialogs;

public class MessageBoxService : IMessageDialog
{
    public MessageBoxResult Show(string message, string caption, MessageBoxButton button, MessageBoxImage icon)
    {
        return MessageBox.Show(message, caption, button, icon);
    }
}

public class ProgressDialogHost
{
    private ProgressDialog _dialog;
    public void Show(ProgressInfo info, string title = "Initializing")
    {
        _dialog = ProgressDialog.Show(title, info.Total);
    }
    /// <summary>
    /// Close acts on the dialog from the latest Show and then clears the reference, so a second
    /// call does nothing.
    /// </summary>
    public void Close()
    {
        if (_dialog != null)
        {
            _dialog.Close();
            _dialog = null;
        }
    }
}
