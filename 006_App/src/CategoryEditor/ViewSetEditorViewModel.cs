/*
 * Two WPF view models for editing selections stored in host options and align configs.
 * ViewSetEditorViewModel lists the document's non-template views, marks those whose id values
 * appear in the options' HostIds, shows the same list through complementary checked and unchecked
 * collection views, and writes the checked ids back to the primary model's layout when saved.
 * CategoryFilterViewModel builds a name-sorted list of top-level built-in model and annotation
 * categories and applies the config's checked categories to it. It keeps tri-state discipline
 * checkboxes in step with those category checks in both directions, and uses two suppress flags so
 * updates made in code do not loop back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.ComponentModel;
using System.Reflection;

using Autodesk.Revit.DB;

using App.ElementExport;
using RevitTagging;
using x6f2f0f250316006f;
using x24566c21d4b81933;
using Commands;
using Sessions;
using ElementHelpers;
using ElementModel;
using SettingsModels;
using xf4d200f8484ee3b0;
using App.Codes;
using App.Strings;

namespace CategoryEditor
{
    /// <summary>
    /// Both collection views wrap the single Views list, so moving a view between them only means
    /// flipping its IsChecked flag. The item itself never moves between lists.
    /// </summary>
    public class ViewSetEditorViewModel : NotifyBase
    {
        #region Props
        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<ViewSheetItem> views;

        public List<ViewSheetItem> Views
        {
            get { return views; }
            set { views = value; }
        }

        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private List<TagElementItem>? sets;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public List<TagElementItem>? Sets
        {
            get { return sets; }
            set { sets = value; }
        }
        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand addViewsCommand;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand AddViewsCommand
        {
            get { return addViewsCommand; }
            set { addViewsCommand = value; }
        }
        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand removeViewsCommand;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand RemoveViewsCommand
        {
            get { return removeViewsCommand; }
            set { removeViewsCommand = value; }
        }

        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICommand saveViewSetCommand;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand SaveViewSetCommand
        {
            get { return saveViewSetCommand; }
            set { saveViewSetCommand = value; }
        }

        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICollectionView? viewsCheckedView;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICollectionView? ViewsCheckedView
        {
            get { return viewsCheckedView; }
            set { viewsCheckedView = value; }
        }

        [System.Diagnostics.DebuggerBrowsable( System.Diagnostics.DebuggerBrowsableState.Never)]
        private ICollectionView? viewsUncheckedView;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICollectionView? ViewsUncheckedView
        {
            get { return viewsUncheckedView; }
            set { viewsUncheckedView = value; }
        }

        private TagElementItem? selectedSet;
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public TagElementItem? SelectedSet
        {
            get { return selectedSet; }
            // Unlike the Views and Sets setters, this setter raises PropertyChanged, so bindings
            // see a changed selection.
            set
            {
                selectedSet = value;
                OnPropertyChanged(StringTable.LazyString145());
            }
        }

        private bool closeLastTaggedView = false;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public bool CloseLastTaggedView
        {
            get
            {
                return closeLastTaggedView;
            }
            set
            {
                closeLastTaggedView = value;
                OnPropertyChanged(StringTable.LazyString174());
            }
        }

        private bool groupHosts;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public bool GroupHosts
        {
            get
            {
                return groupHosts;
            }
            set
            {
                groupHosts = value;
                OnPropertyChanged(StringTable.LazyString175());
            }
        }

        private Fentetor.Data.HostContainerType groupType;
        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public Fentetor.Data.HostContainerType GroupType
        {
            get
            {
                return groupType;
            }
            set
            {
                groupType = value;
                OnPropertyChanged(StringTable.LazyString176());
            }
        }

        #endregion
        public ViewSetEditorViewModel(HostOptions options)
        {
            Document document = Fentetor.App.cFe.Document;


            // Starts true whatever the options hold; SaveViewSet later writes this value into
            // options.AutoSize.
            CloseLastTaggedView = true;

            Sets = TagExtensions3.GetViewSheetSets(document);
            // When there are no view sheet sets this stays null, and SelectViewsInSet then returns
            // without doing anything.
            SelectedSet = Sets.FirstOrDefault();

            // Views has to be filled before the collection views below are created over it.
            Views = LoadViews(document, options);

            GroupHosts = options.ShowHost;
            GroupType = options.ContainerType;

            // The checked and unchecked filters are exact complements, so each ViewSheetItem shows
            // in exactly one of the two views. CreateSortedView may return null, which is why each
            // view is null-checked before its filter is attached.
            ViewsCheckedView = TagExtensions3.CreateSortedView(Views);
            if (ViewsCheckedView != null)
            {
                ViewsCheckedView.Filter += new Predicate<object>(IsCheckedFilter);
            }
            ViewsUncheckedView = TagExtensions3.CreateSortedView(Views);
            if (ViewsUncheckedView != null)
            {
                ViewsUncheckedView.Filter += new Predicate<object>(IsUncheckedFilter);
            }
            AddViewsCommand = new RelayCommand(AddViews);
            RemoveViewsCommand = new RelayCommand(RemoveViews);
            SaveViewSetCommand = new RelayCommand(SaveViewSet);
        }

        /// <summary>
        /// Builds one item per view that passes the shared view filter, skipping templates. A view
        /// starts checked when its id value is in options.HostIds. For example, if HostIds holds
        /// 1234 and a view's id value is 1234, that view begins in the checked list.
        /// </summary>
        private List<ViewSheetItem> LoadViews(Document document, HostOptions options)
        {
            LogicalOrFilter filter = TagExtensions3.CreateViewFilter();

            List<ViewSheetItem> result = new List<ViewSheetItem>();

            foreach (View? view in new FilteredElementCollector(document).OfClass(typeof(View)).WherePasses(filter).ToList())
            {
                if (view.IsTemplate) continue;

                result.Add(new ViewSheetItem
                {
                    SheetElementId = view.Id,
                    Name = view.Name,
                    Type = view.ViewType,
                    SheetName = TagExtensions3.GetViewName(view),
                    SheetNumber = TagExtensions3.GetViewNumber(view),
                    IsChecked = options.HostIds.Contains(CurveProvider.GetIdValue(view.Id)),
                });
            }

            return result;
        }
        /// <summary>
        /// Objects that are not ViewSheetItem count as unchecked here, so this filter hides them.
        /// </summary>
        private bool IsCheckedFilter(object obj)
        {
            ViewSheetItem? item = obj as ViewSheetItem;
            return item?.IsChecked ?? false;
        }

        /// <summary>
        /// The same null fallback makes objects that are not ViewSheetItem show in the unchecked
        /// view.
        /// </summary>
        private bool IsUncheckedFilter(object obj)
        {
            ViewSheetItem? item = obj as ViewSheetItem;
            return !(item?.IsChecked ?? false);
        }

        /// <summary>
        /// Only items that are both selected and not yet checked become checked, so selected items
        /// already in the checked list are left alone.
        /// </summary>
        private void AddViews()
        {
            foreach (var item in Views)
            {
                if (!item.IsChecked)
                {
                    if (item.IsSelected)
                    {
                        item.IsChecked = true;
                    }
                }
            }

            // Clears selection on every item, in both lists, so no highlight carries over after
            // the move.
            Views.ForEach(x => x.IsSelected = false);
        }


        /// <summary>
        /// Mirror of AddViews: only selected items that are currently checked are unchecked, then
        /// every selection is cleared.
        /// </summary>
        private void RemoveViews()
        {
            foreach (var item in Views)
            {
                if (item.IsChecked)
                {
                    if (item.IsSelected)
                    {
                        item.IsChecked = false;
                    }
                }
            }

            Views.ForEach(x => x.IsSelected = false);
        }

        /// <summary>
        /// Writes to ModelRegistry.Instance.Primary.Layout, not to the options passed to the
        /// constructor. HostIds is replaced with a new list of the checked views' id values, in
        /// Views order.
        /// </summary>
        private void SaveViewSet()
        {
            HostOptions options = ModelRegistry.Instance.Primary.Layout;

            options.ShowHost = GroupHosts;
            options.AutoSize = CloseLastTaggedView;
            options.ContainerType = GroupType;

            options.HostIds = Views
                                    .Where(view => view.IsChecked)
                                    .Select(view => CurveProvider.GetIdValue(view.SheetElementId))
                                    .ToList();
        }

        /// <summary>
        /// Only adds checks: views outside the chosen set keep whatever state they already had. It
        /// returns early when no set is selected or when the element is not a ViewSheetSet.
        /// </summary>
        internal void SelectViewsInSet()
        {
            if (SelectedSet == null) return;
            ViewSheetSet? viewSheetSet = Fentetor.App.cFe.Document.GetElement(SelectedSet.ElementId) as ViewSheetSet;
            if (viewSheetSet == null) return;
            List<ElementId> viewIds = viewSheetSet.OrderedViewList.Select(view => view.Id).ToList();

            foreach (ViewSheetItem item in Views)
            {
                if (viewIds.Contains(item.SheetElementId)) item.IsChecked = true;
            }
        }
    }



    /// <summary>
    /// Category checks drive discipline states through OnCategoryPropertyChanged. Discipline clicks
    /// drive category checks through OnDisciplinePropertyChanged. The suppress flags stop each
    /// direction from re-triggering the other while code is making the change.
    /// </summary>
    public class CategoryFilterViewModel : ViewModelBase
    {
        #region Props
        private List<CategoryEntry> categories = new();

        public List<CategoryEntry> Categories
        {
            get
            {
                return categories;
            }
            set
            {
                categories = value;
                OnPropertyChanged(StringTable.LazyString177());
            }
        }


        private ICollectionView checkedCategoriesView;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICollectionView CheckedCategoriesView
        {
            get
            {
                return checkedCategoriesView;
            }
            set
            {
                checkedCategoriesView = value;
                OnPropertyChanged(StringTable.LazyString178());
            }
        }

        private bool processLinkedContext = false;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public bool ProcessLinkedContext
        {
            get { return processLinkedContext; }
            set { processLinkedContext = value;
                OnPropertyChanged(StringTable.LazyString179());
            }
        }

        private bool processImportInstances = false;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public bool ProcessImportInstances
        {
            get { return processImportInstances; }
            set { processImportInstances = value;
                OnPropertyChanged(StringTable.LazyString180());
            }
        }

        private List<DisciplineItem> disciplines;

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public List<DisciplineItem> Disciplines
        {
            get { return disciplines; }
            set
            {
                disciplines = value;
                OnPropertyChanged(StringTable.LazyString181());
            }
        }

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand UncheckCategoryCommand { get; set; }

        [Obfuscation(Exclude = true, ApplyToMembers = false)]
        public ICommand RemoveSelectedCategoriesCommand { get; set; }
        #endregion
        #region Vars
        /// <summary>
        /// True only while UpdateDisciplineStates assigns discipline states, so those assignments
        /// are not pushed back into the categories.
        /// </summary>
        bool suppressDisciplineChanges = false;
        /// <summary>
        /// True only while LoadCategories applies the config's checks, so discipline states are not
        /// recomputed once per entry.
        /// </summary>
        private bool suppressCategoryChanges = false;
        /// <summary>
        /// Holds the list from the first load; later loads copy it instead of reading the document
        /// again.
        /// </summary>
        private List<CategoryEntry> categoryCache = new();
        #endregion
        public CategoryFilterViewModel(AlignConfig config = null)
        {
            Disciplines = new List<DisciplineItem>();
            foreach (Fentetor.Data.UnderlayDiscipline item in Enum.GetValues(typeof(Fentetor.Data.UnderlayDiscipline)))
            {
                DisciplineItem disciplineItem = new DisciplineItem{  Discipline = item, Name = item.ToString()};
                // Subscribed before any category exists, so discipline changes made later in this
                // constructor already reach ApplyDiscipline.
                disciplineItem.PropertyChanged += OnDisciplinePropertyChanged;
                Disciplines.Add(disciplineItem);
            }

            Categories = LoadCategories(config);

            if (Categories == null)
            {
                Categories = new List<CategoryEntry>();
            }

            if (config?.Layout?.GetCategories() != null)
            {
                // Config category ids are cast through long to BuiltInCategory, so a stored id of
                // -2000011 matches the entry whose CategoryId is -2000011.
                var checkedCategories = config.Layout.GetCategories().Select(category => (Autodesk.Revit.DB.BuiltInCategory)(long)category.GetCategoryId()).ToArray();

                Categories.ForEach(entry => entry.IsChecked = checkedCategories.Contains((Autodesk.Revit.DB.BuiltInCategory)entry.CategoryId));
            }

            // Must run after the category checks are applied, because it derives the discipline
            // states from them.
            InitializeDisciplines(config);

            // Only the checked subset gets a view; the full list stays bound through Categories.
            CheckedCategoriesView = TagExtensions3.CreateFilteredView(Categories);

            if (CheckedCategoriesView != null)
            {
                CheckedCategoriesView.Filter += new Predicate<object>(IsCheckedFilter);
            }

            // The command parameter is the entry to uncheck, and the command can always execute.
            UncheckCategoryCommand = new RelayCommand(UncheckCategory, parameter => true);
            // Clears both the check and the selection, so removed entries leave the checked view
            // and are not left highlighted.
            RemoveSelectedCategoriesCommand = new RelayCommand(() =>
            {
                foreach (var item in Categories.Where(entry => entry.IsSelected))
                {
                    item.IsChecked = false;
                    item.IsSelected = false;
                }
            });

            // Without a config both switches stay off.
            ProcessLinkedContext = config?.Layout?.GetProcessLinked() ?? false;
            ProcessImportInstances = config?.Layout?.GetProcessImports() ?? false;
        }

        private List<CategoryEntry> LoadCategories(AlignConfig config)
        {
            // Returns a new list that holds the same entry objects, without subscribing them
            // again, so each entry keeps a single handler.
            if (categoryCache.Any())
                return new List<CategoryEntry>(categoryCache);

            List<CategoryEntry> result = CollectCategories();
            if (result == null) result = new List<CategoryEntry>();

            categoryCache = result;

            if (config?.Layout?.GetCategories() != null)
            {
                var checkedCategories = config.Layout.GetCategories().Select(category => (Autodesk.Revit.DB.BuiltInCategory)(long)category.GetCategoryId()).ToArray();

                // Checks are applied before SubscribeToCategory runs, and suppression covers the
                // case where handlers are already attached.
                suppressCategoryChanges = true;
                result.ForEach(entry => entry.IsChecked = checkedCategories.Contains((Autodesk.Revit.DB.BuiltInCategory)entry.CategoryId));
                suppressCategoryChanges = false;
            }

            result.ForEach(SubscribeToCategory);

            return result;
        }

        private List<CategoryEntry> CollectCategories()
        {
            List<CategoryEntry> result = new();

            // With no open document or category settings, the list is empty instead of null.
            if (Fentetor.App.cFe?.Document?.Settings?.Categories == null) return result;

            foreach (Category category in Fentetor.App.cFe.Document.Settings.Categories)
            {
                if (category.Parent != null)
                {
                    continue;
                }

                // Built-in categories have negative ids in Revit. Positive ids are categories
                // defined in the project, and those cannot map to a BuiltInCategory.
                if (CurveProvider.GetIdValue(category.Id) > 0)
                {
                    continue;
                }

                // Only model and annotation categories are offered; the excluded set in
                // CategoryMap.ExcludedCategories is removed after this.
                if (category.CategoryType != CategoryType.Model && category.CategoryType != CategoryType.Annotation)
                {
                    continue;
                }

                BuiltInCategory builtInCategory = (BuiltInCategory)CurveProvider.GetIdValue(category.Id);
                // Uses the same id value as the entry, so this check and CategoryId always agree.
                if (CategoryMap.ExcludedCategories.Contains(builtInCategory))
                {
                    continue;
                }

                result.Add(new CategoryEntry
                {
                    Name = category.Name,
                    CategoryId = CurveProvider.GetIdValue(category.Id),
                });
            }

            // Sorted by display name with the default string comparer, so the order follows the
            // current culture.
            result = result.OrderBy(entry => entry.Name).ToList();
            return result;
        }

        private bool IsCheckedFilter(object obj)
        {
            CategoryEntry? entry = obj as CategoryEntry;
            return entry?.IsChecked ?? false;
        }

        /// <summary>
        /// Ignores changes made while UpdateDisciplineStates runs and reacts to only one property
        /// name. Other notifications, such as selection, do not touch the categories.
        /// </summary>
        private void OnDisciplinePropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (suppressDisciplineChanges) return;
            if (args.PropertyName != StringTable.LazyString182()) return;

            ApplyDiscipline(sender as DisciplineItem);
        }

        private void OnCategoryPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            if (suppressCategoryChanges) return;
            if (args.PropertyName != StringTable.LazyString182()) return;

            // Recomputes from the whole list, not just the entry that changed. When nothing is
            // checked, the discipline states are left as they are.
            Autodesk.Revit.DB.BuiltInCategory[] checkedCategories = Categories.Where(entry => entry.IsChecked).Select(entry => (Autodesk.Revit.DB.BuiltInCategory)entry.CategoryId).ToArray();

            if (checkedCategories.Any())
            {
                UpdateDisciplineStates(checkedCategories);
            }
        }

        /// <summary>
        /// An indeterminate (null) discipline state changes nothing. Otherwise every category of
        /// the discipline takes the new value, and selection is cleared on all categories. Each
        /// category change then runs UpdateDisciplineStates under suppression, so this discipline
        /// is not re-entered.
        /// </summary>
        private void ApplyDiscipline(DisciplineItem discipline)
        {
            var disciplineCategories = DisciplineCategories.CategoriesByDiscipline[discipline.Discipline];
            var checkValue = discipline.IsChecked;
            if (!checkValue.HasValue) return;
            var value = checkValue.Value;

            foreach (var item in Categories)
            {
                item.IsSelected = false;
                if (disciplineCategories.Contains((Autodesk.Revit.DB.BuiltInCategory)item.CategoryId))
                {
                    item.IsChecked = value;
                }
            }
        }

        private void InitializeDisciplines(AlignConfig config)
        {
            Autodesk.Revit.DB.BuiltInCategory[] checkedCategories = Categories.Where(entry => entry.IsChecked).Select(entry => (Autodesk.Revit.DB.BuiltInCategory)entry.CategoryId).ToArray();

            if (checkedCategories.Any())
            {
                UpdateDisciplineStates(checkedCategories);
            }
            else if ((config?.Layout?.GetFilters().Count ?? 0) == 0)
            {
                foreach (var item in Disciplines)
                {
                    item.IsChecked = DisciplineCategories.Disciplines.Contains(item.Discipline);
                }
            }
        }

        /// <summary>
        /// Sets each discipline to true when none of its categories are missing, false when all are
        /// missing, and null otherwise. For example, categories {A, B, C} with A and B checked
        /// leave one missing; 1 is not 3, so the discipline becomes null. A discipline with no
        /// categories has nothing missing and is set to true.
        /// </summary>
        private void UpdateDisciplineStates(Autodesk.Revit.DB.BuiltInCategory[] checkedCategories)
        {
            suppressDisciplineChanges = true;

            foreach (var discipline in Disciplines)
            {
                var disciplineCategories = DisciplineCategories.CategoriesByDiscipline[discipline.Discipline];

                var missing = disciplineCategories.Except(checkedCategories).ToArray();

                if (!missing.Any()) discipline.IsChecked = true;
                else if (missing.Count() == disciplineCategories.Count) discipline.IsChecked = false;
                else discipline.IsChecked = null;
            }

            suppressDisciplineChanges = false;
        }

        /// <summary>
        /// Parameters that are not a CategoryEntry are ignored.
        /// </summary>
        private void UncheckCategory(object parameter)
        {
            var entry = parameter as CategoryEntry;
            if (entry != null) entry.IsChecked = false;
        }

        private void SubscribeToCategory(CategoryEntry entry) => entry.PropertyChanged += OnCategoryPropertyChanged;
    }
}
