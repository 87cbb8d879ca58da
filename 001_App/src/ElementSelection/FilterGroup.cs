/*
 * A view model for a filter tree built from rule view models and nested child groups, each group
 * tagged with a Bracket kind. The public constructor takes a set of elements and fills two shared
 * lists from it: the distinct type elements of those elements (SelectedElements) and the parameter
 * choices offered to rules (Entries). Both lists are rebuilt whenever Elements changes. Child
 * groups made through AddGroupCommand reuse the root's Elements, SelectedElements and Entries
 * instances, so every rule anywhere in the tree reads the same lists. SetChangedCallback hooks the
 * root's handlers into every group and rule, so edits, removals or Kind changes that touch locked
 * rules run one callback, and Detach unhooks them.
 */
using System;
using WpfDialog;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Collections;
using App.Models;
using App.Tokens;
using App.ViewModels;
using Geometry5;
using Model.Options;

namespace ElementSelection
{
    /// <summary>
    /// The root group is made with the public constructor and child groups with the private one, so
    /// only the root listens to Elements and rebuilds the shared lists.
    /// </summary>
    public class FilterGroup : ViewModelBase
    {
        private ObservableCollection<UnitParameterViewModel> _rules;
        /// <summary>
        /// Setting a new collection marks each group already in it as selected; the empty
        /// collection set in the parameterless constructor marks nothing.
        /// </summary>
        private ObservableCollection<FilterGroup> _groups;
        private Bracket _kind;
        /// <summary>
        /// This is false for the root group and true for groups added through AddGroupCommand. The
        /// private setter is reached from inside the class through an object initializer.
        /// </summary>
        private bool _isSelected;
        /// <summary>
        /// This runs when a locked rule in the tree changes. It is set by SetChangedCallback and is
        /// stored only on the group that method was called on.
        /// </summary>
        private Action _sideEffectActionHandler;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Document _doc;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool _showLinks;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<Bracket> _kinds;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly RangeObservableCollection<Element> _elements;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _addRuleCommand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _removeRuleCommand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _addGroupCommand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _removeGroupCommand;

        public Document SourceDocument => _doc;

        public bool ShowLinks => _showLinks;

        public ObservableCollection<UnitParameterViewModel> Rules
        {
            get => _rules;
            set => SetProperty(ref _rules, value, nameof(Rules));
        }

        public ObservableCollection<FilterGroup> Groups
        {
            get => _groups;
            set { if (SetProperty(ref _groups, value, nameof(Groups)) &&
                      _groups != null)
                    foreach (var group in _groups) group.IsSelected = true; }
        }

        public List<Bracket> Kinds => _kinds;

        public Bracket Kind
        {
            get => _kind;
            set => SetProperty(ref _kind, value, nameof(Kind));
        }

        public bool IsSelected
        {
            get => _isSelected;

            private set => SetProperty(ref _isSelected, value, nameof(IsSelected));
        }

        /// <summary>
        /// Parameter choices shared by every rule in the tree; the first item is always an empty
        /// FilterKey.
        /// </summary>
        public RangeObservableCollection<FilterKey> Entries => _entries;

        public RangeObservableCollection<Element> Elements => _elements;

        /// <summary>
        /// Type elements of Elements, rebuilt by LoadSelectedElements.
        /// </summary>
        public RangeObservableCollection<Element> SelectedElements => _selectedElements;

        /// <summary>
        /// When false, Refresh does nothing, so changes to Elements no longer rebuild
        /// SelectedElements or Entries.
        /// </summary>
        public bool AutoRefresh
        {
            get => _autoRefresh;

            set => _autoRefresh = value;
        }

        public ICommand AddRuleCommand
        {
            get => _addRuleCommand;

            set => _addRuleCommand = value;
        }

        public ICommand RemoveRuleCommand
        {
            get => _removeRuleCommand;

            set => _removeRuleCommand = value;
        }

        public ICommand AddGroupCommand
        {
            get => _addGroupCommand;

            set => _addGroupCommand = value;
        }

