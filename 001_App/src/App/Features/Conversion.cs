/*
 * Provides WPF and WinForms helpers: sizing a ListView's last GridView column to fill the
 * remaining width, showing open and save file dialogs with extension filters and extension
 * checking, converting colors between System.Drawing and WPF media types, and building editor
 * items from reflected method parameters. Extensions are cleaned in ApplyExtensionFilter, and
 * those cleaned values are used both for the filter and for the FileOk check.
 * CreateParameterEditor picks an editor class by parameter type, then passes the parameter's
 * default value to SetDefaultValue, which uses dynamic dispatch to pick the SetEditorValue
 * overload that matches the runtime types. The file also loads a styled image from a resource
 * dictionary, copies properties between objects, and picks a black or white contrast color.
 */
namespace App.Features
{
    using Resources;
    using System;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    /// <summary>
    /// GridView맞춤
    /// <para> 최후의 열은 채워지게함</para>
    /// </summary>
    public static class ListViewAndDialogExtensions
    {
        /// <summary>
        /// Does nothing unless the View is a GridView with at least one column. It sizes the last
        /// column once, then again on every SizeChanged and on watched property changes of the
        /// other columns. Each call adds new handlers, so calling it twice on one ListView resizes
        /// twice per event.
        /// </summary>
        public static void AutoSizeLastColumn(this ListView c)
        {
            var grid = c?.View as GridView;
            if (grid == null || grid.Columns.Count == 0) return;
            ResizeLastColumn(c);
            c.SizeChanged += ResizeLastColumn;

            // The last column is left out because its width is the value ResizeLastColumn writes.
            foreach (var col in grid.Columns.Take(grid.Columns.Count - 1))
            {
                ((INotifyPropertyChanged)col).PropertyChanged += (b, d) => OnColumnPropertyChanged(b, d, c);
            }
        }

        private static void OnColumnPropertyChanged(object c, PropertyChangedEventArgs d, ListView e)
        {
            // Only a change to the property named by StringTable.GetCachedText601() triggers a
            // resize; other column property changes are ignored.
            if (d.PropertyName == StringTable.GetCachedText601()) ResizeLastColumn(e);
        }

        /// <summary>
        /// Adapts the call to the SizeChanged handler signature; the sender is cast to ListView, so
        /// it must only be attached to a ListView.
        /// </summary>
        private static void ResizeLastColumn(object c, SizeChangedEventArgs d)
        {
            ((ListView)c).ResizeLastColumn();
        }

        /// <summary>
        /// The View is cast to GridView without a check, so this relies on AutoSizeLastColumn
        /// having verified it.
        /// </summary>
        private static void ResizeLastColumn(this ListView c)
        {
            var grid = (GridView)c.View;

            var lastColumn = grid.Columns.Last();
            // The last column's own width is added back so it is left out of the sum, and 30 more
            // is kept free. For a 500-wide list with columns 100, 150 and 80: 500 - 330 + 80 - 30
            // = 220. A negative result is clamped to 0.
            lastColumn.Width = Math.Max(0
                , c.ActualWidth - grid.Columns.Sum(col => col.ActualWidth)
                + lastColumn.ActualWidth - 30);
        }

        public static string ShowOpenFileDialog(string c = null)
        {
            // A null argument becomes a one-element array holding null, which ApplyExtensionFilter
            // drops, so no filter is set.
            return ShowOpenFileDialog(new string[] { c });
        }

        public static string ShowSaveFileDialog(string c = null)
        {
            return ShowSaveFileDialog(new string[] { c });
        }




