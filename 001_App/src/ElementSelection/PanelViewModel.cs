/*
 * Turns a collection of records into checkable grid rows and derives the elements the user has
 * checked. Any change to Items unchecks, rebuilds and recounts. Rebuild refreshes each record's
 * label cells from its Revit element, optionally keeps only records visible in the active view,
 * then builds one ExpandoObject per record keyed by label, plus a check flag and a loading flag.
 * The commands only set or read the check flag, and RowCount tracks how many rows carry it.
 * ApplyFilter must run against the current Rows, because the id cells it matches are the instances
 * placed into Children by the latest merge.
 */
using System;
using WpfDialog;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;

using App.Collections;
using App.Models;
using App.ViewModels;
using Autodesk.Revit.DB;
using Geometry5;
using Resources;
using RevitExtensions;

namespace ElementSelection
{
    public class PanelViewModel : ViewModelBase
    {
        #region PROPERTIES
        public RangeObservableCollection<SpanRecord> Items
        {
            get => _items;
            set => this.SetProperty(ref _items, value, StringTable.ItemsPropertyName());
        }

        public List<Autodesk.Revit.DB.Element> FilteredElements
        {
            get => _filteredElements;
            private set => this.SetProperty(ref _filteredElements, value, StringTable.FilteredElementsPropertyName());
        }

        public ICollectionView View
        {
            get => _view;
            private set => this.SetProperty(ref _view, value, StringTable.ViewPropertyName());
        }

        public ObservableCollection<object> Rows
        {
            get => _rows;
            private set => this.SetProperty(ref _rows, value, StringTable.RowsPropertyName());
        }

        /// <summary>
        /// When true, Rebuild drops records that are not visible in the active view before building
        /// rows.
        /// </summary>
        public bool GroupEnabled
        {
            get => _groupEnabled;
            set => this.SetProperty(ref _groupEnabled, value, StringTable.GroupEnabledPropertyName());
        }

        public int RowCount
        {
            get => _rowCount;
            private set => this.SetProperty(ref _rowCount, value, StringTable.RowCountPropertyName());
        }

        public ICommand ToggleCommand { get => _toggleCommand; set => _toggleCommand = value; }
        public ICommand CheckAllCommand { get => _checkAllCommand; set => _checkAllCommand = value; }
        public ICommand UncheckAllCommand { get => _uncheckAllCommand; set => _uncheckAllCommand = value; }
        #endregion

        private RangeObservableCollection<SpanRecord> _items;
        private List<Autodesk.Revit.DB.Element> _filteredElements;
        private ICollectionView _view;
        private bool _groupEnabled;
        private ObservableCollection<object> _rows = new ObservableCollection<object>();
        private int _rowCount = 0;
        /// <summary>
        /// Maps the host marker (-1) or a link instance id to the ids visible in the active view;
        /// it is valid for one filtering pass only.
        /// </summary>
        private Dictionary<long, HashSet<long>> _visibleIdsCache = new Dictionary<long, HashSet<long>>();

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand _toggleCommand;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand _checkAllCommand;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand _uncheckAllCommand;

        /// <summary>
        /// Rows stay empty until Items raises CollectionChanged or Rebuild is called.
        /// </summary>
        public PanelViewModel(RangeObservableCollection<SpanRecord> gridUsers)
        {
            Items = gridUsers;
            Items.CollectionChanged += OnCollectionChanged;
            // The toggle command ignores its parameter and can always execute; running it only
            // recounts checked rows.
            ToggleCommand = new RelayCommand(x => Toggle(x), x => true);
            CheckAllCommand = new RelayCommand(() => CheckAll());
            UncheckAllCommand = new RelayCommand(() => UncheckAll());
        }

