/*
 * Holds one node of a tree of parameter filter criteria built over a shared set of Revit elements.
 * A root node is built from a document and an element collection, and each child node built from a
 * parent reuses that parent's document, elements, grouped type elements, rule entries and value
 * map, so the whole tree reads one shared state. When the root's element collection changes, it
 * rebuilds the grouped type elements and rule entries. Commands add and remove criteria and child
 * nodes. After SetChangedCallback, handlers attached across the whole tree call the callback when
 * a display-only criterion changes or is removed; DetachNode walks the same tree to remove them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

using ViewModels;

using App.FormHelpers;

using Sync;

using ElementFiltering;

using RevitExtensions;

using RevitToolsCore;

using App.Scheduling;

using Document = Autodesk.Revit.DB.Document;

using Element = Autodesk.Revit.DB.Element;

using App.Strings;

namespace App.Ribbon.Browser
{
    public partial class FilterNode : ViewModelBase
    {
        /// <summary>
        /// Criteria of this node; IsValid requires every one of them to have a valid value.
        /// </summary>
        private ObservableCollection<ParameterFilterViewModel> criteria;

        /// <summary>
        /// Child nodes; every child built by AddNodeCommand shares this node's collections.
        /// </summary>
        private ObservableCollection<FilterNode> childNodes;

        private BufferKind selectedGroup;

        /// <summary>
        /// False only for a root built from a document; nodes built from a parent, or assigned
        /// through the ChildNodes setter, are marked true.
        /// </summary>
        private bool isInherited;

        /// <summary>
        /// Null means this node defers to its parent through Override.
        /// </summary>
        private bool? overrideValue;

        /// <summary>
        /// Stored by SetChangedCallback and invoked by the event handlers below.
        /// </summary>
        private Action changedCallback;

        /// <summary>
        /// Document passed to every criterion this node creates.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Document document;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool includeLinks;

        /// <summary>
        /// Rule entries shared by reference between a root and all its descendants.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly App.Collections.RangeObservableCollection<CheckedValueKey> ruleEntries;

        /// <summary>
        /// Element collection the root subscribes to; descendants hold the same instance but do not
        /// subscribe.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly App.Collections.RangeObservableCollection<Element> elements;

        /// <summary>
        /// Type elements of Elements, rebuilt by RefreshGroupedElements and shared with
        /// descendants.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly App.Collections.RangeObservableCollection<Element> groupedElements;

        /// <summary>
        /// When false, OnElementsChanged leaves the grouped elements and rule entries untouched.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool autoRefresh;

        /// <summary>
        /// Null for a root node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FilterNode parent;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand addCriterionCommand;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand removeCriterionCommand;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand addNodeCommand;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private System.Windows.Input.ICommand removeNodeCommand;

        public Document Document => document;

        public bool IncludeLinks => includeLinks;

        public ObservableCollection<ParameterFilterViewModel> Criteria
        {
            get => criteria;
            set => SetField(ref criteria, value, nameof(Criteria));
        }

        public ObservableCollection<FilterNode> ChildNodes
        {
            get => childNodes;
            set
            {
                // Children are marked inherited only when the stored collection actually changes
                // and is not null.
                if (!SetField(ref childNodes, value, nameof(ChildNodes))) return;

                if (childNodes is null) return;

                foreach (var childNode in childNodes) childNode.IsInherited = true;
            }
        }

        public List<BufferKind> GroupOptions => groupOptions;

        public BufferKind SelectedGroup
        {
            get => selectedGroup;
            set => SetField(ref selectedGroup, value, nameof(SelectedGroup));
        }

        public bool IsInherited
        {
            get => isInherited;
            private set => SetField(ref isInherited, value, nameof(IsInherited));
        }

        public App.Collections.RangeObservableCollection<CheckedValueKey> RuleEntries => ruleEntries;

        public App.Collections.RangeObservableCollection<Element> Elements => elements;

        public App.Collections.RangeObservableCollection<Element> GroupedElements => groupedElements;

        public bool AutoRefresh
        {
            get => autoRefresh;
            set => autoRefresh = value;
        }

        internal FilterNode Parent
        {
            get => parent;
            private set => parent = value;
        }

        internal Dictionary<string, List<string>> ValueMap => valueMap;

        /// <summary>
        /// Walks up the parents until one has its own value; for example, an unset child under a
        /// parent set to true reads true, and the result is null when no node up to the root has a
        /// value.
        /// </summary>
        internal bool? Override => overrideValue ?? Parent?.Override;

        public System.Windows.Input.ICommand AddCriterionCommand
        {
            get => addCriterionCommand;
            set => addCriterionCommand = value;
        }

        public System.Windows.Input.ICommand RemoveCriterionCommand
        {
            get => removeCriterionCommand;
            set => removeCriterionCommand = value;
        }

        public System.Windows.Input.ICommand AddNodeCommand
        {
            get => addNodeCommand;
            set => addNodeCommand = value;
        }

        public System.Windows.Input.ICommand RemoveNodeCommand
        {
            get => removeNodeCommand;
            set => removeNodeCommand = value;
        }

        /// <summary>
        /// Root constructor; the element subscription is made before the first refresh, so later
        /// changes to the collection also refresh the derived lists.
        /// </summary>
        public FilterNode(Document doc, App.Collections.RangeObservableCollection<Element> elements, bool includeLinks) : this()
        {
            document = doc;

            this.elements = elements;

            Elements.CollectionChanged += (_, _) => OnElementsChanged();

            RefreshGroupedElements();

            RefreshRuleEntries();

            IsInherited = false;

            // Assigned before Criteria is built so the first criterion receives this value.
            this.includeLinks = includeLinks;

            Criteria = [new ParameterFilterViewModel(Document, Elements, GroupedElements, RuleEntries, IncludeLinks, valueMap)];
        }

        /// <summary>
        /// Child constructor; the grouped elements and rule entries created by the private
        /// constructor are replaced here with the parent's, so all nodes share them.
        /// </summary>
        public FilterNode(FilterNode parentNode) : this()
        {
            if (parentNode is null)
                throw new ArgumentNullException(nameof(parentNode));

            Parent = parentNode;

            document = parentNode.Document;

            elements = parentNode.Elements;

            groupedElements = parentNode.GroupedElements;

            ruleEntries = parentNode.RuleEntries;

            includeLinks = parentNode.IncludeLinks;

            // The value map is shared with the parent, so ClearValueMap on any node in the tree
            // clears it for all of them.
            valueMap = parentNode.valueMap;

            IsInherited = true;

            Criteria = [new ParameterFilterViewModel(Document, Elements, GroupedElements, RuleEntries, IncludeLinks, valueMap)];
        }

        /// <summary>
        /// Common setup that runs before both public constructors.
        /// </summary>
        private FilterNode()
        {
            entryCache = new Dictionary<string, CheckedValueKey>();

            valueMap = new Dictionary<string, List<string>>();

            // Category set used by IsScheduleCategory, built from three schedule fields.
            scheduleCategories = UnitHelper.GetCategories(new List<ScheduleField>
            {
                ScheduleField.Value2,
                ScheduleField.Value3,
                ScheduleField.Value4
            });

            doorWindowCategories = new HashSet<Autodesk.Revit.DB.BuiltInCategory>
            {
                Autodesk.Revit.DB.BuiltInCategory.OST_Doors,
                Autodesk.Revit.DB.BuiltInCategory.OST_Windows
            };

            ruleEntries = new App.Collections.RangeObservableCollection<CheckedValueKey>();

            groupedElements = new App.Collections.RangeObservableCollection<Element>();

            autoRefresh = true;

            // Every BufferKind value is offered as a group option, with Value0 selected by
            // default.
            groupOptions = new List<BufferKind>((BufferKind[]) Enum.GetValues(typeof(BufferKind)));

            SelectedGroup = BufferKind.Value0;

            // Each command below can always execute.
            AddCriterionCommand = new DelegateCommand(_ =>
            {
                Criteria.Add(new ParameterFilterViewModel(Document, Elements, GroupedElements, RuleEntries, IncludeLinks, valueMap));
            }, _ => true);

            RemoveCriterionCommand = new DelegateCommand(o =>
            {
                if (o is not ParameterFilterViewModel criterion) return;

                Criteria.Remove(criterion);
            }, _ => true);

            AddNodeCommand = new DelegateCommand(_ =>
            {
                // The new child shares this node's document, elements, grouped elements, rule
                // entries and value map.
                FilterNode node = new(this);

                ChildNodes.Add(node);
            }, _ => true);

            RemoveNodeCommand = new DelegateCommand(o =>
            {
                if (o is not FilterNode node) return;

                ChildNodes.Remove(node);
            }, _ => true);

            // Starting with an empty collection lets the commands and AttachNode enumerate
            // ChildNodes without null checks.
            ChildNodes = [];
        }

        /// <summary>
        /// Recursive: the node is valid when each criterion's value is valid and each descendant is
        /// valid; a node with no criteria and no children is valid.
        /// </summary>
        public bool IsValid()
        {
            if (Criteria.Any(criterion => !criterion.IsValueValid())) return false;

            return ChildNodes.All(node => node.IsValid());
        }

        public void OnElementsChanged()
        {
            // A null or empty collection returns early, so clearing Elements leaves the grouped
            // elements and rule entries as they were.
            if (Elements is not {Count: > 0} || !AutoRefresh) return;

            RefreshGroupedElements();

            RefreshRuleEntries();
        }

        public void ClearValueMap()
        {
            valueMap.Clear();
        }

        /// <summary>
        /// Attaches handlers to this node, its criteria and all descendants; a later Detach removes
        /// them from the same tree.
        /// </summary>
        public void SetChangedCallback(Action callback)
        {
            changedCallback = callback;

            AttachNode(this);
        }

        public void Detach()
        {
            DetachNode(this);
        }

        /// <summary>
        /// Cleared and refilled in place so bound views and sharing nodes keep the same collection
        /// instance.
        /// </summary>
        private void RefreshGroupedElements()
        {
            GroupedElements.Clear();

            GroupedElements.AddRange(CollectTypeElements());
        }

        /// <summary>
        /// Groups elements by their owning document so each type id is resolved in the document it
        /// came from, which matters when elements from linked documents are mixed in.
        /// </summary>
        private App.Collections.RangeObservableCollection<Element> CollectTypeElements()
        {
            Dictionary<Document, List<Element>> elementsByDocument = Elements
                .GroupBy(element => element.Document)
                .ToDictionary(group => group.Key, group => group.ToList());

            App.Collections.RangeObservableCollection<Element> result = [];

            foreach ((Document doc, List<Element> documentElements) in elementsByDocument)
            {
                // A HashSet per document, so elements sharing a type yield that type once per
                // document.
                HashSet<long> typeIds = ElementExtensions2.GetTypeIds(documentElements);

                List<Element> typeElements = typeIds.Select(id => doc.GetElement(ElementBuilders.ToElementId(id))).ToList();

                result.AddRange(typeElements);
            }

            return result;
        }

        private void RefreshRuleEntries()
        {
            RuleEntries.Clear();

            RuleEntries.AddRange(BuildRuleEntries());
        }

        /// <summary>
        /// Each of these four methods maps the command descriptors for one sync state to new
        /// entries labelled with the descriptor tooltip; they differ only in the state passed.
        /// </summary>
        private List<CheckedValueKey> GetPrimaryEntries()
        {
            return CommandCatalog.GetDescriptors(SyncState.Value0)
                .Select(descriptor => new CheckedValueKey {Label = descriptor.Tooltip})
                .ToList();
        }

        private List<CheckedValueKey> GetSecondaryEntries()
        {
            return CommandCatalog.GetDescriptors(SyncState.Value1)
                .Select(descriptor => new CheckedValueKey {Label = descriptor.Tooltip})
                .ToList();
        }

        private List<CheckedValueKey> GetTertiaryEntries()
        {
            return CommandCatalog.GetDescriptors(SyncState.Value2)
                .Select(descriptor => new CheckedValueKey {Label = descriptor.Tooltip})
                .ToList();
        }

        private List<CheckedValueKey> GetQuaternaryEntries()
        {
            return CommandCatalog.GetDescriptors(SyncState.Value3)
                .Select(descriptor => new CheckedValueKey {Label = descriptor.Tooltip})
                .ToList();
        }

        /// <summary>
        /// Does not drop items: the result has one item per input, but entries matching an earlier
        /// key are replaced by the first instance seen. The cache lives as long as the node, so
        /// instances are reused across refreshes too.
        /// </summary>
        private List<CheckedValueKey> DeduplicateEntries(List<CheckedValueKey> list)
        {
            List<CheckedValueKey> result = [];

            foreach (CheckedValueKey entry in list)
            {
                // Key combines label and check state, so two entries labelled the same but checked
                // differently stay distinct instances.
                string key = $"{entry.Label}{StringTable.Text70()}{entry.CheckState}";

                // For input [A checked, A checked], the second entry's key is found and the first
                // instance is added again, giving two references to one object.
                if (entryCache.ContainsKey(key))
                {
                    result.Add(entryCache[key]);

                    continue;
                }

                entryCache.Add(key, entry);
                
                result.Add(entry);
            }

            return result;
        }

        /// <summary>
        /// Returns an entry with default label and check state.
        /// </summary>
        private CheckedValueKey CreateEmptyEntry()
        {
            return new CheckedValueKey();
        }

        /// <summary>
        /// Returns false for a null parameter or a definition that is null.
        /// </summary>
        private bool IsSupportedParameter(Autodesk.Revit.DB.Parameter parameter)
        {
            if (parameter?.Definition is null) return false;

            // Internal definitions count only when they map to a real built-in parameter, so ones
            // reporting INVALID fall through and return false.
            if (parameter.Definition is Autodesk.Revit.DB.InternalDefinition {
                    BuiltInParameter: not Autodesk.Revit.DB.BuiltInParameter.INVALID
                }) return true;

            // Remaining supported case is an external, shared-parameter definition.
            return parameter.Definition is Autodesk.Revit.DB.ExternalDefinition;
        }

        /// <summary>
        /// Subscribes the node, its criteria collection, each non-null criterion and, recursively,
        /// each non-null child.
        /// </summary>
        private void AttachNode(FilterNode node)
        {
            node.PropertyChanged += OnNodePropertyChanged;

            node.ChildNodes.CollectionChanged += OnChildNodesChanged;

            node.Criteria.CollectionChanged += OnCriteriaChanged;

            foreach (ParameterFilterViewModel criterion in node.Criteria.Where(criterion => criterion is not null))
                criterion.PropertyChanged += OnCriterionPropertyChanged;

            foreach (FilterNode childNode in node.ChildNodes.Where(childNode => childNode is not null))
                AttachNode(childNode);
        }

        /// <summary>
        /// Mirrors AttachNode, removing the same subscriptions from the node and all its
        /// descendants.
        /// </summary>
        public void DetachNode(FilterNode node)
        {
            node.PropertyChanged -= OnNodePropertyChanged;

            node.ChildNodes.CollectionChanged -= OnChildNodesChanged;

            node.Criteria.CollectionChanged -= OnCriteriaChanged;

            foreach (ParameterFilterViewModel criterion in node.Criteria.Where(criterion => criterion is not null))
                criterion.PropertyChanged -= OnCriterionPropertyChanged;

            foreach (FilterNode childNode in node.ChildNodes.Where(childNode => childNode is not null))
                DetachNode(childNode);
        }

        private void OnChildNodesChanged(object s, NotifyCollectionChangedEventArgs e)
        {
            ObservableCollection<FilterNode> nodes = (ObservableCollection<FilterNode>) s;

            // Detaching before attaching keeps each remaining node at one subscription per handler
            // instead of adding duplicates.
            foreach (FilterNode node in nodes)
            {
                DetachNode(node);

                AttachNode(node);
            }

            // Adds, moves and resets do not invoke the callback; only removals can.
            if (e.Action != NotifyCollectionChangedAction.Remove) return;

            FilterNode[] removedNodes = e.OldItems.Cast<FilterNode>().ToArray();

            // The callback fires only when some removed node holds a display-only criterion.
            if (!removedNodes.Any(node => node.Criteria.Any(criterion => criterion?.IsDisplayOnly ?? false))) return;

            changedCallback.Invoke();
        }

        /// <summary>
        /// Re-subscribes every current criterion after any change to the list and calls back when a
        /// removed criterion was display-only.
        /// </summary>
        private void OnCriteriaChanged(object s, NotifyCollectionChangedEventArgs e)
        {
            ObservableCollection<ParameterFilterViewModel> criteriaList = (ObservableCollection<ParameterFilterViewModel>) s;

            foreach (ParameterFilterViewModel criterion in criteriaList)
            {
                // Removing first makes the re-subscription idempotent for criteria that were
                // already attached.
                criterion.PropertyChanged -= OnCriterionPropertyChanged;
                criterion.PropertyChanged += OnCriterionPropertyChanged;
            }

            if (e.Action != NotifyCollectionChangedAction.Remove) return;

            ParameterFilterViewModel[] removedCriteria = e.OldItems.Cast<ParameterFilterViewModel>().ToArray();

            if (!removedCriteria.Any(criterion => criterion?.IsDisplayOnly ?? false)) return;

            changedCallback.Invoke();
        }

        /// <summary>
        /// Reacts only to SelectedGroup changes on a node.
        /// </summary>
        private void OnNodePropertyChanged(object s, PropertyChangedEventArgs e)
        {
            FilterNode node = (FilterNode) s;

            if (e.PropertyName != nameof(SelectedGroup)) return;

            // With zero or one display-only criterion the group change is ignored; with two or
            // more the callback is invoked.
            if (node.Criteria.Where(criterion => criterion.IsDisplayOnly).Count() <= 1) return;

            changedCallback.Invoke();
        }

        /// <summary>
        /// Only display-only criteria report changes, and only for their parameter, condition,
        /// value or checked state.
        /// </summary>
        private void OnCriterionPropertyChanged(object s, PropertyChangedEventArgs e)
        {
            ParameterFilterViewModel criterion = (ParameterFilterViewModel) s;

            if (!criterion.IsDisplayOnly) return;

            if (e.PropertyName == nameof(ParameterFilterViewModel.SelectedParameter)
                || e.PropertyName == nameof(ParameterFilterViewModel.SelectedCondition)
                || e.PropertyName == nameof(ParameterFilterViewModel.Value)
                || e.PropertyName == nameof(ParameterFilterViewModel.IsChecked))
            {
                changedCallback.Invoke();
            }
        }

        /// <summary>
        /// Casts the element's category id to a built-in category and tests it against the schedule
        /// category set.
        /// </summary>
        private bool IsScheduleCategory(Element element)
        {
            return scheduleCategories.Contains((Autodesk.Revit.DB.BuiltInCategory)ElementExtensions2.ToLongId(element.Category.Id));
        }

        private bool IsDoorOrWindow(Element element)
        {
            return doorWindowCategories.Contains((Autodesk.Revit.DB.BuiltInCategory)ElementExtensions2.ToLongId(element.Category.Id));
        }

        /// <summary>
        /// Both this method and the next give the same result; param must be non-null, since its
        /// Definition is read before IsSupportedParameter's own null check.
        /// </summary>
        private bool IsUsableParameter(Autodesk.Revit.DB.Parameter param)
        {
            return param.Definition is not null && IsSupportedParameter(param);
        }

        /// <summary>
        /// Same checks as IsUsableParameter.
        /// </summary>
        private bool IsUsableParameterAlt(Autodesk.Revit.DB.Parameter param)
        {
            return param.Definition is not null && IsSupportedParameter(param);
        }
    }
}