        /// <summary>
        /// Allows one selection only; returns the chosen path when the dialog reports OK, otherwise
        /// null. The dialog is disposed when the using block ends.
        /// </summary>
        public static string ShowOpenFileDialog(string[] c)
        {
            string d = null;

            using (var e = new System.Windows.Forms.OpenFileDialog())
            {
                e.Multiselect = false;

                e.ApplyExtensionFilter(c);

                System.Windows.Forms.DialogResult f = e.ShowDialog();
                if (f == System.Windows.Forms.DialogResult.OK) d = e.FileName;
            }

            return d;
        }
        /// <summary>
        /// Same flow as the open dialog: filter setup, modal show, path on OK and null otherwise.
        /// </summary>
        public static string ShowSaveFileDialog(string[] c)
        {
            string d = null;

            using (var e = new System.Windows.Forms.SaveFileDialog())
            {
                e.ApplyExtensionFilter(c);

                System.Windows.Forms.DialogResult f = e.ShowDialog();
                if (f == System.Windows.Forms.DialogResult.OK) d = e.FileName;
            }

            return d;
        }

        private static void ApplyExtensionFilter(this System.Windows.Forms.FileDialog c, string[] d)
        {
            //https://learn.microsoft.com/ko-kr/dotnet/desktop/winforms/controls/how-to-filter-filenames-in-the-openfiledialog-control?view=netframeworkdesktop-4.8
            d = d?.Where(g => !string.IsNullOrWhiteSpace(g)).Select(g => g.Trim('.').ToLower()).ToArray();
            // If no extension is left, no filter, default extension or FileOk check is set up.
            if (d != null && d.Length > 0)
            {
                string f;
                // With one extension it also becomes DefaultExt, and AddExtension lets WinForms
                // append it to a name typed without one.
                if (d.Length == 1)
                {
                    var e = d[0];
                    c.DefaultExt = e;
                    c.AddExtension = true;
                    //특정확장자 선택

                    f = StringTable.Text166() + e + StringTable.GetCachedText602() + e;
                }
                else
                {
                    // With several extensions, the first part is built over all extensions
                    // together. One entry per extension follows, joined by another separator, each
                    // showing the extension in lower and upper case.
                    f = StringTable.GetCachedText603() + string.Join(StringTable.Text238(), d.Select(g => StringTable.Text166() + g)) + StringTable.GetCachedText604() + string.Join(StringTable.GetCachedText605(), d.Select(g => StringTable.FilterEntryStart() + g + StringTable.FilterEntryMiddle() + g.ToUpper()));
                }
                // The handler captures the cleaned lowercase array, so validation compares against
                // the same values used for the filter.
                c.FileOk += (b, e) => ValidateSelectedExtension(b, e, d);

                c.Filter = f;
            }

            // Set for both dialog kinds even when no filter was applied, so the open dialog can
            // return a path that does not exist.
            c.CheckFileExists = false;
        }

        private static void ValidateSelectedExtension(object c, System.ComponentModel.CancelEventArgs d, string[] e)
        {
            if (c is System.Windows.Forms.FileDialog f && e != null && e.Length > 0)
            {
                // The text after the last dot in the full path is lowercased, so
                // "C:\data\Report.CSV" gives "csv". A path with no dot yields the whole path,
                // which matches nothing.
                string g = f.FileName.Split('.').Last().ToLower();
                // Any match accepts the file; with no match a message is shown and the dialog
                // stays open.
                if (e.All(h => h != g))
                {
                    string j;
                    if (e.Length == 1)
                    {
                        j = e[0] ?? StringTable.Text010();
                    }
                    else
                    {
                        // For ["png","jpg","bmp"], each is prefixed with the Text166 piece. The
                        // first two are joined with the Text238 separator, and the last is added
                        // after the GetCachedText606 piece.
                        e = e.Select(k => StringTable.Text166() + k).ToArray();
                        j = string.Join(StringTable.Text238(), e.Take(e.Length - 1)) + StringTable.GetCachedText606() + e.Last();
                    }
                    System.Windows.Forms.MessageBox.Show(StringTable.GetCachedText607() + j + StringTable.GetCachedText608());
                    // Cancelling FileOk keeps the dialog open so another name can be chosen.
                    d.Cancel = true;
                }
            }
        }
    }
}
namespace App.Features
{
    using Models2 = global::Models2;
    using Resources;
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;