        public ICommand RemoveGroupCommand
        {
            get => _removeGroupCommand;

            set => _removeGroupCommand = value;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so the commands, Kinds and the empty
        /// Groups exist before anything is loaded.
        /// </summary>
        public FilterGroup(Document doc, RangeObservableCollection<Element> elements, bool showLinks) : this()
        {
            _doc = doc;
            _elements = elements;
            // Subscribing before the first load means any later add, remove or reset on the shared
            // element list goes through Refresh.
            Elements.CollectionChanged += OnElementsCollectionChanged;

            // SelectedElements and Entries are filled directly here, without the checks in
            // Refresh. The constructor therefore loads even when AutoRefresh is false, and it
            // still loads when the element list is empty.
            LoadSelectedElements();
            LoadEntries();
            IsSelected = false;
            _showLinks = showLinks;

            // Every group starts with exactly one rule, and that rule is given the same shared
            // lists as the group.
            Rules = new ObservableCollection<UnitParameterViewModel>()
            {
                new UnitParameterViewModel(SourceDocument, Elements, SelectedElements, Entries, ShowLinks)
            };
        }

        /// <summary>
        /// Maps a "Text Flag" key, such as "Mark True", to the first FilterKey seen with that text
        /// and flag. The map lives for the whole life of this group and is never cleared, so later
        /// rebuilds hand back the same instances.
        /// </summary>
        private Dictionary<string, FilterKey> distinctParameterListForFixRequest = new Dictionary<string, FilterKey>();

        /// <summary>
        /// The categories in the Architecture bucket. An element in any of them adds the host
        /// entries to Entries.
        /// </summary>
        private HashSet<BuiltInCategory> worksetDependentCategories = RevitHelpers.RevitExtensions2.GetCategories(
            new List<Bucket>()
            {
                Bucket.Architecture,
            }
        );

        /// <summary>
        /// Doors and windows. An element in either category adds the opening entries to Entries.
        /// </summary>
        private HashSet<BuiltInCategory> operatedCategoryWorksetDependents = new HashSet<BuiltInCategory>()
        {
            BuiltInCategory.OST_Doors,
            BuiltInCategory.OST_Windows,
        };

        /// <summary>
        /// Readonly, yet the private constructor replaces it with the parent's list. A field
        /// initializer only supplies the default that the root keeps.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly RangeObservableCollection<FilterKey> _entries = new RangeObservableCollection<FilterKey>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly RangeObservableCollection<Element> _selectedElements = new RangeObservableCollection<Element>();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool _autoRefresh = true;

        /// <summary>
        /// Shared setup for both constructors. It does not set Rules, so each public constructor
        /// must do that.
        /// </summary>
        private FilterGroup()
        {
            _kinds = new List<Bracket>(Enum.GetValues(typeof(Bracket)).Cast<Bracket>());
            Kind = Bracket.Open;
            // Every command can always execute. The command parameter is passed to the handler as
            // the sender.
            AddRuleCommand = new RelayCommand(OnAddRuleRequested, _ => true);
            RemoveRuleCommand = new RelayCommand(OnRemoveRuleRequested, _ => true);
            AddGroupCommand = new RelayCommand(OnAddGroupRequested, _ => true);
            RemoveGroupCommand = new RelayCommand(OnRemoveGroupRequested, _ => true);
            Groups = new ObservableCollection<FilterGroup>();
        }

        /// <summary>
        /// Used only for child groups. It reuses the parent's lists and loads nothing itself,
        /// because the root's Refresh fills those same instances in place.
        /// </summary>
        private FilterGroup(Document doc, RangeObservableCollection<Element> elements, RangeObservableCollection<Element> selectedElements, RangeObservableCollection<FilterKey> entries, bool showLinks) : this()
        {
            _doc = doc;
            _elements = elements;
            _selectedElements = selectedElements;
            _entries = entries;
            _showLinks = showLinks;

            Rules = new ObservableCollection<UnitParameterViewModel>()
            {
                new UnitParameterViewModel(SourceDocument, Elements, SelectedElements, Entries, ShowLinks)
            };
        }

        /// <summary>
        /// A group with a rule whose IsSpecAllowed returns false is invalid; otherwise validity is
        /// decided recursively over the child groups. A group with no rules and no children is
        /// valid.
        /// </summary>
        public bool IsValid() =>
            Rules.Any(x => !x.IsSpecAllowed())
                ? false
                : Groups.All(x => x.IsValid());

        /// <summary>
        /// Runs from the Elements change handler. When it returns early, SelectedElements and
        /// Entries keep whatever they held before.
        /// </summary>
        public void Refresh()
        {
            if (Elements is null ||
                !Elements.Any() ||
                !AutoRefresh) return;

            LoadSelectedElements();
            LoadEntries();
        }

        /// <summary>
        /// Hooks the whole current tree, recursing through SubscribeGroup. Groups and rules present
        /// at this call are hooked at once; items added later are hooked by the collection-changed
        /// handlers.
        /// </summary>
        public void SetChangedCallback(Action action)
        {
            _sideEffectActionHandler = action;
            SubscribeGroup(this);
        }

        /// <summary>
        /// Removes the handlers added by SetChangedCallback from every group and rule in the tree.
        /// </summary>
        public void Detach() =>
            UnsubscribeGroup(this);

        private void OnElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) =>
            Refresh();

