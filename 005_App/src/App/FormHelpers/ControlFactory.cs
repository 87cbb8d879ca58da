/*
 * Turns form field models into WPF controls: ToControl picks a builder by the model's runtime
 * type, and each builder logs and returns null for a null model, passes the layout through
 * DefaultConverters.OrDefault, creates a control named after the model and seeds it with the
 * model's current value. Text and list builders share CreateTextBox and CreateRowEditor, which
 * store the model in the control's Tag so the control can be traced back to it. ApplyHeight from
 * LayoutExtensions fills in the row height. Tree models become a SearchView whose data context is
 * a recursively built SelectableItem hierarchy with matching entries checked.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using x24566c21d4b81933;
using ViewTextHelpers;
using AssemblyHooks;
using Families;
using App.Strings;
using App.Controls;
using Analytics2;

namespace App.FormHelpers
{
    public static class ControlFactory
    {
        /// <summary>
        /// Dispatches on the concrete model type by pattern matching, and the first matching case
        /// wins. Any other model goes through dynamic so that the generic argument A of
        /// TypedItem&lt;A&gt; is inferred at runtime. A model that is not a TypedItem&lt;A&gt;
        /// makes that runtime binding throw rather than return null.
        /// </summary>
        public static Control ToControl(this ControlModel c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString651());
                return null;
            }

            switch (c)
            {
                case PathItem pathItem: return pathItem.ToTextLabel(d);
                case BasicItem basicItem: return basicItem.ToHeaderControl(d);
                case FileItem fileItem: return fileItem.ToItemListControl(d);
                case BasicListItem basicListItem: return basicListItem.ToHeaderItemControl(d);
                case TextItem textItem: return textItem.ToTextBox(d);
                case TextListItem textListItem: return textListItem.ToStringListControl(d);
                case ToggleItem toggleItem: return toggleItem.ToCheckBox(d);
                case MeasuredItem measuredItem: return measuredItem.ToNumericTextBox(d);
                case SeriesItem seriesItem: return seriesItem.ToDoubleListControl(d);
                case IndexedItem indexedItem: return indexedItem.ToValueTextBox(d);
                case IntListItem intListItem: return intListItem.ToIntListControl(d);
                case NestedItem nestedItem: return nestedItem.ToComboBox(d);
                default: return ToTreeViewControl((dynamic)c, d);
            }
        }

        public static CheckBox ToCheckBox(this ToggleItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            // The layout is passed through OrDefault before ApplyHeight reads ItemSpacing from it.
            d = DefaultConverters.OrDefault(d);

            var r = new CheckBox
            {
                Name = c.ControlName,
            };

            r.ApplyHeight(d);
            // The checkbox state mirrors the model's IsEnabled flag.
            r.IsChecked = c.IsEnabled;

            return r;
        }

        public static TextBox ToTextBox(this TextItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var r = c.CreateTextBox(d);

            // The box starts with the model's Key as its text.
            r.Text = c.Key;

            return r;
        }

        public static TextRowEditor ToStringListControl(this TextListItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var r = c.CreateRowEditor(d);

            // Lines are copied into a new ObservableCollection, so rows added or removed in the
            // editor do not change the model's own list.
            r.ItemValues = new System.Collections.ObjectModel.ObservableCollection<string>(c.Lines);

            return r;
        }

        public static TextBox ToNumericTextBox(this MeasuredItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var r = c.CreateTextBox(d);

            // A NaN Minimum leaves the box empty. Otherwise the number is formatted with the
            // model's Scale and Settings and 6 as the last argument.
            if (!double.IsNaN(c.Minimum)) r.Text = VisualTreeHelper2.FormatValue(c.Minimum, c.Scale, c.Settings, 6);
            return r;
        }

        public static TextRowEditor ToDoubleListControl(this SeriesItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var r = c.CreateRowEditor(d);

            // Each value is formatted the same way as in ToNumericTextBox, but with Weight and
            // Config, so the editor holds strings rather than doubles.
            r.ItemValues = new System.Collections.ObjectModel.ObservableCollection<string>(c.Values.Select(v => VisualTreeHelper2.FormatValue(v, c.Weight, c.Config, 6)));

            return r;
        }

        public static TextBox ToValueTextBox(this IndexedItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var r = c.CreateTextBox(d);

            // The integer Index is shown as its ToString() text.
            r.Text = c.Index.ToString();

            return r;
        }

        public static TextRowEditor ToIntListControl(this IntListItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var r = c.CreateRowEditor(d);

            // The lambda parameter c shadows the model c; here it is each integer from Numbers.
            r.ItemValues = new System.Collections.ObjectModel.ObservableCollection<string>(c.Numbers.Select(c => c.ToString()));

            return r;
        }

        public static PathButtonBase ToTextLabel(this PathItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            // Path models get a PathSegmentButton that holds the segment list from Paths and the
            // full text from Key, returned under its base type PathButtonBase.
            var r = new PathSegmentButton
            {
                Segments = c.Paths,
                PathText = c.Key,
                Name = c.ControlName,
            };

            r.ApplyHeight(d);

            return r;
        }

        public static ConfigurableControlFactory ToItemListControl(this FileItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            // RowCountLimit is set from the layout's ItemSpacing, as in CreateRowEditor. No height
            // is applied to this control.
            var r = new ConfigurableControlFactory
            {
                ControlNames = c.Files,
                Name = c.ControlName,
                RowCountLimit = d.ItemSpacing,
            };

            r.ItemValues = new System.Collections.ObjectModel.ObservableCollection<string>(c.Lines.Select(c => c.ToString()));

            return r;
        }

        public static PathButtonBase ToHeaderControl(this BasicItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            // Uses the same PathButtonBase return type, but as a FolderPickerButton with only
            // PathText set and no segment list.
            var r = new FolderPickerButton
            {
                PathText = c.Key,
                Name = c.ControlName,
            };

            r.ApplyHeight(d);

            return r;
        }

        public static DefaultControlFactory ToHeaderItemControl(this BasicListItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            // Built like ToItemListControl, except that there is no ControlNames list.
            var r = new DefaultControlFactory
            {
                Name = c.ControlName,
                RowCountLimit = d.ItemSpacing,
            };

            r.ItemValues = new System.Collections.ObjectModel.ObservableCollection<string>(c.Lines.Select(c => c.ToString()));

            return r;
        }

        public static ComboBox ToComboBox(this NestedItem c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            // The items are the Children objects themselves. SelectedValuePath and
            // DisplayMemberPath choose which of their properties act as the value and the label.
            var r = new ComboBox
            {
                Name = c.ControlName,
                SelectedValuePath = StringTable.Text28(),
                DisplayMemberPath = StringTable.Text119(),
            };

            r.ApplyHeight(d);
            // A VirtualizingStackPanel items panel lets the drop-down create item containers only
            // for the entries in view.
            r.ItemsPanel = new ItemsPanelTemplate
            {
                VisualTree = new FrameworkElementFactory(typeof(VirtualizingStackPanel)),
            };

            // With no children the box is returned empty and unselected. This also keeps the
            // Items[0] fallback below from indexing an empty list.
            if (c.Children == null || c.Children.Count == 0) return r;

            foreach (var i in c.Children)
            {
                r.Items.Add(i);
            }

            if (c.Payload != null)
            {
                // A ValueBox payload is unwrapped so that its inner Value is compared, not the
                // wrapper.
                object o = c.Payload is ValueBox mD ? mD.Value : c.Payload;

                // Matching calls Equals on the payload, so for example a boxed int 3 matches a
                // child whose Value is the int 3. A null inner value instead matches the first
                // child whose Value is null. When nothing matches, SelectedItem stays null.
                var b = o != null
                    ? c.Children.FirstOrDefault(a => o.Equals(a.Value))
                    : c.Children.FirstOrDefault(a => a.Value == null);

                r.SelectedItem = b;
            }

            // Falls back to the first child when the payload is null or matched nothing.
            if (r.SelectedItem == null)
                r.SelectedItem = r.Items[0];

            return r;
        }

        /// <summary>
        /// Each top-level child of the model becomes a SelectableItem subtree, checked against
        /// Entries, and the whole list is wrapped in an ItemSource used as the view's DataContext.
        /// </summary>
        public static SearchView ToTreeViewControl<A>(this TypedItem<A> c, WindowLayout d)
        {
            if (c == null)
            {
                Logger.Warn(StringTable.CachedString652());
                return null;
            }

            d = DefaultConverters.OrDefault(d);

            var o = new List<SelectableItem>();

            // Children is enumerated as key/value pairs. Only the values are used, in enumeration
            // order.
            foreach (var (_, value) in c.Children)
            {
                o.Add(value.ToSelectableItem(c.Entries));
            }

            var odv = new ItemSource(o);

            // Tag holds typeof(A), the element type of the tree's entries.
            var r = new SearchView
            {
                Name = c.Name,
                DataContext = odv,
                Tag = typeof(A),
            };

            return r;
        }

        /// <summary>
        /// Converts depth-first: each child subtree is built and linked back through Parent.
        /// Afterwards the node itself is checked if its Payload is in d. A null d or a null Payload
        /// leaves the node unchecked, and Contains uses A's default equality.
        /// </summary>
        private static SelectableItem ToSelectableItem<A>(this NamedNode<A> c, List<A> d)
        {
            var L = new SelectableItem
            {
                Title = c.Name, 
                Ident = c.Payload,
            };

            foreach (var (_, value) in c.Children)
            {
                var l = value.ToSelectableItem(d);

                l.Parent = L;

                L.Childs.Add(l);
            }

            if (c.Payload != null && d != null && d.Contains(c.Payload))
                L.IsChecked = true;

            return L;
        }

        /// <summary>
        /// Shared by the three text-box builders: names the box after FamilyName, keeps the model
        /// in Tag and applies the layout height.
        /// </summary>
        private static TextBox CreateTextBox(this IFamilyInfo c, WindowLayout d)
        {
            var r = new SelectAllTextBox
            {
                Name = c.FamilyName,
                Tag = c,
                
            };

            r.ApplyHeight(d);

            return r;
        }

        /// <summary>
        /// Row editors get a RowCountLimit from ItemSpacing, but no ApplyHeight call.
        /// </summary>
        private static TextRowEditor CreateRowEditor(this IFamilyInfo c, WindowLayout d)
        {
            var r = new TextRowEditor
            {
                Name = c.FamilyName,
                Tag = c,
                RowCountLimit = d.ItemSpacing,
            };

            return r;
        }

        /// <summary>
        /// Makes the grid rows listed in d star-sized and splits the minimum height e evenly among
        /// them. For example, e = 300 with rows 1 and 3 gives each row a MinHeight of 100. With an
        /// empty d, e is used unchanged, and integer division drops any remainder. The window's
        /// MinHeight is then set to its current ActualHeight.
        /// </summary>
        private static void ApplyRowHeights(DialogWindow c, System.Collections.Generic.List<int> d, int e)
        {
            var r = c.Content as Grid;

            if (d.Any()) e /= d.Count;

            for (int i = 0; i < r.RowDefinitions.Count; i++)
            {
                var w = r.RowDefinitions[i];

                if (d.Contains(i))
                {
                    w.Height = new GridLength(1, GridUnitType.Star);
                    w.MinHeight = e;
                }
            }

            c.MinHeight = c.ActualHeight;
        }
    }
}
