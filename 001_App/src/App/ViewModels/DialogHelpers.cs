/*
 * Gives WPF dialogs shared plumbing: loading a compiled markup page into an existing content
 * control, closing a dialog as cancelled or, after validation, as confirmed, and showing a
 * ViewModelWindow modally to return its field values. CancelDialog and ConfirmDialog match
 * event-handler signatures so buttons can be wired to them, and the DialogResult they set is what
 * ShowAndCollect reads.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO.Packaging;
using System.Reflection;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input.StylusPlugIns;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xaml;

using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Control = System.Windows.Controls.Control;
using DataGrid = System.Windows.Controls.DataGrid;
using DataTable = System.Data.DataTable;
using DragDropEffects = System.Windows.DragDropEffects;
using Grid = System.Windows.Controls.Grid;
using ListBox = System.Windows.Controls.ListBox;
using ListView = System.Windows.Controls.ListView;
using MenuItem = System.Windows.Controls.MenuItem;
using Size = System.Windows.Size;
using TextBox = System.Windows.Controls.TextBox;
using Timer = System.Timers.Timer;
using Window = System.Windows.Window;

namespace App.ViewModels
{
    public static class DialogHelpers
    {
        /// <summary>
        /// Reaches non-public framework members by reflection, with their names taken from the
        /// string table, to turn the path into a package part, build a base URI and parse the page.
        /// </summary>
        public static void LoadPageInto(this ContentControl control,
                                        string path)
        {
            try
            {
                var url = new Uri(path, UriKind.Relative);
                var info = (PackagePart)typeof(Application)
                                       .GetMethod(Resources.StringTable.GetCachedText623(),
                                                  BindingFlags.NonPublic
                                                  | BindingFlags.Static)
                                       .Invoke(null, new object[] { url });
                var stream = info.GetStream();
                // The base URI read from a non-public static BaseUriHelper property is joined with
                // the relative path, so relative references inside the page resolve from the
                // page's own location.
                var uri = new Uri((Uri)typeof(BaseUriHelper)
                                       .GetProperty(Resources.StringTable.GetCachedText624(),
                                                    BindingFlags.NonPublic
                                                    | BindingFlags.Static)
                                       .GetValue(null, null),
                                  url);
                var parserContext = new ParserContext { BaseUri = uri };
                typeof(System.Windows.Markup.XamlReader)
                      .GetMethod(Resources.StringTable.GetCachedText625(),
                                 BindingFlags.NonPublic | BindingFlags.Static)
                      .Invoke(null, new object[] { stream, parserContext, control, true });
            }
            catch (Exception)
            {
                // Every failure is logged with the path and not rethrown, whether a member lookup
                // returns null and then throws on Invoke, a resource is missing or parsing fails.
                Diagnostics.Logger.RecordError(Resources.StringTable.GetCachedText626() + path + Resources.StringTable.GetCachedText627());
            }
        }

        public static void NoOperation()
        {
        }

        public static void CancelDialog(object sender, EventArgs e)
        {
            var window = Window.GetWindow((System.Windows.Controls.Control)sender);
            window.DialogResult = false;
            window.Close();
        }

        public static void ConfirmDialog(object sender, EventArgs e)
        {
            var window = Window.GetWindow((System.Windows.Controls.Control)sender);
            // Failed validation returns early, leaving the window open and DialogResult unset.
            if (!FormExtensions.ValidateControl(window, false)) return;
            window.DialogResult = true;
            window.Close();
        }

        public static Dictionary<string, object> ShowAndCollect(
            this ViewModelWindow window)
        {
            if (window == null)
                return null;

            bool? flag = null;
            // flag starts null, so the dialog shows at least once, and it shows again whenever
            // ShowDialog returns null. Only true or false ends the loop, and a null window has
            // already returned null before this.
            for (; !flag.HasValue; flag = window.ShowDialog())
            { }

            return flag.GetValueOrDefault() ? FormExtensions.ToValueMap(window) : null;
        }
    }
}
