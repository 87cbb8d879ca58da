/*
 * Supplies shared WPF dialog plumbing. Two click handlers close the window containing the clicked
 * control, one with a false DialogResult and one with true after validation. One extension fills a
 * ContentControl from a relative XAML resource by calling non-public framework members through
 * reflection. Another shows a DialogWindow and turns a confirmed result into collected values.
 * ConfirmDialog and GetDialogResults both delegate to ViewHelpers, one to validate before closing
 * and one to gather values afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Navigation;
using Contouring.Text;
using Diagnostics2;

namespace App.Ui
{
    public static class DialogHelpers
    {
        public static void Initialize()
        {
        }

        public static void CancelDialog(object sender, EventArgs e)
        {
            Window window = Window.GetWindow((Control)sender);
            // Setting DialogResult throws InvalidOperationException when the window was not opened
            // with ShowDialog; swallowing it lets Close still run for a modeless window.
            try
            {
                window.DialogResult = false;
            }
            catch (InvalidOperationException)
            {
            }
            window.Close();
        }

        public static void ConfirmDialog(object sender, EventArgs e)
        {
            Window window = Window.GetWindow((Control)sender);
            // A failed validation returns early, leaving the window open with no result set.
            if (!ViewHelpers.ValidateControl(window, false))
                return;
            window.DialogResult = true;
            window.Close();
        }

        public static void LoadXamlPage(this ContentControl control, string path)
        {
            try
            {
                var uri = new Uri(path, UriKind.Relative);
                // The relative URI goes to a non-public static Application method named by a
                // string-table entry; its result is cast to PackagePart and that part's stream
                // supplies the XAML.
                Stream stream = ((PackagePart)typeof(Application)
                    .GetMethod(StringTable.Text570(), BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { uri })).GetStream();
                // The parser's base URI combines a non-public static BaseUriHelper property with
                // the relative path, so relative references inside the loaded XAML resolve against
                // it.
                var baseUri = new Uri((Uri)typeof(BaseUriHelper)
                    .GetProperty(StringTable.Text571(), BindingFlags.Static | BindingFlags.NonPublic)
                    .GetValue(null, null), uri);
                var context = new ParserContext { BaseUri = baseUri };
                // The control itself is passed to the non-public XamlReader method, so the parsed
                // content is applied to the existing control rather than returned.
                typeof(XamlReader)
                    .GetMethod(StringTable.Text572(), BindingFlags.Static | BindingFlags.NonPublic)
                    .Invoke(null, new object[] { stream, context, control, true });
            }
            catch (Exception)
            {
                // Any failure in the reflection or parsing is logged with the path and swallowed,
                // leaving the control as it was.
                Logger.LogError(StringTable.Text573() + path + StringTable.Text574());
            }
        }

        public static Dictionary<string, object> GetDialogResults(this DialogWindow dialog)
        {
            if (dialog == null)
                return null;

            bool? result = null;
            // ShowDialog is repeated while it yields no value; only true leads to collecting
            // values, and false returns null just as a null dialog does.
            while (!result.HasValue)
                result = dialog.ShowDialog();

            if (!result.GetValueOrDefault())
                return null;
            return ViewHelpers.CollectValues(dialog);
        }
    }

    public class SelectAllTextBox : TextBox
    {
        public SelectAllTextBox()
        {
            GotKeyboardFocus += (sender, e) => ((TextBox)sender).SelectAll();
        }
    }
}
