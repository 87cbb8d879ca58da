/*
 * Builds a checklist of the document's built-in categories, sorted by name and optionally narrowed
 * to those yielded by the scope's exclude filter, and tracks which of them are ticked. Ticks are
 * read and written as category ids through GetSelectedIds and SetSelectedIds, and the three
 * commands change them in bulk. Each path that changes ticks raises SelectionChanged so listeners
 * can refresh. Initialize runs in the constructor before the commands are created, because every
 * command and accessor iterates Categories.
 */
using System;
using WpfDialog;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using App.Models;
using App.ViewModels;
using Autodesk.Revit.DB;
using Resources;
using RevitExtensions;
using RevitLinkSelection;
using RevitHelpers;
using Document = Autodesk.Revit.DB.Document;


namespace ElementSelection
{
    public class CategorySelectionViewModel : ViewModelBase
    {
        List<LabeledRecord> categories;

        public Document Document { get; }

        public SelectionSettings Scope { get; set; }

        public List<LabeledRecord> Categories
        {
            get { return categories; }
            set { SetProperty(ref categories, value, StringTable.CategoriesPropertyName()); }
        }

        public ICommand ToggleItemCommand { get; set; }

        public ICommand SelectAllCommand { get; set; }

        public ICommand DeselectAllCommand { get; set; }

        public event EventHandler SelectionChanged;

        public CategorySelectionViewModel(Document doc, SelectionSettings p)
        {
            Document = doc;
            Scope = p;

            Initialize();

            ToggleItemCommand = new RelayCommand(PickAll, _ => true);
            SelectAllCommand = new RelayCommand(CheckSelectedCategories);
            DeselectAllCommand = new RelayCommand(ClearAll);
        }

        /// <summary>
        /// Ordinal holds the BuiltInCategory value, so the returned ids are negative: Initialize
        /// keeps only categories whose id is below zero.
        /// </summary>
        public List<long> GetSelectedIds()
        {
            return Categories
            .Where(x => x.IsSelected).Select(x => (long)x.Ordinal).ToList();
        }

        /// <summary>
        /// Clears every tick first, so any category missing from the list ends up unselected, and
        /// null simply clears all. The HashSet collapses duplicate ids, and ids with no matching
        /// category are ignored. The event is raised even when nothing changed.
        /// </summary>
        public void SetSelectedIds(List<long> givenCatsIds)
        {
            Categories.ForEach(x => x.IsSelected = false);

            if (givenCatsIds is not null)
            {
                foreach (long catId in new HashSet<long>(givenCatsIds))
                {
                    var _cat = Categories.FirstOrDefault(x => x.Ordinal == catId);
                    if (_cat is not null) _cat.IsSelected = true;
                }
            }
            OnSelectionChanged();
        }

        void OnSelectionChanged()
        {
            SelectionChanged?.Invoke(null, EventArgs.Empty);
        }

        void Initialize()
        {
            var _cats = new List<LabeledRecord>();
            // Keeps only categories with a negative id and a non-empty name, keyed by that id cast
            // to BuiltInCategory. The filter branch below uses this map to look up a display name
            // for each category.
            var _dictCats = (Document.Settings.Categories.Cast<Category>()
            .Where(x => ElementExtensions.GetIntegerId(x.Id) < 0
            && !string.IsNullOrEmpty(x.Name)))
            .ToDictionary(x => (BuiltInCategory)(int)ElementExtensions.GetIntegerId(x.Id), x => x.Name);

            // With an exclude filter, only the categories it yields that also exist in the map are
            // listed; the rest are dropped. If Scope, its Criteria or the filter is null, every
            // mapped category is listed.
            if (Scope?.Criteria?.ExcludeFilter != null)
            {
                foreach (var bic in RevitExtensions2.ToCategories(Scope.Criteria.ExcludeFilter))
                {
                    if (_dictCats.ContainsKey(bic))
                    {
                        _cats.Add(new LabeledRecord { Ordinal = (int)bic, Label = _dictCats[bic] });
                    }
                }
            }
            else
            {
                foreach (var kv in _dictCats)
                {
                    _cats.Add(new LabeledRecord { Ordinal = (int)kv.Key, Label = kv.Value });
                }
            }

            // Sorting by label gives a stable alphabetical order regardless of the order in which
            // the categories were enumerated.
            Categories = (_cats.OrderBy(x => x.Label)).ToList();
        }

        /// <summary>
        /// Runs for ToggleItemCommand. It copies the toggled item's IsSelected onto every item
        /// whose IsLoading is set, then raises the event. A null parameter returns early; a
        /// parameter of another type throws at the cast.
        /// </summary>
        void PickAll(object p)
        {
            var _source = (LabeledRecord)p;
            if (_source == null) return;

            foreach (var _item in Categories)
            {
                if (_item.IsLoading) _item.IsSelected = _source.IsSelected;
            }

            OnSelectionChanged();
        }

        /// <summary>
        /// Runs for SelectAllCommand. It ticks every category but raises the event only if at least
        /// one was unticked, so repeated presses stay silent.
        /// </summary>
        void CheckSelectedCategories()
        {
            if (Categories.Any(c => !c.IsSelected))
            {
                Categories.ForEach(c => c.IsSelected = true);

                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Unticks every category and raises the event only if at least one was ticked.
        /// </summary>
        void ClearAll()
        {
            if (Categories.Any(c => c.IsSelected))
            {
                Categories.ForEach(c => c.IsSelected = false);

                OnSelectionChanged();
            }
        }
    }
}
