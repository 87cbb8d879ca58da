/*
 * Builds a searchable list of candidates from reflection, from fixed entries and from key names,
 * and shows it in a small popup for the user to pick one. CompletionSourceBase owns the candidate
 * list, the search settings and the two callbacks. Its subclasses supply the display through the
 * TryShow, ShowCandidates and ApplyText hooks. PopupCompletionSource builds a borderless form with
 * a query box over a panel of result rows and re-ranks the list through
 * DiffExtensions.SearchRanked on each edit. A pick reaches listeners as a TypeBinding that carries
 * the item's kind type, its payload and the screen point where the popup opened.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using Diagnostics;
using Reflection.Documentation;
using Geometry;
using App.Queries;
using App.Serialization;
using ObjectDiffing;
using Models5;
using App.Actions;
using Properties;
using Resources;

namespace App.Autocomplete
{
    /// <summary>
    /// Base for completion sources. It holds the candidates and search settings, wires the selected
    /// and dismissed callbacks, and leaves the display to subclasses.
    /// </summary>
    public abstract class CompletionSourceBase
    {

        #region SearchBase

        /// <summary>
        /// Full candidate pool that every search ranks. The constructor fills it, and the setter
        /// may replace it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<ImageItem> candidates = new List<ImageItem>();
        public List<ImageItem> Candidates { get => candidates; set => candidates = value; }

        /// <summary>
        /// Upper bound on the number of ranked results handed to ShowCandidates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int maxResults = 20;
        public int MaxResults { get => maxResults; set => maxResults = value; }

        /// <summary>
        /// Passed straight to SearchRanked to allow non-exact matches. It is off by default.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool allowFuzzyMatch = false;
        public bool AllowFuzzyMatch { get => allowFuzzyMatch; set => allowFuzzyMatch = value; }


        /// <summary>
        /// Fills the candidate pool through the virtual CreateDefaultCandidates, so an override
        /// runs before the subclass constructor body. It also stamps StartupState.LastRun with the
        /// current UTC time.
        /// </summary>
        public CompletionSourceBase()
        {
            Candidates = CreateDefaultCandidates();
            StartupState.LastRun = DateTime.UtcNow;
        }


        /// <summary>
        /// Returns whether the source could show itself for the given owner. The popup subclass
        /// returns false for any owner that is not a ContainerControl.
        /// </summary>
        public abstract bool TryShow(object owner);


        /// <summary>
        /// Display hook that receives ranked results. The base does nothing.
        /// </summary>
        protected virtual void ShowCandidates(List<ImageItem> candidates) { }


        /// <summary>
        /// Hook that puts query text into the subclass's input. The base does nothing.
        /// </summary>
        protected virtual void ApplyText(string text) { }


        #endregion SearchBase

        /// <summary>
        /// Pushes the text into the display first, then ranks the pool against it, capped at
        /// MaxResults, and shows the result.
        /// </summary>
        public void UpdateQuery(string query)
        {
            ApplyText(query);
            ShowCandidates(DiffExtensions.SearchRanked(Candidates, query, MaxResults, AllowFuzzyMatch));
        }
        #region SearchCallbackHandling
        /// <summary>
        /// Hand-rolled multicast handlers. A handler added twice runs twice, and each Remove call
        /// drops one occurrence.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<TypeBinding> itemSelected;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler dismissed;

        public void AddItemSelectedHandler(EventHandler<TypeBinding> handler)
        {
            itemSelected = (EventHandler<TypeBinding>)global::System.Delegate.Combine(itemSelected, handler);
        }

        public void RemoveItemSelectedHandler(EventHandler<TypeBinding> handler)
        {
            itemSelected = (EventHandler<TypeBinding>)global::System.Delegate.Remove(itemSelected, handler);
        }

        public void AddDismissedHandler(EventHandler handler)
        {
            dismissed = (EventHandler)global::System.Delegate.Combine(dismissed, handler);
        }

        public void RemoveDismissedHandler(EventHandler handler)
        {
            dismissed = (EventHandler)global::System.Delegate.Remove(dismissed, handler);
        }

        /// <summary>
        /// Raises a selection with no source point.
        /// </summary>
        protected void RaiseItemSelected(ImageItem item)
        {
            RaiseItemSelected(item, (Vector3D)null);
        }

        /// <summary>
        /// A null item reports a null binding, which the popup uses to signal that nothing was
        /// chosen. Otherwise the item's SourceType becomes ValueType and its Payload becomes Value.
        /// </summary>
        protected void RaiseItemSelected(ImageItem item, Vector3D source)
        {
            if (item == null) itemSelected?.Invoke(this, (TypeBinding)null);
            else
            itemSelected?.Invoke(this, new TypeBinding { ValueType = item.SourceType, Value = item.Payload, Source = source });
        }

        /// <summary>
        /// Listeners receive null event args.
        /// </summary>
        protected void RaiseDismissed()
        {
            dismissed?.Invoke(this, null);
        }


        #endregion Callbacks

        /// <summary>
        /// Order of the pool: the fixed entries come first, then instantiable types, entity
        /// methods, all methods, subclass constructors, primitive and candidate types, public types
        /// and key names.
        /// </summary>
        protected virtual List<ImageItem> CreateDefaultCandidates()
        {
            List<ImageItem> list = new List<ImageItem>();

            list.AddRange(CreateCandidateList());

            // Local factories for types and entity methods. Their kind and icon come from
            // GetKindType and GetIcon, so these entries vary by declaring type or base class.
            ImageItem CreateTypeCandidate(Type type)
            {
                ImageItem item = new ImageItem();
                item.Payload = type;
                item.SourceType = GetKindType(type);
                item.Thumbnail = GetIcon(type);
                item.Label = SessionLog.DescribeType(type, 5, 40);
                return item;
            }

            ImageItem CreateMethodCandidate(MethodBase method)
            {
                ImageItem item = new ImageItem();
                item.Payload = method;
                item.SourceType = GetKindType(method);
                item.Thumbnail = GetIcon(method);
                item.Label = MemberExtensions.ToDisplayString(method, true, StringTable.Text237(), StringTable.Text238(), StringTable.Text239(), true, true, 5, 40, false, true, StringTable.Text240(), StringTable.Text241());
                return item;
            }

            list.AddRange(DiffExtensions.GetInstantiableTypes().Select(CreateTypeCandidate));
            list.AddRange(DiffExtensions.GetEntityMethods().Select(CreateMethodCandidate));

            // Unlike the local factories, each remaining group uses one fixed kind type and one
            // fixed icon for all of its entries.
            list.AddRange(DiffExtensions.GetAllMethods().Select(method =>
            {
                ImageItem item = new ImageItem();
                item.Payload = method;
                item.SourceType = typeof(ArchivePlugin);
                item.Thumbnail = ImageResources.Bitmap33;
                item.Label = MemberExtensions.ToDisplayString(method, true, StringTable.Text237(), StringTable.Text238(), StringTable.Text239(), true, true, 5, 40, false, true, StringTable.Text240(), StringTable.Text241());
                return item;
            }));

            list.AddRange(DiffExtensions.GetSubclassConstructors().Select(method =>
            {
                ImageItem item = new ImageItem();
                item.Payload = method;
                item.SourceType = typeof(MethodBaseAction);
                item.Thumbnail = ImageResources.Bitmap01;
                item.Label = MemberExtensions.ToDisplayString(method, true, StringTable.Text237(), StringTable.Text238(), StringTable.Text239(), true, true, 5, 40, false, true, StringTable.Text240(), StringTable.Text241());
                return item;
            }));

            list.AddRange(DiffExtensions.GetPrimitiveAndCandidateTypes().Select(type =>
            {
                ImageItem item = new ImageItem();
                item.Payload = type;
                item.SourceType = typeof(TypeItem);
                item.Thumbnail = ImageResources.Bitmap46;
                item.Label = MemberExtensions.ToDisplayString(type, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243());
                return item;
            }));

            list.AddRange(DiffExtensions.GetPublicTypes().Select(type =>
            {
                ImageItem item = new ImageItem();
                item.Payload = type;
                item.SourceType = typeof(EnumItem);
                item.Thumbnail = ImageResources.Bitmap11;
                item.Label = MemberExtensions.ToDisplayString(type, true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243());
                return item;
            }));

            // Key names carry the string itself as both payload and label.
            list.AddRange(DiffExtensions.GetKeyNames().Select(key =>
            {
                ImageItem item = new ImageItem();
                item.Payload = key;
                item.SourceType = typeof(FileItem);
                item.Thumbnail = ImageResources.Bitmap10;
                item.Label = key;
                return item;
            }));

            return list;
        }

        /// <summary>
        /// Chooses an icon by the name of the method's declaring type. The mapping matches
        /// GetKindType(MethodBase), so icon and kind stay paired. A null method gets the default
        /// icon.
        /// </summary>
        protected Bitmap GetIcon(MethodBase method)
        {
            if (method == null) return ImageResources.Bitmap51;

            // The switch value itself is unused. Each case guard compares the name, and the first
            // match wins.
            switch (method.DeclaringType.Name)
            {
                case var _ when method.DeclaringType.Name == StringTable.GetCachedText470(): return ImageResources.Bitmap24;
                case var _ when method.DeclaringType.Name == StringTable.GetCachedText471(): return ImageResources.Bitmap25;
                case var _ when method.DeclaringType.Name == StringTable.Text171():
                    // Within this declaring type, methods that return a ConfigBase-derived type
                    // get their own icon. This mirrors GetIcon(Type).
                    if (typeof(ConfigBase).IsAssignableFrom(ReflectionHelpers.GetReturnType(method))) return ImageResources.Bitmap43;
                    else return ImageResources.Bitmap26;
                case var _ when method.DeclaringType.Name == StringTable.GetCachedText472(): return ImageResources.Bitmap36;
                case var _ when method.DeclaringType.Name == StringTable.GetCachedText473(): return ImageResources.Bitmap41;
                default: return ImageResources.Bitmap51;
            }
        }

        protected Bitmap GetIcon(Type type)
        {
            if (type == null) return ImageResources.Bitmap51;
            if (typeof(ConfigBase).IsAssignableFrom(type)) return ImageResources.Bitmap43;
            else return ImageResources.Bitmap26;
        }

        /// <summary>
        /// Maps a method to a kind type only when its declaring namespace starts with the
        /// configured prefix. A method outside that namespace, or with an unmatched type name, gets
        /// null.
        /// </summary>
        private static Type GetKindType(MethodBase method)
        {
            if (method.DeclaringType.Namespace.StartsWith(StringTable.GetCachedText474()))
                switch (method.DeclaringType.Name)
                {
                    case var _ when method.DeclaringType.Name == StringTable.GetCachedText470(): return typeof(ExplorerPlugin);
                    case var _ when method.DeclaringType.Name == StringTable.GetCachedText471(): return typeof(ConverterPlugin);
                    case var _ when method.DeclaringType.Name == StringTable.Text171():
                        // Same ConfigBase return-type split as GetIcon. A ConfigBase result maps
                        // to MemberInfoAction, and any other result maps to MemberListItem.
                        if (typeof(ConfigBase).IsAssignableFrom(ReflectionHelpers.GetReturnType(method))) return typeof(MemberInfoAction);
                        else return typeof(MemberListItem);
                    case var _ when method.DeclaringType.Name == StringTable.GetCachedText472(): return typeof(MethodBindingField);
                    case var _ when method.DeclaringType.Name == StringTable.GetCachedText473(): return typeof(ReferenceField);
                    default: return null;
                }
            else
                return null;
        }

        /// <summary>
        /// A null type gives null. Otherwise the type gives one of two kinds, depending on whether
        /// it derives from ConfigBase, in step with the Bitmap43/Bitmap26 split in GetIcon(Type).
        /// </summary>
        protected Type GetKindType(Type type)
        {
            if (type == null) return null;
            if (typeof(ConfigBase).IsAssignableFrom(type)) return typeof(MemberInfoAction);
            else return typeof(MemberListItem);
        }

        /// <summary>
        /// Fourteen fixed entries that head the pool. Those with a method payload look it up by
        /// name with Type.GetMethod, which yields null when no such public method exists.
        /// </summary>
        protected List<ImageItem> CreateCandidateList()
        {
            List<ImageItem> results = new();
            results.Add(new()
            {
                Payload = typeof(CountAction).GetMethod(StringTable.GetCachedText475()),
                SourceType = typeof(CountAction),
                Thumbnail = ImageResources.Bitmap28,
                Label = StringTable.GetCachedText476()
            });

            results.Add(new()
            {
                Payload = typeof(ConditionalAction).GetMethod(StringTable.GetCachedText477()),
                SourceType = typeof(ConditionalAction),
                Thumbnail = ImageResources.Bitmap31,
                Label = StringTable.GetCachedText478()
            });

            results.Add(new()
            {
                Payload = typeof(FlaggedAction).GetMethod(StringTable.GetCachedText479()),
                SourceType = typeof(FlaggedAction),
                Thumbnail = ImageResources.Bitmap37,
                Label = StringTable.GetCachedText480()
            });

            results.Add(new()
            {
                Payload = typeof(EventWatchAction).GetMethod(StringTable.GetCachedText481()),
                SourceType = typeof(EventWatchAction),
                Thumbnail = ImageResources.Bitmap39,
                Label = StringTable.GetCachedText482()
            });

            results.Add(new()
            {
                Payload = typeof(CollectionCompareAction).GetMethod(StringTable.GetCachedText483()),
                SourceType = typeof(CollectionCompareAction),
                Thumbnail = ImageResources.Bitmap40,
                Label = StringTable.GetCachedText484()
            });

            results.Add(new()
            {
                Payload = typeof(BsonExtensions).GetMethod(StringTable.GetCachedText485()),
                SourceType = typeof(SimplePlugin),
                Thumbnail = ImageResources.Bitmap34,
                Label = StringTable.GetCachedText486()
            });

            results.Add(new()
            {
                Payload = typeof(BsonExtensions).GetMethod(StringTable.GetCachedText487()),
                SourceType = typeof(CountedField),
                Thumbnail = ImageResources.Bitmap45,
                Label = StringTable.GetCachedText488()
            });

            // From here on, several entries carry no payload, so the selected binding for them has
            // a null Value and only ValueType identifies the choice.
            results.Add(new()
            {
                Payload = null,
                SourceType = typeof(SelectionFilterPlugin),
                Thumbnail = ImageResources.Bitmap32,
                Label = StringTable.GetCachedText489()
            });

            results.Add(new()
            {
                Payload = null,
                SourceType = typeof(TypedResultField),
                Thumbnail = ImageResources.Bitmap14,
                Label = StringTable.GetCachedText490()
            });

            results.Add(new()
            {
                Payload = null,
                SourceType = typeof(PropertyPathField),
                Thumbnail = ImageResources.Bitmap19,
                Label = StringTable.GetCachedText491()
            });

            results.Add(new()
            {
                Payload = null,
                SourceType = typeof(ReflectionPlugin),
                Thumbnail = ImageResources.Bitmap50,
                Label = StringTable.GetCachedText492()
            });

            results.Add(new()
            {
                Payload = null,
                SourceType = typeof(DateRangePlugin),
                Thumbnail = ImageResources.Bitmap52,
                Label = StringTable.GetCachedText493()
            });

            results.Add(new()
            {
                Payload = null,
                SourceType = typeof(MultiValueField),
                Thumbnail = ImageResources.Bitmap27,
                Label = StringTable.GetCachedText494()
            });

            results.Add(new()
            {
                Payload = typeof(DictionaryItem).GetMethod(StringTable.GetCachedText495()),
                SourceType = typeof(DictionaryItem),
                Thumbnail = ImageResources.Bitmap29,
                Label = StringTable.GetCachedText496()
            });

            return results;
        }
    }



    /// <summary>
    /// Completion source shown as a small popup form near the mouse cursor. It is navigated with
    /// the arrow keys, Return and Escape, or by clicking a row.
    /// </summary>
    public class PopupCompletionSource : CompletionSourceBase
    {
        /// <summary>
        /// Minimum width of the popup. Rows wider than this widen the form.
        /// </summary>
        private static int popupWidth = 200;
        private Form popupForm = null;
        /// <summary>
        /// Screen cursor position captured when the popup opens. It is reported as the X/Y of each
        /// selection's source.
        /// </summary>
        private Point cursorAnchor = new();
        private TextBox queryBox = null;
        private Panel resultsPanel = null;
        /// <summary>
        /// Index of the highlighted row. ShowCandidates resets it to 0 each time the list is
        /// rebuilt.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Set once a pick is reported, so the focus-loss handler does not also report a null
        /// selection. TryShow clears it.
        /// </summary>
        private bool itemReported;

        public override bool TryShow(object owner)
        {
            // Only a ContainerControl can own the popup. Any other owner is refused without
            // building anything.
            if ((owner is ContainerControl parent) == false) return false;

            // The form, text box and results panel belong to this instance, so each instance has its own popup.
            // It is built once and rebuilt only after it has been disposed.
            if (popupForm == null || popupForm.IsDisposed == true)
            {
                popupForm = new Form
                {
                    FormBorderStyle = FormBorderStyle.FixedSingle,
                    KeyPreview = true,
                    MaximizeBox = false,
                    MinimizeBox = false,
                    ShowIcon = false,
                    ShowInTaskbar = false,
                    SizeGripStyle = SizeGripStyle.Hide,
                    StartPosition = FormStartPosition.Manual,
                    ClientSize = new(popupWidth, 22),
                    ControlBox = false,
                    BackColor = Color.White
                };

                // Layout stays suspended while the controls are added, and resumes near the end of
                // TryShow.
                popupForm.SuspendLayout();

                // Clearing the field here makes the next TryShow build a fresh form.
                // Listeners are told through RaiseDismissed.
                popupForm.Disposed += (sender, e) =>
                {
                    popupForm.Close();
                    popupForm = null;
                    RaiseDismissed();
                };

                queryBox = new TextBox
                {
                    BorderStyle = BorderStyle.FixedSingle,
                    Dock = DockStyle.Top,
                    Font = new Font(StringTable.PopupFontName(), 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0),
                    Location = new Point(0, 0),
                    Size = new Size(popupWidth, 22),
                    TabIndex = 0,
                    TextAlign = HorizontalAlignment.Left,
                    WordWrap = false,
                    Text = StringTable.Text010()
                };

                // Each edit re-ranks the full pool against the current text, which rebuilds the
                // rows and resets the highlight.
                queryBox.TextChanged += (sender, e) => ShowCandidates(DiffExtensions.SearchRanked(Candidates, queryBox.Text, MaxResults, AllowFuzzyMatch));
                // Losing focus hides the popup. If no pick was reported since it opened, listeners
                // get a null selection, which marks the popup as closed without a choice.
                queryBox.LostFocus += (sender, e) =>
                {
                    popupForm.Hide();
                    if (!itemReported) RaiseItemSelected(null);
                };

                popupForm.Controls.Add(queryBox);

                resultsPanel = new Panel
                {
                    Location = new(0, 25),
                    Size = new(popupWidth, 1),
                    TabIndex = 1
                };

                popupForm.Controls.Add(resultsPanel);

                // KeyPreview lets the form see these keys before the text box does.
                popupForm.KeyDown += (sender, e) =>
                {
                    // Keys are swallowed by default. Only the default case lets typed characters
                    // reach the text box.
                    e.SuppressKeyPress = true;
                    switch (e.KeyData)
                    {
                        // Up wraps from the first row to the last. With 3 rows, index 0 becomes -1
                        // and then 2.
                        case Keys.Up: selectedIndex = selectedIndex - 1; if (selectedIndex < 0) selectedIndex = resultsPanel.Controls.Count - 1; break;
                        // Down wraps by modulo. With 3 rows, index 2 gives 3 % 3 = 0.
                        // ShowCandidates always leaves at least one row, either a result or the
                        // no-results label, so the count is not zero.
                        case Keys.Down: selectedIndex = (selectedIndex + 1) % resultsPanel.Controls.Count; break;
                        case Keys.Return:
                            {
                                // Re-runs the same search to map the highlighted index back to an
                                // item. When only the no-results label is shown, items is empty
                                // and 0 < 0 fails, so Return does nothing.
                                List<ImageItem> items = DiffExtensions.SearchRanked(Candidates, queryBox.Text, MaxResults, AllowFuzzyMatch);

                                if (selectedIndex < items.Count)
                                {
                                    ImageItem item = items[selectedIndex];
                                    RaiseItemSelected(item, new()
                                    {
                                        X = cursorAnchor.X,
                                        Y = cursorAnchor.Y
                                    });
                                    // The flag is set before Hide, so a focus loss caused by
                                    // hiding does not report a second, null selection.
                                    itemReported = true;
                                    popupForm.Hide();
                                }
                                return;
                            }
                        case Keys.Escape:
                            popupForm.Hide();
                            return;
                        // Any other key is let through to the text box, and the highlight loop is
                        // skipped.
                        default:
                            e.SuppressKeyPress = false; return;
                    }

                    // Reached only after Up or Down. It repaints every row so that just the
                    // selected one is highlighted.
                    for (int i = 0; i < resultsPanel.Controls.Count; i++)
                    {
                        Control control = resultsPanel.Controls[i];
                        control.BackColor = i == selectedIndex ? SystemColors.MenuHighlight : Color.Transparent;
                    }


                };
            }

            // Resets the popup for reuse. Disposing a child removes it from Controls, so the loop
            // that follows empties the panel.
            queryBox.Text = StringTable.Text010();
            queryBox.Width = popupWidth;
            while (resultsPanel.Controls.Count > 0) resultsPanel.Controls[0].Dispose();
            resultsPanel.Size = new(popupWidth, 1);

            // Clears the flag for the new session and records where the popup opens.
            itemReported = false;
            cursorAnchor = Cursor.Position;

            int ghead = queryBox.Height;
            // Centres the form horizontally on the cursor and puts the query box's middle at the
            // cursor. A 200-wide form and a 22-high box at cursor (500,300) give (400,289).
            int gx = cursorAnchor.X - popupForm.Width / 2;
            int gy = cursorAnchor.Y - queryBox.Height / 2;

            // The first height only fits the query box. ShowCandidates grows the form to fit the
            // rows.
            popupForm.SetBounds(gx, gy, popupForm.Width, ghead);

            popupForm.ResumeLayout(false);
            popupForm.PerformLayout();
            // The form is made hidden before Show(parent), so it is shown as an owned window of
            // the container.
            popupForm.Visible = false;
            popupForm.Show(parent);
            queryBox.Focus();

            // Starts with an empty list, which shows the no-results label and sizes the form. This
            // replaces whatever the text reset may have shown through TextChanged.
            ShowCandidates(new());

            return true;
        }

        /// <summary>
        /// Needs the popup built by TryShow, because queryBox starts null. Setting the text also
        /// fires TextChanged, which re-ranks the list.
        /// </summary>
        protected override void ApplyText(string text)
        {
            queryBox.Text = text;
        }

        /// <summary>
        /// Rebuilds the rows from scratch. Each row is an icon plus a label, stacked top to bottom,
        /// and the form is then resized to fit.
        /// </summary>
        protected override void ShowCandidates(List<ImageItem> candidates)
        {
            // Running totals. gh is the stacked height of the rows, and gw is the widest row,
            // never less than popupWidth.
            selectedIndex = 0;
            int gh = 0;
            int gw = popupWidth;

            while (resultsPanel.Controls.Count > 0) resultsPanel.Controls[0].Dispose();

            for (int i = 0; i < candidates.Count; i++)
            {
                // The per-iteration copies keep each row's click handler bound to its own
                // candidate.
                int ilocal = i;
                ImageItem candidate = candidates[ilocal];

                Label label = new()
                {
                    Text = candidate.Label,
                    BackColor = Color.Transparent,
                    Cursor = Cursors.Hand,
                    TextAlign = ContentAlignment.MiddleLeft,
                };

                // The label width is measured from the text so that long entries widen the row
                // instead of being clipped.
                label.Width = (int)Math.Ceiling(label.CreateGraphics().MeasureString(label.Text, label.Font).Width);

                // A click reports this row's candidate at the opening cursor point. It then marks
                // the pick and hides, in the same order as the Return key.
                label.MouseUp += (s, e) =>
                {
                    RaiseItemSelected(candidate, new()
                    {
                        X = cursorAnchor.X,
                        Y = cursorAnchor.Y
                    });
                    itemReported = true;
                    popupForm.Hide();
                };

                // The icon is a square as tall as the label, and the label starts 5 pixels to its
                // right.
                PictureBox pb = new()
                {
                    Image = candidate.Thumbnail,
                    Height = label.Height,
                    Width = label.Height,
                };

                label.Location = new(pb.Width + 5, 0);

                Panel panel = new()
                {
                    Width = label.Width + pb.Width,
                    Height = label.Height,
                    Location = new(0, gh)
                };



                // The first row starts highlighted, matching selectedIndex = 0.
                if (ilocal == selectedIndex) panel.BackColor = SystemColors.MenuHighlight;

                panel.Controls.Add(pb);
                panel.Controls.Add(label);
                // Track the widest row so the form can grow to fit it.
                gw = Math.Max(gw, panel.Width);
                resultsPanel.Controls.Add(panel);
                gh += panel.Height;
            }

            // With no candidates, a single no-results label fills the panel, so the Up/Down
            // arithmetic still has one row to work with.
            if (candidates.Count == 0)
            {
                Label label = new()
                {
                    Text = StringTable.NoResultsText(),
                    BackColor = Color.White,
                    Location = new(0, gh),
                    Width = popupWidth,
                    TextAlign = ContentAlignment.TopCenter,
                };

                resultsPanel.Controls.Add(label);
                gh += label.Height;
            }

            // Every row is stretched to the final width so the highlight spans the form.
            popupForm.Width = gw;
            foreach (Control control in resultsPanel.Controls) control.Width = gw;
            resultsPanel.Size = new(gw, gh);
            // The form height ends 10 pixels below the panel. With the panel at y = 25 and three
            // rows 23 high, gh = 69, the bottom is 94 and the height is 104.
            popupForm.Height = resultsPanel.Bottom + 10;
        }

    }
}