    public static class ColorAndParameterExtensions
    {
        /// <summary>
        /// Created on the first GetMemberByName call and reused afterwards, so the member name it
        /// binds is fixed by that first call.
        /// </summary>
        private static CallSite<Func<CallSite, object, object>> memberSite;

        public static System.Drawing.Color ToDrawingColor(this System.Windows.Media.SolidColorBrush b)
        {
            // A null brush maps to White. Otherwise the alpha channel is dropped and the result is
            // opaque.
            if (b == null) return System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.White);

            return System.Drawing.Color.FromArgb(b.Color.R, b.Color.G, b.Color.B);
        }

        public static System.Windows.Media.SolidColorBrush ToSolidBrush(this System.Drawing.Color b)
        {
            // Only red, green and blue are copied; FromRgb makes the brush color fully opaque.
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(b.R, b.G, b.B));
        }

        public static System.Windows.Media.Color ToMediaColor(this System.Drawing.Color b)
        {
            // Alpha is not copied; the result is always opaque.
            return System.Windows.Media.Color.FromRgb(b.R, b.G, b.B);
        }

        /// <summary>
        /// Returns null for a null parameter or an unsupported type. The argument c overrides the
        /// documentation-based secondary name. d and e reach only the floating-point editors.
        /// </summary>
        public static Models2.INameSource CreateParameterEditor(this System.Reflection.ParameterInfo b, string c = "", double d = double.NaN, App.States.ConfigSection e = null)
        {
            if (b == null) return null;
            Models2.INameSource f = null;
            // Checks run in this order: integer, floating point, bool, string, enum, then types
            // with a single generic argument.
            if (Diagnostics.Cloner.IsIntegerType(b.ParameterType, false))
                f = new Models2.IntValueItem();
            else if (Diagnostics.Cloner.IsFloatingType(b.ParameterType))
            {
                f = new Models2.Measurement2()
                {
                    Multiplier = d,
                    Section = e
                };
            }
            else if (b.ParameterType == typeof(bool))
                f = new Models2.NamedFlag();
            else if (b.ParameterType == typeof(string))
            {
                // Member is cast to MethodInfo, so the parameter must belong to a method; a
                // constructor parameter makes the cast throw.
                if (WpfHelpers.HasNamedMarkerAttribute((System.Reflection.MethodInfo)b.Member, b.Name))
                    f = new Models2.BasicEntry();
                else if (WpfHelpers.HasNamedAttribute((System.Reflection.MethodInfo)b.Member, b.Name))
                    f = new Models2.TextArrayItem() { Lines = WpfHelpers.GetParameterAttributeValue(b) };
                else
                    f = new Models2.TextItem();
            }
            else if (b.ParameterType.IsEnum)
            {
                // Each enum value is boxed together with display text from GetEnumText.
                var items = b.ParameterType.GetEnumValues()
                    .Cast<System.Enum>().Select(v => new Models2.ObjectBox() { Value = v, Description = v.GetEnumText() }).ToList();

                f = new Models2.ObjectListItem
                {
                    Boxes = items
                };
            }
            else
            {
                // Only types with exactly one generic argument are handled, e.g. List<int> gives
                // IntListItem. Arrays have no generic arguments, so int[] returns null.
                var generic = b.ParameterType.GetGenericArguments();
                if (generic.Length == 1)
                {
                    var iType = generic[0];
                    if (iType.IsEnum)
                        f = ColorAndParameterExtensions.CreateTypedListEditor(iType);
                    else if (Diagnostics.Cloner.IsIntegerType(iType, false))
                        f = new Models2.IntListItem();
                    else if (Diagnostics.Cloner.IsFloatingType(iType))
                    {
                        f = new Models2.DoubleListItem()
                        {
                            Weight = d,
                            Group = e
                        };
                    }
                    else if (iType == typeof(string))
                    {
                        if (WpfHelpers.HasNamedMarkerAttribute((System.Reflection.MethodInfo)b.Member, b.Name))
                            f = new Models2.ListEntry();
                        else if (WpfHelpers.HasNamedAttribute((System.Reflection.MethodInfo)b.Member, b.Name))
                            f = new Models2.ArgumentArrayItem() { Arguments = WpfHelpers.GetParameterAttributeValue(b) };
                        else
                            f = new Models2.TextListItem();
                    }
                }
            }

            // PrimaryName is the parameter name, and a declared default value is passed through
            // SetDefaultValue.
            if (f != null)
            {
                f.PrimaryName = b.Name;
                if (b.HasDefaultValue)
                    f.SetDefaultValue(b.DefaultValue);

                f.SecondaryName = string.IsNullOrWhiteSpace(c) ? Reflection.Documentation.ReflectionHelpers.GetParameterDocumentation(b, true) : c;
            }
            return f;
        }

        private static Models2.INameSource CreateTypedListEditor(System.Type b)
        {
            System.Type type = typeof(Models2.TypedListItem<>).MakeGenericType(b);
            // The root is the list editor and each entry a plain node, both closed over the enum.
            // Entries are added through a member looked up by name at run time.
            dynamic r = Activator.CreateInstance(type);

            // One entry is built per defined enum value, named by the title-cased result of its
            // x2d487ef37f8477a8 member.
            foreach (dynamic item in Enum.GetValues(b))
            {
                string name = WpfHelpers.ToTitleWords(item.x2d487ef37f8477a8());
                dynamic entry = Activator.CreateInstance(typeof(Analytics.KeyedNode<>).MakeGenericType(b));
                entry.Name = name;
                entry.x8e37953d23daca5f = item;

                // The list member is looked up again on each pass through the shared call site.
                dynamic list = GetMemberByName(r, StringTable.GetCachedText609());
                list.x9fd728c66c9a256b(name, entry);
            }
            // The as cast yields null if the constructed type does not implement INameSource.
            return r as Models2.INameSource;
        }

        private static object GetMemberByName(object target, string name)
        {
            if (memberSite == null)
                memberSite = CallSite<Func<CallSite, object, object>>.Create(
                    Microsoft.CSharp.RuntimeBinder.Binder.GetMember(
                        Microsoft.CSharp.RuntimeBinder.CSharpBinderFlags.None,
                        name,
                        typeof(ColorAndParameterExtensions),
                        new[] { Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfo.Create(Microsoft.CSharp.RuntimeBinder.CSharpArgumentInfoFlags.None, null) }));

            // The cached site binds the member name at creation, so the name argument only matters
            // on the first call.
            return memberSite.Target(memberSite, target);
        }


        private static string GetEnumText(this System.Enum b)
        {
            //https://learn.microsoft.com/ko-kr/dotnet/api/system.reflection.customattributedata?view=net-6.0&viewFallbackFrom=net-7.0
            System.Reflection.FieldInfo fi = b.GetType().GetField(b.ToString());
            // A TagAttribute's Tag on the enum field takes precedence; otherwise the member name
            // is title-cased.
            if (fi.GetCustomAttributes(typeof(App.Attributes.TagAttribute), false) is App.Attributes.TagAttribute[] atts && atts.Length > 0) return atts[0].Tag;

            return WpfHelpers.ToTitleWords(b.ToString());
        }
    }
}
namespace App.Features
{
    using Diagnostics;
    using Resources;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// 이미지 부르기
    /// </summary>
    public static class ResourceImageFactory
    {
        /// <summary>
        /// Loads the dictionary from a relative URI on every call. A load failure is logged and
        /// returns null. A missing style key leaves Style null, but the image is still returned
        /// with the given tooltip.
        /// </summary>
        public static System.Windows.Controls.Image LoadResourceImage(string a)
        {
            Style h;
            System.Windows.Controls.Image c;
            try
            {
                var t = new System.Uri(StringTable.GetCachedText610(), System.UriKind.Relative);
                h = new ResourceDictionary() { Source = t }[StringTable.GetCachedText611()] as Style;
            }
            catch (System.Exception g)
            {
                Logger.LogError(StringTable.GetCachedText612() + g.Message);
                return null;
            }

            c = new System.Windows.Controls.Image();
            c.Style = h;
            c.ToolTip = a;
            return c;
        }
    }
}
namespace App.Features
{
    using Diagnostics;
    using Microsoft.CSharp.RuntimeBinder;
    using Resources;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows.Media;
    using global::Models2;

