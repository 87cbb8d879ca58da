/*
 * Builds WPF dialog windows from settings groups. Each item in a group becomes an editor control
 * chosen by its runtime type, and each goes in its own row of a three-column grid with a label and
 * an icon. A final row holds the accept and cancel buttons, and the grid sits inside a vertically
 * scrolling viewer. The editor factories share two private helpers that set the control's name,
 * its height and a Tag pointing back to the source item. Once the window has loaded, FitToScreen
 * lets search-box rows take the spare space and caps the window height. A second class reorders or
 * removes IsBusy-flagged entries in observable collections and minimizes or restores tracked
 * windows.
 */
using SettingsModels;
using Diagnostics2;
using Contouring.Text;
using App.Models;
using Indexing;
using App.Features;
using App.Controls;
using System.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using System.Windows;

namespace App.Ui {
    public static class DialogFactory {
        
        /// <summary>
        /// Logs and returns null for a null group. Otherwise d goes through
        /// ValueExtensions.EnsureInstance before any of its limits are read. The grid row counter i
        /// matches the item index, so after the loop it equals the item count and names the button
        /// row.
        /// </summary>
        public static DialogWindow CreateDialogWindow(this SettingsModels.SettingGroup c, SettingsModels.WindowLayoutDefaults d = null) {
            if (c == null) {
                Logger.LogError(StringTable.Text579());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            // Load window
            var window = new DialogWindow();
            window.Title = c.Name;
            // With SizeToContent.Height and Height set to NaN, the window grows with its content
            // up to MaxHeight. The width starts at 500 and stays between 400 and ScreenWidthLimit.
            window.SizeToContent = SizeToContent.Height;
            window.ResizeMode = ResizeMode.CanResizeWithGrip;
            window.Width = 500;
            window.MinWidth = 400;
            window.MaxWidth = d.ScreenWidthLimit;
            window.Height = double.NaN;
            window.MaxHeight = d.ScreenHeightLimit;

            // Scroll container
            var sv = new ScrollViewer();
            sv.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
            // Turning off horizontal scrolling keeps the grid as wide as the viewport, which lets
            // labels wrap and the star column fill the rest.
            sv.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
            window.Content = sv;

            var g = new Grid();
            g.Margin = new Thickness(d.ColumnSpacing,
                d.RowSpacing,
                d.ColumnSpacing,
                d.RowSpacing);
            // Column 0 is a fixed 24 px for the icon, column 1 holds the label at d.MinimumWidth,
            // and column 2 takes the remaining width for the editor and the buttons.
            g.ColumnDefinitions.Add(new ColumnDefinition() {
                Width = new GridLength(24)
            });
            g.ColumnDefinitions.Add(new ColumnDefinition() {
                Width = new GridLength(d.MinimumWidth)
            });
            g.ColumnDefinitions.Add(new ColumnDefinition());
            sv.Content = g;
            
            
            var i = 0;
            for (var index=0; index<c.Items.Count; index++) {
                var item = c.Items[index];
                var contentControl = item.CreateItemControl(d);
                // A SearchBox row gets a fixed pixel height of d.MaximumWidth at first.
                // FitToScreen later turns that row into a star row with the same value as its
                // minimum height. Every other row sizes to its content.
                if (contentControl is SearchBox) {
                    g.RowDefinitions.Add(new RowDefinition {
                        Height = new GridLength(d.MaximumWidth, GridUnitType.Pixel)
                    });
                } else {
                    g.RowDefinitions.Add(new RowDefinition {
                        Height = GridLength.Auto
                    });
                }
                g.Children.Add(contentControl);
                contentControl.VerticalAlignment = VerticalAlignment.Stretch;
                contentControl.HorizontalAlignment = HorizontalAlignment.Stretch;
                // The left margin separates the editor from the label column, and the bottom
                // margin gives the vertical gap between rows.
                contentControl.Margin = new Thickness(d.IndentWidth, 0, 0, d.LabelSpacing);
                Grid.SetRow(contentControl, i);
                Grid.SetColumn(contentControl, 2);

                var label = new TextBlock {
                    Text = WpfExtensions.ToReadableLabel(item.Key),
                    TextWrapping = TextWrapping.WrapWithOverflow
                };
                g.Children.Add(label);
                label.VerticalAlignment = VerticalAlignment.Top;
                label.HorizontalAlignment = HorizontalAlignment.Stretch;
                label.Margin = new Thickness(0, 0, 0, d.LabelSpacing);
                Grid.SetRow(label, i);
                Grid.SetColumn(label, 1);

                // The icon is left-aligned in the fixed 24 px column and shares the row's bottom
                // spacing with its label and editor.
                var img = ImageLoader.LoadImage(item.IconPath);
                g.Children.Add(img);
                img.VerticalAlignment = VerticalAlignment.Top;
                img.HorizontalAlignment = HorizontalAlignment.Left;
                img.Margin = new Thickness(0, 0, 0, d.LabelSpacing);
                Grid.SetRow(img, i);
                Grid.SetColumn(img, 0);
                
                i += 1;
            }

            //  Cancel and accept buttons.
            double w = 75;
            double h = d.MinimumHeight;
            // One extra Auto row at index i holds both buttons.
            g.RowDefinitions.Add(new RowDefinition {
                Height = GridLength.Auto
            });
            // IsDefault lets Enter trigger this button, and IsCancel on the other button lets
            // Escape trigger it.
            var acceptButton = new Button {
                Name = StringTable.Text580(),
                Content = StringTable.Text581(),
                IsDefault = true
            };
            acceptButton.Click += 
                DialogHelpers.ConfirmDialog;
            acceptButton.Width = w;
            acceptButton.Height = h;
            acceptButton.HorizontalAlignment = HorizontalAlignment.Right;
            acceptButton.VerticalAlignment = VerticalAlignment.Top;
            acceptButton.Margin = new Thickness(d.IndentWidth,0,0,0);
            Grid.SetColumn(acceptButton, 2);
            Grid.SetRow(acceptButton, i);
            g.Children.Add(acceptButton);
  
            var cancelButton = new Button {
                Name = StringTable.Text582(),
                Content = StringTable.Text583(),
                IsCancel = true
            };
            cancelButton.Click += 
                DialogHelpers.CancelDialog;
            cancelButton.Width = w;
            cancelButton.Height = h;
            cancelButton.HorizontalAlignment = HorizontalAlignment.Right;
            cancelButton.VerticalAlignment = VerticalAlignment.Top;
            // Both buttons are right-aligned in the same cell. Cancel's right margin equals
            // IndentWidth plus the accept width, so it sits just left of accept. For example, with
            // IndentWidth 8 the margin is 83, which leaves an 8 px gap between the two buttons.
            cancelButton.Margin = new Thickness(d.IndentWidth,0,d.IndentWidth + acceptButton.Width,0);
            Grid.SetColumn(cancelButton, 2);
            Grid.SetRow(cancelButton, i);
            g.Children.Add(cancelButton);
            
            // Fitting is deferred to Loaded because it needs ActualHeight, which only exists after
            // the first layout pass.
            window.Loaded += 
                (s, e) => DialogFactory.FitToScreen(window, d);
           
            return window;
        }
        
        /// <summary>
        /// The switch takes the first arm whose type matches, so a type that derives from another
        /// listed type goes to whichever arm comes earlier. The fallback casts to dynamic so the
        /// runtime can infer A for CreateGroupPanel&lt;A&gt;. An item that is not a
        /// ChoiceList&lt;A&gt; makes the runtime binder throw. In this method, d is passed on as
        /// given.
        /// </summary>
        public static Control CreateItemControl(this ItemModel c, WindowLayoutDefaults d) {
                    
            if (c == null) {
                Logger.LogError(StringTable.Text584());
                return null;
            }
            return c switch {
                PathListSetting o => o.CreateTextEntry(d),
                ArrayStringSetting o => o.CreateChoiceEntry(d),
                LabelledPair o => o.CreateSimpleText(d),
                ExtendedStringList o => o.CreateListEntry(d),
                ToggleSetting o => o.CreateCheckBox(d),
                TextPair o => o.CreateTextBox(d),
                StringListSetting o => o.CreateStringList(d),
                MeasurementSetting o => o.CreateNumberTextBox(d),
                MultiMeasurementSetting o => o.CreateRangeList(d),
                NamedIndex o => o.CreateNumericTextBox(d),
                IntListSetting o => o.CreateIntList(d),
                OptionSetting o => o.CreateComboBox(d),
                _ => CreateGroupPanel((dynamic) c, d)
            };
        }
        /// <summary>
        /// Sets the name, applies the default height and mirrors Enabled into IsChecked.
        /// </summary>
        public static CheckBox CreateCheckBox(this ToggleSetting c, WindowLayoutDefaults d) {
            
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = new CheckBox {
                Name = c.Name
            };
            w.ApplyMinHeight(d);
            w.IsChecked = c.Enabled;
            return w;
        }

        public static TextBox CreateTextBox(this TextPair c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            // Shows only the First value of the pair.
            var w = c.CreateBaseTextBox(d);
            w.Text = c.First;
            return w;
        }

        public static TextEntryRow CreateStringList(this StringListSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = c.CreateRowControl(d);
            // The ObservableCollection constructor copies the entries, so editing rows in the
            // control does not change c.Entries.
            w.RowValues = new ObservableCollection<string>(c.Entries);
            return w;
        }
        
        public static TextBox CreateNumberTextBox(this MeasurementSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = c.CreateBaseTextBox(d);
            // A NaN value leaves the box empty. Any other value is formatted with the setting's
            // Scale and Layout and the argument 6.
            if (!double.IsNaN(c.Value)) w.Text = WpfExtensions.FormatValue(c.Value, c.Scale, c.Layout, 6);
            return w;
        }
        
        public static TextEntryRow CreateRangeList(this MultiMeasurementSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = c.CreateRowControl(d);
            // Each value is formatted the same way as a single measurement, giving one text row
            // per value.
            w.RowValues = new ObservableCollection<string>(c.Values.Select(v => WpfExtensions.FormatValue(v, c.Scale, c.Layout, 6)));
            return w;
        }
        
        public static TextBox CreateNumericTextBox(this NamedIndex c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = c.CreateBaseTextBox(d);
            // Index is converted with plain ToString, which uses the current culture.
            w.Text = c.Index.ToString();
            return w;
        }
        
        public static TextEntryRow CreateIntList(this IntListSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = c.CreateRowControl(d);
            w.RowValues = new ObservableCollection<string>(c.Numbers.Select(v => v.ToString()));
            return w;
        }

        public static PathDisplayButton CreateTextEntry(this PathListSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            // The control created is a PathSelectButton, returned as its PathDisplayButton type.
            // It is preselected with First from the available Paths.
            var w = new PathSelectButton {
                Paths = c.Paths,
                SelectedPath = c.First,
                Name = c.Name
            };
            w.ApplyMinHeight(d);
            return w;
        }
        
        public static ValuesItem CreateChoiceEntry(this ArrayStringSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            // The row height is set through MinRowHeight here instead of ApplyMinHeight.
            return new ValuesItem {
                Values = c.Values,
                Name = c.Name,
                MinRowHeight = d.MinimumHeight,
                RowValues = new ObservableCollection<string>(c.Entries.Select(v => v.ToString()))
            };
        }

        public static PathDisplayButton CreateSimpleText(this LabelledPair c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            // Returns a FolderSelectButton set to First; unlike CreateTextEntry, it has no list of
            // paths.
            var w = new FolderSelectButton {
                SelectedPath = c.First,
                Name = c.Name
            };
            w.ApplyMinHeight(d);
            return w;
        }
        
        public static DefaultItem CreateListEntry(this ExtendedStringList c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            return new DefaultItem {
                Name = c.Name,
                MinRowHeight = d.MinimumHeight,
                RowValues = new ObservableCollection<string>(c.Entries.Select(v => v.ToString()))
            };
        }
        
        /// <summary>
        /// The items panel is a VirtualizingStackPanel built through FrameworkElementFactory. An
        /// empty or null option list returns the box with no selection. If Selected is an
        /// OptionValue, its Value is matched against each option's Value; otherwise Selected itself
        /// is. For example, Selected 3 with option values 1, 3 and 5 selects the second option. If
        /// nothing matches, the first item is selected.
        /// </summary>
        public static ComboBox CreateComboBox(this OptionSetting c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var w = new ComboBox();
            w.Name = c.Name;
            w.ApplyMinHeight(d);
            w.SelectedValuePath = StringTable.GetString21();
            w.DisplayMemberPath = StringTable.GetString294();
            var itemsPanelTemplate = new ItemsPanelTemplate();
            itemsPanelTemplate.VisualTree = new FrameworkElementFactory(typeof(VirtualizingStackPanel));
            w.ItemsPanel = itemsPanelTemplate;
            if (c.Options == null || c.Options.Count == 0) return w;
            foreach (var item in c.Options) w.Items.Add(item);
            if (c.Selected != null) {
                var value = c.Selected is OptionValue hd ? hd.Value : c.Selected;
                // value can only be null here when Selected was an OptionValue with a null Value.
                // In that case the option whose own Value is null is chosen.
                var item = value == null ? c.Options.FirstOrDefault(o => o.Value == null) : c.Options.FirstOrDefault(o => value.Equals(o.Value));
                w.SelectedItem = item;
            }
            if (w.SelectedItem == null) w.SelectedItem = w.Items[0];
            return w;
        }
        
        /// <summary>
        /// Converts each root in c.Children into a TreeNode, marking nodes whose value appears in
        /// c.Choices. The list is wrapped in a MainViewModel used as the DataContext. The element
        /// type A is kept in Tag and c.Key in Name.
        /// </summary>
        public static SearchBox CreateGroupPanel<A>(this ChoiceList<A> c, WindowLayoutDefaults d) {
            if (c == null) {
                Logger.LogError(StringTable.Text585());
                return null;
            }
            d = ValueExtensions.EnsureInstance(d);
            var xc = new List<TreeNode>();
            foreach (var w in c.Children) xc.Add(w.Value.ToTreeNode(c.Choices));
            var h = new MainViewModel(xc);
            return new SearchBox{Name=c.Key,DataContext = h, Tag=typeof(A)};
        }

        /// <summary>
        /// Copies the subtree recursively and links each child's Parent to the new node. IsChecked
        /// is set to true only when Value is non-null, the choice list is non-null and the list
        /// contains the value; otherwise it keeps its default.
        /// </summary>
        private static TreeNode ToTreeNode<A>(this TreeNode<A> c, List<A> d) {
            var h = new TreeNode {
                Name = c.Key,
                Value = c.Value
            };
            foreach (var w in c.Children) {
                var w1 = w.Value.ToTreeNode(d);
                w1.Parent = h;
                h.Children.Add(w1);
            }
            if (c.Value != null && d != null && d.Contains(c.Value)) h.IsChecked = true;
            return h;
        }

        /// <summary>
        /// Tag keeps the source item on the control, and Height is only filled in when it is still
        /// unset.
        /// </summary>
        private static TextBox CreateBaseTextBox(this FormItem c, WindowLayoutDefaults d) {
            var w = new SelectAllTextBox {
                Name = c.Key
            };
            w.ApplyMinHeight(d);
            w.Tag = c;
            return w;
        }

        /// <summary>
        /// Sets MinRowHeight instead of calling ApplyMinHeight, and keeps the source item in Tag.
        /// </summary>
        private static TextEntryRow CreateRowControl(this FormItem c, WindowLayoutDefaults d) => new TextEntryRow {
            Name = c.Key,
            MinRowHeight = d.MinimumHeight,
            Tag = c
        };

        /// <summary>
        /// Returns without changes unless the content is the ScrollViewer and Grid built by
        /// CreateDialogWindow. Each SearchBox row becomes a star row with a minimum of
        /// d.MaximumWidth, so it takes any spare height.
        /// </summary>
        private static void FitToScreen(DialogWindow c, WindowLayoutDefaults d) {
            if (!(c.Content is ScrollViewer sv && sv.Content is Grid grid)) return;
            
            // Adjust window to available screen space.
            foreach (var child in grid.Children) {
                if (!(child is SearchBox bu)) continue;
                var rowIndex = Grid.GetRow(bu);
                var row = grid.RowDefinitions[rowIndex];
                row.Height = new GridLength(1, GridUnitType.Star);
                row.MinHeight = d.MaximumWidth;
            }
            // The screen limit is divided by the DPI scale. For example, a limit of 1440 at a
            // scale of 1.5 gives 960. A taller window is fixed at that height and switched to
            // manual sizing. A shorter one gets its current height as its minimum, so it cannot
            // shrink below its content.
            var maxHeight = d.ScreenHeightLimit / ViewHelpers.GetDpiScale(c);
            if (c.ActualHeight > maxHeight) {
                c.MinHeight = maxHeight;
                c.Height = maxHeight;
                c.SizeToContent = SizeToContent.Manual;
            } else {
                c.MinHeight = c.ActualHeight;
            }
        }
    }

