/*
 * Shows a native Win32 message box owned by the main application window, turning a WPF
 * MessageBoxImage into the matching icon flag.
 */
using System.Runtime.InteropServices;
using System.Windows;

namespace App.Slots;

public class MessageDialog {
    private const uint MbOk = 0u;
    private const uint MbYesNo = 4u;
    private const uint MbIconError = 16u;
    private const uint MbIconQuestion = 32u;
    private const uint MbIconWarning = 48u;
    private const uint MbIconInformation = 64u;

    [DllImport("user32.dll", EntryPoint = "MessageBox", CharSet = CharSet.Auto, SetLastError = true)]
    private static extern int MessageBox(nint hWnd, string text, string caption, uint type);

    public static void Show(string text, string caption, MessageBoxImage icon) {
        // Any icon not matched below, such as None, leaves 0. With 0 the box has only an OK button
        // and no icon, and no button flag is ever added.
        uint num = 0u;

        // WPF gives Information the same value as Asterisk, Error the same as Hand, and Warning
        // the same as Exclamation, so those names match here too.
        if (icon == MessageBoxImage.Asterisk) {
            num = 64u;
        } else if (icon == MessageBoxImage.Hand) {
            num = 16u;
        } else if (icon == MessageBoxImage.Exclamation) {
            num = 48u;
        } else if (icon == MessageBoxImage.Question) {
            num = 32u;
        }

        MessageBox(Fentetor.App.Instance.MainWindowHandle, text, caption, num);
    }
}