        /// <summary>
        /// Clears and refills the list in place rather than replacing it, because child groups and
        /// rules hold a reference to this same instance.
        /// </summary>
        private void LoadSelectedElements()
        {
            SelectedElements.Clear();
            SelectedElements.AddRange(GetTypeElements());
        }

        /// <summary>
        /// Groups elements by their owning document, which may be the host or a linked file. Each
        /// type id is then resolved in the document that owns it, because an id only means
        /// something inside its own document.
        /// </summary>
        private RangeObservableCollection<Element> GetTypeElements()
        {
            Dictionary<Document, List<Element>> elementGroupByDocument = Elements
                .GroupBy(x => x.Document)
                .ToDictionary(x => x.Key, x => x.ToList());
            
            RangeObservableCollection<Element> entityList = new RangeObservableCollection<Element>();
            
            foreach (var documentGroup in elementGroupByDocument)
            {
                Document doc = documentGroup.Key;
                List<Element> elements = documentGroup.Value;

                // Type ids come back as a set, so elements that share a type yield that type once
                // per document.
                HashSet<long> typeIds = RevitExtensions.ElementExtensions.GetTypeIds(elements);
                List<Element> typeElements = typeIds
                    .Select(id => doc.GetElement(RevitExtensions.ElementConverters.ToElementId(id)))
                    .ToList();

                entityList.AddRange(typeElements);
            }

            return entityList;
        }

        /// <summary>
        /// Refills in place for the same reason as LoadSelectedElements.
        /// </summary>
        private void LoadEntries()
        {
            Entries.Clear();
            Entries.AddRange(BuildEntries());
        }