    public static class DynamicPropertyHelpers
    {
        public static void SetDefaultValue(this INameSource a, object b)
        {
            if (a == null || b == null) return;

            // Dynamic dispatch picks the SetEditorValue overload from the runtime types of both
            // the editor and the value, e.g. NamedFlag with a bool sets IsEnabled. If no overload
            // accepts the pair, the runtime binder throws.
            DynamicPropertyHelpers.SetEditorValue((dynamic)a, (dynamic)b);
        }


        public static void SetEditorValue(this NamedFlag a, bool b)
        {
            a.IsEnabled = b;
        }

        public static void SetEditorValue(this Measurement2 a, double b)
        {
            a.Magnitude = b;
        }

        public static void SetEditorValue(this IntValueItem a, int b)
        {
            a.Number = b;
        }

        public static void SetEditorValue(this TextItem a, string b)
        {
            a.Subtitle = b;
        }

        public static void SetEditorValue(this ObjectListItem a, object b)
        {
            a.Payload = b;
        }

        public static void SetEditorValue<A>(this TypedListItem<A> a, object b)
        {
        }

        public static void SetEditorValue<A>(this TextListItem a, object b)
        {
        }


        /// <summary>
        /// Nulls only log a warning, and objects of different runtime types are left alone. Lists
        /// have their items replaced. Other objects get every readable and writable instance
        /// property assigned, non-public ones included, so reference values end up shared rather
        /// than cloned.
        /// </summary>
        public static void CopyPropertiesTo(this object a, object b)
        {
            if (a == null || b == null)
            {
                Logger.LogWarning(StringTable.GetCachedText613());
            }
            else
            {
                var r = a.GetType();
                if (r != b.GetType()) return;

                var props = r.GetProperties(System.Reflection.BindingFlags.Instance |
                                            System.Reflection.BindingFlags.Public |
                                            System.Reflection.BindingFlags.NonPublic);

                if (typeof(System.Collections.IList).IsAssignableFrom(r))
                {
                    var resultIList = a as System.Collections.IList;
                    var IList = b as System.Collections.IList;

                    if (resultIList != null && IList != null)
                    {
                        //원본셋팅값을 이전비우기
                        IList.Clear();

                        foreach (var item in resultIList)
                        {
                            IList.Add(item);
                        }
                    }
                }
                else
                {
                    foreach (var prop in props)
                    {
                        if (prop.CanRead && prop.CanWrite)
                        {
                            var s = prop.GetValue(a);
                            prop.SetValue(b, s);
                        }
                    }
                }
            }
        }

        public static ScreenMetrics EnsureInstance(this ScreenMetrics a)
        {
            // The caller must use the return value, because a new instance assigned here does not
            // reach the caller's variable.
            if(a == null) a = new ScreenMetrics();

            return a;
        }


        /// <summary>
        /// 색상값 받아서 검정/흰색 확인
        /// </summary>
        public static Color ToContrastColor(this Color a)
        {
            int maxVal = 0;
            // Weighted luma scaled to 0..1. Pure red gives 0.299, so white text; yellow
            // (255,255,0) gives 0.886, so black. Exactly 0.5 still picks white, and alpha is
            // ignored.
            var lum = (((0.299 * a.R) + (0.587 * a.G) + (0.114 * a.B)) / 255);

            if (lum > 0.5)
                maxVal = 0; // bright colors - black font
            else
                maxVal = 255; // dark colors - white font
            return Color.FromRgb((byte)maxVal, (byte)maxVal, (byte)maxVal);
        }

    }
}