        public void Rebuild()
        {
            // With no records, the existing Rows collection is emptied in place and the view
            // fetched again; otherwise Rows is replaced by a new collection below.
            if (!Items.Any())
            {
                Rows.Clear();
                View = CollectionViewSource.GetDefaultView(Rows);
                return;
            }

            // Labels are refreshed on every rebuild, which gives each record new cell instances.
            foreach (var user in Items)
            {
                MergeLabels(user);
            }

            var users = Items;
            if (GroupEnabled)
            {
                users = FilterByActiveView(users);
            }
            Rows = BuildRows(users.ToList());
            View = CollectionViewSource.GetDefaultView(Rows);
        }

        /// <summary>
        /// Collects the id cells of checked rows, the exact instances written by BuildLabels,
        /// then keeps the records whose own children hold one of those cells.
        /// </summary>
        public void ApplyFilter()
        {
            var allowedCells = new HashSet<TaggedValue>();
            foreach (dynamic objDynamic in Rows)
            {
                System.Collections.Generic.IDictionary<string, object> objDict = objDynamic;

                if (bool.Parse(objDict[StringTable.GetCachedText692()].ToString()))
                {
                    allowedCells.Add(objDict[StringTable.IdColumnKey()] as TaggedValue);
                }
            }
            // For example, with three rows and only the second checked, only the second record's
            // referenced element ends up in FilteredElements, which keeps Items order.
            var enableds = Items.Where(user => user.Children.OfType<TaggedValue>().Any(allowedCells.Contains)).ToList();
            FilteredElements = enableds.Select(user => ParameterChoices.GetReferencedElement(user)).ToList();
        }

        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Uncheck runs before Rebuild, so it clears the old Rows and RowCount drops to zero;
            // the new rows then take their check state from each record's IsSelected and are counted again.
            UncheckAll();
            Rebuild();
            UpdateCount();
        }

        #region Command
        private void Toggle(object w)
        {
            UpdateCount();
        }

        private void CheckAll()
        {
            foreach (dynamic objDynamic in Rows)
            {
                System.Collections.Generic.IDictionary<string, object> objDict = objDynamic;
                // Writing through the dictionary view updates the ExpandoObject, which raises
                // property change for bound cells.
                objDict[StringTable.GetCachedText692()] = true;
            }
            UpdateCount();
        }
        private void UncheckAll()
        {
            foreach (dynamic objDynamic in Rows)
            {
                System.Collections.Generic.IDictionary<string, object> objDict = objDynamic;
                objDict[StringTable.GetCachedText692()] = false;
            }
            UpdateCount();
        }

        private void UpdateCount()
        {
            // Counts rows whose check flag is true; the flag must hold a boxed bool here, since it
            // is unboxed directly rather than parsed.
            RowCount = Rows.Count(x =>
            {
                System.Collections.Generic.IDictionary<string, object> objDict = (System.Collections.Generic.IDictionary<string, object>)x;
                return (bool)objDict[StringTable.GetCachedText692()];
            });
        }
        #endregion