        /// <summary>
        /// Builds the list in a fixed order: an empty choice, then category-driven descriptor
        /// entries, then parameter names sorted by Text. Finally every item is swapped for its
        /// cached instance.
        /// </summary>
        private List<FilterKey> BuildEntries()
        {
            // The empty first choice is added even when there are no elements, so Entries is never
            // empty.
            List<FilterKey> genericList = new List<FilterKey>()
            {
                CreateNoneValueParameter()
            };

            if (Elements != null && Elements.Any())
            {
                genericList.AddRange(GetGeneralEntries());
                
                // Add host parameters if any element's category is in the worksetDependentCategories list
                if (Elements.Any(IsHostElement))
                    genericList.AddRange(GetHostEntries());
                
                // Add opening parameters if any element's category is in the operatedCategoryWorksetDependents list
                if (Elements.Any(IsOpeningElement))
                    genericList.AddRange(GetOpeningEntries());

                // Add link parameters if any element comes from a linked document
                if (Elements.Any(x => x.Document.IsLinked))
                    genericList.AddRange(GetLinkedEntries());

                List<FilterKey> parameterDtoList = new List<FilterKey>();
                
                // The prompt appears only above 10000 elements; exactly 10000 takes the direct
                // path below.
                if (Elements.Count > 10000)
                {
                    TaskDialog dialog = new TaskDialog("Element Count Exceeds 10000")
                    {
                        MainInstruction = "Do you wish to proceed? (will take long)",
                        MainContent = $"There are {Elements.Count} elements within the selection criteria." +
                                      "\nThis could take a while depending on computer specification," +
                                      "\nAre you sure you want to proceed?",
                        CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No,
                        DefaultButton = TaskDialogResult.No
                    };

                    // Blocks until the user answers. The default button is No.
                    TaskDialogResult result = dialog.Show();

                    // Any answer other than Yes reads one element per category plus that element's
                    // type. It does not read every element.
                    if (result != TaskDialogResult.Yes)
                    {
                        HashSet<FilterKey> uniqueParams = new HashSet<FilterKey>();
                        // Keeps the first element of each category id. For example, 12000 elements
                        // across 3 categories are read as 3 elements plus their 3 types.
                        List<Element> tempElements = Elements
                            .GroupBy(x => RevitExtensions.ElementExtensions.GetIntegerId(x.Category.Id))
                            .Select(x => x.FirstOrDefault())
                            .ToList();
                        
                        foreach (var element in tempElements)
                        {
                            // A parameter is kept when its definition is not an
                            // InternalDefinition, or when its BuiltInParameter is not INVALID.
                            // Instance parameters get Flag false, and type parameters below get
                            // Flag true.
                            var parameterIterator = element.Parameters.Cast<Parameter>()
                                .Where(x => x.Definition is not null &&
                                ((x.Definition as InternalDefinition)?.BuiltInParameter != BuiltInParameter.INVALID));
                            
                            foreach (var parameter in parameterIterator)
                                uniqueParams.Add(new FilterKey() { Text = parameter.Definition.Name, Flag = false });
                            
                            // Only the sampled element's type is read. An element without a type
                            // resolves to null and contributes instance parameters only.
                            var tempElem = element.Document.GetElement(element.GetTypeId());
                            
                            if (tempElem is not null)
                            {   
                                var elementTypeParameterIterator = tempElem.Parameters.Cast<Parameter>()
                                    .Where(x => x.Definition is not null &&
                                    ((x.Definition as InternalDefinition)?.BuiltInParameter != BuiltInParameter.INVALID));
                                
                                foreach (var parameter in elementTypeParameterIterator)
                                    uniqueParams.Add(new FilterKey() { Text = parameter.Definition.Name, Flag = true });
                            }
                        }

                        parameterDtoList.AddRange(uniqueParams);
                    }
                    else
                    {
                        // Shows progress around the full read of every element and resets it once
                        // the list is built.
                        ProgressTracker progress = RevitApplication.Current.TransactionGuard;
                        progress.Start("Reading Parameters", Elements.Count, string.Format("Reading parameters of {0} elements", Elements.Count));
                        progress.Update(null);
                        parameterDtoList = Geometry5.RibbonHelpers.BuildSortedParameterList(Elements.ToList(), true, true)
                            .Select(x => ParameterChoices.ToItemValue(x))
                            .ToList();
                        progress.Reset();
                    }
                }
                else
                    parameterDtoList = Geometry5.RibbonHelpers.BuildSortedParameterList(Elements.ToList(), true, true)
                        .Select(x => ParameterChoices.ToItemValue(x))
                        .ToList();
                
                // Drops the type-level "Type Name" entry, matched by Flag true; an instance-level
                // entry with that text stays. The remaining entries are sorted by Text. Only this
                // parameter part is sorted, so the empty choice and the descriptor entries stay in
                // front.
                parameterDtoList = parameterDtoList
                    .Where(x => x.Text != "Type Name" || x.Flag != true)
                    .OrderBy(y => y.Text)
                    .ToList();

                genericList.AddRange(parameterDtoList);
            }

            // Runs on every build, so an entry that comes back after a refresh is the same object
            // a rule may already have selected.
            genericList = GetDistinctAndUpdatedParameterFamilies(genericList);
            
            return genericList;
        }