    public static class DialogExtensions {
        
        /// <summary>
        /// Sets Height to MinimumHeight only when Height is NaN, meaning unset; an explicit height
        /// is kept.
        /// </summary>
        public static void ApplyMinHeight(this System.Windows.Controls.Control a, WindowLayoutDefaults b)
            => a.Height = double.IsNaN(a.Height) ? b.MinimumHeight : a.Height;
        
        /// <summary>
        /// Walks from the end so that an item just moved down is not visited again. Flagged items
        /// at 1 and 2 out of 4 move to 2 and 3. If the last item is flagged, the loop returns at
        /// once and nothing moves.
        /// </summary>
        public static void MoveSelectedDown<A>(this ObservableCollection<A> a) where A:ViewModelBase {
            for (var i = a.Count - 1; i >= 0; i--) {
                if (!a[i].IsBusy) continue;
                if (i == a.Count - 1) return;
                a.Move(i, i + 1);
            }
        }
        
        /// <summary>
        /// The mirror of MoveSelectedDown: it walks from the start, and a flagged first item stops
        /// the loop before any item moves.
        /// </summary>
        public static void MoveSelectedUp<A>(this ObservableCollection<A> a) where A: ViewModelBase {
            for (var i = 0; i < a.Count; i++) {
                if (!a[i].IsBusy) continue;
                if (i == 0) return;
                a.Move(i, i - 1);
            }
        }
        
        /// <summary>
        /// Iterating backwards keeps the remaining indices valid after each RemoveAt.
        /// </summary>
        public static void RemoveSelected<A>(this ObservableCollection<A> a) where A:ViewModelBase {
            for (var i = a.Count - 1; i >= 0; i--)
                if (a[i].IsBusy) a.RemoveAt(i);
        }

        /// <summary>
        /// Takes a snapshot of the loaded windows only. true minimizes them; false sets each to
        /// Normal, which also un-maximizes maximized windows.
        /// </summary>
        public static void SetWindowsMinimized(this ModalWindowTracker a, bool b) {
            var lf = a.Windows.Where(c => c.IsLoaded).ToList();
            if (b) lf.ForEach(c => c.WindowState = WindowState.Minimized);
            else lf.ForEach(c => c.WindowState = WindowState.Normal);
        }
    }
}