        #region Generate
        /// <summary>
        /// Records are grouped by EndIndex, which GetVisibleIds treats as the link instance id or
        /// -1 for the host, and each record is kept when its StartIndex is among that source's
        /// visible ids. Example: records (Start 42, End -1) and (Start 43, End -1) with only 42
        /// visible in the active view leave just the first. Output follows group order, so records
        /// from the same source end up next to each other.
        /// </summary>
        private RangeObservableCollection<SpanRecord> FilterByActiveView(RangeObservableCollection<SpanRecord> users)
        {
            var document = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
            var result = new RangeObservableCollection<SpanRecord>();
            _visibleIdsCache.Clear();
            var dict = users.GroupBy(w => w.EndIndex).ToDictionary(w => w.Key, w => w.ToArray());
            foreach (var item in dict)
            {
                var key = item.Key;
                var documentAddHashSet = GetVisibleIds(document, key);

                var values = item.Value;
                foreach (var value in values)
                {
                    if (documentAddHashSet.Contains(value.StartIndex))
                        result.Add(value);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the ids visible in the active view for the host (id -1) or for the link instance
        /// with that id. Results are cached per id; the cache is cleared at the start of each
        /// filtering pass, so a change of active view is picked up.
        /// </summary>
        private HashSet<long> GetVisibleIds(Document document, long id)
        {
            if (_visibleIdsCache.ContainsKey(id))
                return _visibleIdsCache[id];

            var documentAddHashSet = new HashSet<long>();

            // For the host, every non-type element collected in the active view counts as visible.
            if (id == -1)
                documentAddHashSet = new Autodesk.Revit.DB.FilteredElementCollector(document, document.ActiveView.Id).WhereElementIsNotElementType().Select(d => ElementExtensions.GetIntegerId(d.Id)).ToHashSet();
            else
            {
                var revitLinkInstance = document.GetElement(ElementConverters.ToElementId(id)) as RevitLinkInstance;
                var linkAddHashSet = ElementExtensions.GetLinkedElementIdsInView(document.ActiveView, revitLinkInstance, null)?.ToArray();
                // When the link lookup yields null, the empty set is cached, so every record for
                // that link is dropped.
                if (linkAddHashSet != null)
                    documentAddHashSet = linkAddHashSet.Select(d => ElementExtensions.GetIntegerId(d)).ToHashSet();
            }

            _visibleIdsCache[id] = documentAddHashSet;
            return documentAddHashSet;
        }

        /// <summary>
        /// Fresh label cells from the element come first, and an existing child is kept only when
        /// its Label7 is not among them. Recomputed values therefore replace stale ones with the
        /// same label, while other children survive. Children is replaced by the new list.
        /// </summary>
        private void MergeLabels(SpanRecord record)
        {
            var row = BuildLabels(ParameterChoices.GetReferencedElement(record));

            var hash = new HashSet<string>(row.Select(d => d.Label7));
            foreach (TaggedValue nameTypeValue in record.Children)
            {
                if (hash.Contains(nameTypeValue.Label7)) continue;
                row.Add(nameTypeValue);
            }
            record.Children = row;
        }

        private List<TaggedValue> BuildLabels(Autodesk.Revit.DB.Element element)
        {
            // Only the id cell carries a Payload; the family falls back to a string parameter when
            // the element is not a FamilyInstance.
            return new List<TaggedValue>()
            {
                new TaggedValue(){Label7 = RibbonHelpers.FindDescriptorByTitle(StringTable.IdLabelTitle())?.Text, Tooltip = ElementExtensions.GetIntegerId(element.Id).ToString(), Payload = ElementExtensions.GetIntegerId(element.Id) },
                new TaggedValue(){Label7 = RibbonHelpers.FindDescriptorByTitle(StringTable.CategoryLabelTitle())?.Text, Tooltip = element.Category?.Name },
                new TaggedValue(){Label7 = RibbonHelpers.FindDescriptorByTitle(StringTable.FamilyLabelTitle())?.Text, Tooltip = (element as Autodesk.Revit.DB.FamilyInstance)?.Symbol.FamilyName ?? ElementExtensions.GetStringParameter(element, StringTable.FamilyLabelTitle()) },
                new TaggedValue(){Label7 = RibbonHelpers.FindDescriptorByTitle(StringTable.Text280())?.Text, Tooltip = element.Name },
            };
        }

        private ObservableCollection<object> BuildRows(List<SpanRecord> users)
        {
            var objectCollection = new ObservableCollection<object>();
            foreach (var user in users)
            {
                System.Collections.Generic.IDictionary<string, object> expando = new System.Dynamic.ExpandoObject();

                foreach (TaggedValue item in user.Children)
                {
                    // When two children share a FullLabel, the first one becomes the cell and the
                    // rest are skipped.
                    var key = item.FullLabel;
                    if (!expando.ContainsKey(key))
                        expando.Add(key, item);
                }
                // The check flag starts from the record's IsSelected, so rebuilt rows restore that
                // state rather than the previous rows' flags.
                expando.Add(StringTable.GetCachedText692(), user.IsSelected);
                expando.Add(StringTable.GetCachedText693(), user.IsLoading);

                objectCollection.Add(expando);
            }
            return objectCollection;
        }
        #endregion
    }
}