        /// <summary>
        /// These four helpers differ only in the ArithmeticOp passed. Each keeps just the Text of
        /// the descriptors returned, leaving Flag at its default.
        /// </summary>
        private List<FilterKey> GetGeneralEntries() =>
            Geometry5.RibbonHelpers.GetDescriptorsByCategory(ArithmeticOp.Plus)
                .Select(x => new FilterKey() { Text = x.Text })
                .ToList();

        private List<FilterKey> GetHostEntries() =>
            Geometry5.RibbonHelpers.GetDescriptorsByCategory(ArithmeticOp.Minus)
                .Select(x => new FilterKey() { Text = x.Text })
                .ToList();

        private List<FilterKey> GetOpeningEntries() =>
            Geometry5.RibbonHelpers.GetDescriptorsByCategory(ArithmeticOp.Star)
                .Select(x => new FilterKey() { Text = x.Text })
                .ToList();

        private List<FilterKey> GetLinkedEntries() =>
            Geometry5.RibbonHelpers.GetDescriptorsByCategory(ArithmeticOp.Slash)
                .Select(x => new FilterKey() { Text = x.Text })
                .ToList();

        /// <summary>
        /// Does not drop duplicates: the output has the same length and order as the input. Each
        /// item is replaced by the cached instance for its key, and unseen keys are cached as they
        /// are.
        /// </summary>
        private List<FilterKey> GetDistinctAndUpdatedParameterFamilies(List<FilterKey> genericList)
        {
            List<FilterKey> retParamList = new List<FilterKey>();
            
            foreach (var param in genericList)
            {
                // For example, Text "Width" with Flag true gives "Width True", so instance and
                // type parameters with the same name stay apart.
                string paramKey = $"{param.Text} {param.Flag}";

                if (distinctParameterListForFixRequest.ContainsKey(paramKey))
                {
                    retParamList.Add(distinctParameterListForFixRequest[paramKey]);
                }
                else
                {
                    distinctParameterListForFixRequest.Add(paramKey, param);
                    retParamList.Add(param);
                }
            }
            
            return retParamList;
        }

        /// <summary>
        /// The empty choice. Its key is built from default Text and Flag, so it is cached like any
        /// other entry.
        /// </summary>
        private FilterKey CreateNoneValueParameter() =>
            new FilterKey();

        private void OnAddRuleRequested(object sender)
        {
            // New rules get the shared lists, so they see the same choices as existing rules
            // without a reload.
            Rules.Add(new UnitParameterViewModel(SourceDocument, Elements, SelectedElements, Entries, ShowLinks));
        }

        private void OnRemoveRuleRequested(object sender)
        {
            // The command parameter must be the rule to remove; a value of another type becomes
            // null.
            Rules.Remove(sender as UnitParameterViewModel);
        }

        private void OnAddGroupRequested(object sender)
        {
            // The child shares this group's lists and starts with one rule. It is marked selected
            // through the private setter.
            FilterGroup group = new FilterGroup(SourceDocument, Elements, SelectedElements, Entries, ShowLinks) { IsSelected = true };
            Groups.Add(group);
        }

        private void OnRemoveGroupRequested(object sender)
        {
            Groups.Remove(sender as FilterGroup);
        }

        /// <summary>
        /// Every handler attached here belongs to the group on which SetChangedCallback was called,
        /// so an event anywhere in the tree reaches that group's callback.
        /// </summary>
        private void SubscribeGroup(FilterGroup model)
        {
            model.PropertyChanged += OnPropertyChanged;
            
            model.Groups.CollectionChanged += Groups_CollectionChanged;
            model.Rules.CollectionChanged += Rules_CollectionChanged;

            foreach (var rule in model.Rules.Where(x => x != null))
                rule.PropertyChanged += OnRulePropertyChanged;
            
            foreach (var group in model.Groups.Where(x => x != null))
                SubscribeGroup(group);
        }

        public void UnsubscribeGroup(FilterGroup model)
        {
            model.PropertyChanged -= OnPropertyChanged;
            
            model.Groups.CollectionChanged -= Groups_CollectionChanged;
            model.Rules.CollectionChanged -= Rules_CollectionChanged;

            foreach (var rule in model.Rules.Where(x => x != null))
                rule.PropertyChanged -= OnRulePropertyChanged;

            foreach (var group in model.Groups.Where(x => x != null))
                UnsubscribeGroup(group);
        }

        /// <summary>
        /// On any change, each group in the collection and its subtree is unhooked and then hooked
        /// again. This hooks newly added groups without attaching a handler twice to ones that were
        /// already hooked.
        /// </summary>
        private void Groups_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            var observableCollection = (ObservableCollection<FilterGroup>)sender;

            foreach (var group in observableCollection)
            {
                UnsubscribeGroup(group);
                SubscribeGroup(group);
            }

            if (eventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                var oldGroups = eventArgs.OldItems.Cast<FilterGroup>().ToArray();
    
                // Only the removed groups' own rules are checked; locked rules in their nested
                // groups do not trigger the callback.
                if (oldGroups.Any(x => x.Rules.Any(y => y?.IsLocked ?? false)))
                    _sideEffectActionHandler?.Invoke();
            }
        }

        private void Rules_CollectionChanged(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            var observableCollection = (ObservableCollection<UnitParameterViewModel>)sender;

            // Removing the handler before adding it keeps a single subscription per rule, whether
            // the rule is new or already hooked.
            foreach (var rule in observableCollection)
            {
                rule.PropertyChanged -= OnRulePropertyChanged;
                rule.PropertyChanged += OnRulePropertyChanged;
            }

            if (eventArgs.Action == NotifyCollectionChangedAction.Remove)
            {
                var oldRules = eventArgs.OldItems.Cast<UnitParameterViewModel>().ToArray();
    
                // Removing an unlocked rule changes nothing the callback cares about, so it is
                // skipped.
                if (oldRules.Any(x => x?.IsLocked ?? false))
                    _sideEffectActionHandler?.Invoke();
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            var group = (FilterGroup)sender;

            // The callback runs only when at least two rules in that group are locked. With one
            // locked rule, a Kind change is ignored.
            if (eventArgs.PropertyName == nameof(Kind) &&
                group.Rules.Count(x => x.IsLocked) > 1)
                _sideEffectActionHandler.Invoke();
        }

        private void OnRulePropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            var multiCategoryTag = (UnitParameterViewModel)sender;

            // Changes to unlocked rules are ignored entirely.
            if (!multiCategoryTag.IsLocked) return;

            // Only these four properties trigger the callback; any other property change on a
            // locked rule is ignored.
            if (eventArgs.PropertyName == nameof(multiCategoryTag.SelectedEntry) ||
                eventArgs.PropertyName == nameof(multiCategoryTag.SelectedSpec) ||
                eventArgs.PropertyName == nameof(multiCategoryTag.SearchText) ||
                eventArgs.PropertyName == nameof(multiCategoryTag.SelectedUnit))
                _sideEffectActionHandler.Invoke();
        }

        /// <summary>
        /// Casts the category's integer id to BuiltInCategory, so it matches built-in categories
        /// only.
        /// </summary>
        private bool IsHostElement(Element element) =>
            worksetDependentCategories.Contains((BuiltInCategory)(int)RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id));

        /// <summary>
        /// Same cast as IsHostElement, checked against the door and window set.
        /// </summary>
        private bool IsOpeningElement(Element element) =>
            operatedCategoryWorksetDependents.Contains((BuiltInCategory)(int)RevitExtensions.ElementExtensions.GetIntegerId(element.Category.Id));
    }
}
