/*
 * Builds the rows behind an element browser grid. Query results become one element type, which is
 * emitted at runtime from config items when the results are an ItemCollection. Each element is
 * wrapped in a ModelItem row and shown through a sortable, groupable collection view. The
 * constructor sorts the type's properties into export, exclusion and id-holding name lists, then
 * maps each element to the ElementIds it references, so selected rows can be turned into Revit ids
 * and back. A column choice and a second group-by choice drive up to two grouping levels; changing
 * the column rebuilds the group-by list, which resets its index and regroups. Commands export all
 * elements to Excel, show or activate the selected rows' elements in the active document, or
 * select them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows.Data;
using System.Windows.Input;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.FormHelpers;
using App.Options;
using App.Queries;
using App.Strings;
using Categories;
using Containers;
using Dialogs;
using ElementFiltering;
using Models;
using Mvvm;
using RevitToolsCore;

namespace App.Ribbon.Browser
{
    public partial class ElementListViewModel2 : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Backing field of ElementPropertyView; it must be assigned before any grouping source or
        /// index setter runs, since those regroup through it.
        /// </summary>
        private ICollectionView _elementPropertyView;
        /// <summary>
        /// After construction this is a materialized list whose instances are both the keys of the
        /// id lookup and the Owner of each row.
        /// </summary>
        private IEnumerable<ElementInfo> _elementList;
        private int _selectedColumnIndex;
        private int _selectedGroupByIndex;
        /// <summary>
        /// Type whose public properties define the columns, export names, excluded names and
        /// id-holding properties.
        /// </summary>
        private Type _elementPropertyType;
        /// <summary>
        /// Rows bound to the grid; UniqueCollectedElementIdsInDg reads the selection from here, not
        /// from the view.
        /// </summary>
        private ObservableCollection<ModelItem> _itemSource;
        
        #region Commands
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string _title;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _createTableCommand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _zoomToElementCommand;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ICommand _selectElementsCommand;
        #endregion

        /// <summary>
        /// Constructor of FlagAttribute taking two booleans, looked up once and reused for every
        /// emitted property.
        /// </summary>
        private static ConstructorInfo _flagAttributeConstructor = typeof(FlagAttribute).GetConstructor(new Type[] { typeof(bool), typeof(bool) });
        #endregion

        #region Properties

        /// <summary>
        /// ElementPropertyView, that provides all elements to display with DataGrid
        /// </summary>
        public ICollectionView ElementPropertyView
        {
            get { return _elementPropertyView; }
            set
            {
                _elementPropertyView = value;
                OnPropertyChanged(nameof(ElementPropertyView));
            }
        }

        /// <summary>
        /// Properties the user can choose to group the DataGrid by
        /// </summary>
        public List<ValueItem> UserSubstitutionDataGridColumnsSource
        {
            get
            {
                return _userSubstitutionDataGridColumnsSource;
            }
            set
            {
                _userSubstitutionDataGridColumnsSource = value;
                OnPropertyChanged(nameof(UserSubstitutionDataGridColumnsSource));
            }
        }

        /// <summary>
        /// Source for user to filter by GroupBy property
        /// </summary>
        public List<ValueItem> UserSubstitutionGroupBySource
        {
            get
            {
                return _userSubstitutionGroupBySource;
            }
            set
            {
                // Only a new list reference resets the group-by index to 0 and regroups via
                // SetGroupDescription; reassigning the same list does nothing.
                if (!ReferenceEquals(_userSubstitutionGroupBySource, value))
                {
                    _userSubstitutionGroupBySource = value;
                    SelectedGroupByIndex = 0;
                    OnPropertyChanged(nameof(UserSubstitutionGroupBySource));
                }
            }
        }

        /// <summary>
        /// Index for selected Property in UserSubstitutionDataGridColumnsSource
        /// </summary>
        public int SelectedColumnIndex
        {
            get { return _selectedColumnIndex; }
            set
            {
                _selectedColumnIndex = value;
                OnPropertyChanged(nameof(SelectedColumnIndex));
                // Rebuilds the group-by list without the chosen column; that list's setter then
                // resets the group-by index to 0 and regroups.
                RefreshGroupBySource();
            }
        }

        /// <summary>
        /// Index for selected Property to groupby the datagrid
        /// </summary>
        public int SelectedGroupByIndex
        {
            get { return _selectedGroupByIndex; }
            set
            {
                _selectedGroupByIndex = value;
                OnPropertyChanged(nameof(SelectedGroupByIndex));
                // Regroups immediately; the index must be within UserSubstitutionGroupBySource or
                // the indexer throws.
                SetGroupDescription();
            }
        }

        /// <summary>
        /// Description of the provided elements
        /// </summary>
        public string Title
        {
            get { return _title; }
        }
        /// <summary>
        /// Checks if the source collection contains properties with a reference to the element
        /// </summary>
        public bool ContainsElementPropertyBool
        {
            get
            {
                // True when at least one property holds an ElementId or a collection of them.
                return ContainsElementPropertyListString.Any();
            }
        }
        /// <summary>
        /// Collection of all properties in the source collection, that reference to an element
        /// </summary>
        public List<string> ContainsElementPropertyListString
        {
            get { return _containsElementProperty; }
            set { _containsElementProperty = value; }
        }

        /// <summary>
        /// Names of the properties written to the Excel export
        /// </summary>
        public List<string> ExportPropertyNames
        {
            get { return _exportPropertyNames; }
            set { _exportPropertyNames = value; }
        }

        /// <summary>
        /// Names of the properties that can not be chosen for grouping
        /// </summary>
        public List<string> ExcludedPropertyNames
        {
            get { return _excludedPropertyNames; }
            set { _excludedPropertyNames = value; }
        }

        /// <summary>
        /// Command to export the elements to an Excel file
        /// </summary>
        public ICommand CreateTableCommand
        {
            get { return _createTableCommand; }
            set { _createTableCommand = value; }
        }

        /// <summary>
        /// Command to activate the selected views, or to show and select the elements of the selected rows
        /// </summary>
        public ICommand ZoomToElementCommand
        {
            get { return _zoomToElementCommand; }
            set { _zoomToElementCommand = value; }
        }

        /// <summary>
        /// Command to select the elements of the selected rows in Revit
        /// </summary>
        public ICommand SelectElementsCommand
        {
            get { return _selectElementsCommand; }
            set { _selectElementsCommand = value; }
        }
        
        #endregion
        #region Constructor

        public ElementListViewModel2(IQueryResults<ElementInfo> sourceListDg,
            List<string> userSubstitutionDataGridColumns,
            List<string> sortPropertyNames)
        {
            _containsElementProperty = new List<string>();
            _exportPropertyNames = new List<string>();
            _excludedPropertyNames = new List<string>();
            _title = sourceListDg.Description;
            _elementList = sourceListDg.Items;

            // Resolved before the elements are converted, because the conversion creates instances
            // of this type.
            _elementPropertyType = GetDynamicType(sourceListDg);

            CreateTableCommand = new DelegateCommand(ExportToExcel);
            ZoomToElementCommand = new DelegateCommand(ZoomToElements);
            SelectElementsCommand = new DelegateCommand(SelectElements);

            //Converts the elements to the dynamic type
            _elementList = _elementList.Select(ConvertToDynamicElement).ToList();

            // Each property is checked against all three rules independently, so one name can land
            // in several lists. Emitted List<ElementId> properties count as id-holding here. The
            // conversion just before this loop is materialized with ToList, so its instances stay
            // the same objects later used as id-lookup keys and row owners; a lazy Select would
            // create new instances on every enumeration.
            foreach (PropertyInfo property in _elementPropertyType.GetProperties())
            {
                if (UnitHelper.IsExportable(property))
                {
                    ExportPropertyNames.Add(property.Name);
                }
                if (UnitHelper.IsExcluded(property))
                {
                    ExcludedPropertyNames.Add(property.Name);
                }
                if (property.PropertyType == typeof(ElementId) || typeof(IEnumerable<ElementId>).IsAssignableFrom(property.PropertyType))
                {
                    ContainsElementPropertyListString.Add(property.Name);
                }
            }

            // Needs ContainsElementPropertyListString, which the loop above fills.
            CollectElementIds();

            _itemSource = new ObservableCollection<ModelItem>(_elementList.Select(CreateModelItem));
            // Must be set before the next call, because assigning UserSubstitutionGroupBySource
            // there already regroups through this view.
            ElementPropertyView = CollectionViewSource.GetDefaultView(_itemSource);

            // Fills both grouping sources and their indexes; while doing so, the group-by setter
            // already applies grouping once.
            RefreshUserProperyMemberSourceCascading(userSubstitutionDataGridColumns);

            // Sorts by each given name in order, ascending, with the same binding path prefix as
            // the groups, and refreshes once when the block ends; a null list leaves the view's
            // sort untouched.
            using (ElementPropertyView.DeferRefresh())
            {
                if (sortPropertyNames != null)
                {
                    ElementPropertyView.SortDescriptions.Clear();
                    foreach (string sortPropertyName in sortPropertyNames)
                    {
                        ElementPropertyView.SortDescriptions.Add(
                            new SortDescription(StringTable.BindingPathPrefix() + sortPropertyName, ListSortDirection.Ascending));
                    }
                }
            }

            // Applies the final grouping, which is needed because a second configured name sets
            // the group-by index directly on the field without regrouping.
            SetGroupDescription();
        }

        #endregion

        #region Use Methods
        /// <summary>
        /// This method create a List of ElementIds from the selected rows in the DataGrid
        /// </summary>
        /// <returns></returns>
        public List<ElementId> UniqueCollectedElementIdsInDg()
        {
            // Reads the source collection, so selected rows hidden by a view filter still count.
            // Each Owner must be a key of _elementIdsByElement or the indexer throws. Example:
            // selected rows with ids {1,2} and {2,3} give 1, 2, 3.
            ModelItem[] selectedItems = _itemSource.Where(item => item.IsSelected).ToArray();
            return selectedItems.SelectMany(item => _elementIdsByElement[item.Owner]).Distinct().ToList();
        }

        /// <summary>
        /// Selects the rows whose elements reference one of the given ids
        /// </summary>
        /// <param name="elementIds"></param>
        public void SelectRowsByElementIds(IEnumerable<ElementId> elementIds)
        {
            HashSet<ElementId> idSet = new HashSet<ElementId>(elementIds);
            // A row is selected when its element references at least one given id; every other row
            // is deselected. Example: rows {1,2} and {3} with input 2 select only the first.
            HashSet<ElementInfo> matchingElements = new HashSet<ElementInfo>(
                _elementIdsByElement.Where(pair => pair.Value.Overlaps(idSet)).Select(pair => pair.Key));

            foreach (ModelItem item in _itemSource)
            {
                item.IsSelected = matchingElements.Contains(item.Owner);
            }
        }

        /// <summary>
        /// Sets the value of the named property on all selected rows
        /// </summary>
        /// <param name="value"></param>
        /// <param name="propertyName"></param>
        public void SetValueOnSelectedItems(bool? value, string propertyName)
        {
            List<ModelItem> selectedItems = GetSelectedItems();
            if (!selectedItems.Any())
            {
                return;
            }

            // Looks the name up on the first row's runtime type, first as given and then with the
            // binding path prefix; if neither exists, the call does nothing.
            Type itemType = selectedItems.First().GetType();
            PropertyInfo property = itemType.GetProperty(propertyName);
            if (property == null)
            {
                property = itemType.GetProperty(StringTable.BindingPathPrefix() + propertyName);
            }
            if (property == null)
            {
                return;
            }

            foreach (object item in selectedItems)
            {
                // The property must accept a bool? value, or SetValue throws.
                property.SetValue(item, value);
            }
        }

        /// <summary>
        /// Returns the selected rows of the view
        /// </summary>
        /// <returns></returns>
        public List<ModelItem> GetSelectedItems()
        {
            List<ModelItem> selectedItems = new List<ModelItem>();
            // Iterates the view, so the result follows its sort order and skips rows the view does
            // not expose.
            foreach (ModelItem item in ElementPropertyView)
            {
                if (item.IsSelected)
                {
                    selectedItems.Add(item);
                }
            }
            return selectedItems;
        }
        #endregion

        #region Helper Methods

        private static Type GetDynamicType(IQueryResults<ElementInfo> source)
        {
            // The dynamic cast picks the overload by runtime type: ItemCollection results get a
            // type emitted from their Items2 config items, and any other results use the element
            // type overload.
            return GetElementType((dynamic)source);
        }

        private static Type GetElementType(ItemCollection source)
        {
            return BuildDynamicType(source.Items2);
        }

        private static Type GetElementType(IQueryResults<ElementInfo> source)
        {
            if (source.Items != null && source.Items.Any())
            {
                // Uses the runtime type of the first item.
                return source.Items.FirstOrDefault().GetType();
            }
            // With no items, falls back to the generic argument of the results type; Single throws
            // unless there is exactly one.
            return source.GetType().GetGenericArguments().Single();
        }

        /// <summary>
        /// Builds a type with one property for each configured item
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private static Type BuildDynamicType(IEnumerable<ConfigItem> items)
        {
            // Each call defines a new run-only, in-memory assembly holding one public type that
            // declares ElementInfo as an interface.
            AssemblyName assemblyName = new AssemblyName(StringTable.DynamicAssemblyName());
            AssemblyBuilder assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule(StringTable.DynamicModuleName());
            TypeBuilder typeBuilder = moduleBuilder.DefineType(StringTable.DynamicTypeName(), TypeAttributes.Public);
            typeBuilder.AddInterfaceImplementation(typeof(ElementInfo));

            // One property per config item, in the items' order.
            foreach (ConfigItem item in items)
            {
                DefineDynamicProperty(typeBuilder, item);
            }

            return typeBuilder.CreateType();
        }

        private static void DefineDynamicProperty(TypeBuilder typeBuilder, ConfigItem item)
        {
            string name = item.ItemName;
            // Values are typed object so any value fits. Locked items instead get List<ElementId>,
            // which makes the constructor treat them as id-holding properties.
            Type propertyType = typeof(object);
            if (item.IsLocked)
            {
                propertyType = typeof(List<ElementId>);
            }

            // Private backing field, named from a prefix plus the lowercased item name.
            FieldBuilder fieldBuilder = typeBuilder.DefineField(StringTable.Text3() + name.ToLower(), propertyType, FieldAttributes.Private);
            PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(name, PropertyAttributes.HasDefault, propertyType, null);

            // Public, virtual, hide-by-sig, special-name getter that loads this instance's backing
            // field and returns it.
            MethodBuilder getter = typeBuilder.DefineMethod(StringTable.GetterPrefix() + name,
                MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                propertyType, Type.EmptyTypes);
            ILGenerator getterIl = getter.GetILGenerator();
            getterIl.Emit(OpCodes.Ldarg_0);
            getterIl.Emit(OpCodes.Ldfld, fieldBuilder);
            getterIl.Emit(OpCodes.Ret);

            // The setter stores its single argument in the backing field and returns nothing.
            MethodBuilder setter = typeBuilder.DefineMethod(StringTable.SetterPrefix() + name,
                MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                null, new Type[] { propertyType });
            ILGenerator setterIl = setter.GetILGenerator();
            setterIl.Emit(OpCodes.Ldarg_0);
            setterIl.Emit(OpCodes.Ldarg_1);
            setterIl.Emit(OpCodes.Stfld, fieldBuilder);
            setterIl.Emit(OpCodes.Ret);

            propertyBuilder.SetGetMethod(getter);
            propertyBuilder.SetSetMethod(setter);

            // FlagAttribute receives the negated IsVisible and IsRequired flags, so a visible,
            // required item gets (false, false).
            CustomAttributeBuilder attributeBuilder = new CustomAttributeBuilder(_flagAttributeConstructor,
                new object[] { !item.IsVisible, !item.IsRequired });
            propertyBuilder.SetCustomAttribute(attributeBuilder);
        }

        /// <summary>
        /// Copies the values of a property bag into an instance of the dynamic type
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        private ElementInfo ConvertToDynamicElement(ElementInfo element)
        {
            PropertyBag propertyBag = element as PropertyBag;
            // Elements other than property bags are returned unchanged.
            if (propertyBag == null)
            {
                return element;
            }

            ElementInfo result = (ElementInfo)Activator.CreateInstance(_elementPropertyType);
            foreach (PropertyInfo property in _elementPropertyType.GetProperties())
            {
                // Copies bag values by property name; a property with no matching key keeps its
                // default null.
                if (propertyBag.Values.TryGetValue(property.Name, out object value))
                {
                    // A single ElementId stored for a List<ElementId> property is wrapped in a
                    // one-item list; any other value must fit the property type, or SetValue
                    // throws.
                    if (property.PropertyType == typeof(List<ElementId>) && value is ElementId elementId)
                    {
                        value = new List<ElementId>() { elementId };
                    }
                    property.SetValue(result, value);
                }
            }
            return result;
        }

        private ModelItem CreateModelItem(ElementInfo element)
        {
            ModelItem item = new ModelItem();
            // Owner must end up as one of the _elementList instances, because the selection
            // lookups index _elementIdsByElement by it.
            item.Owner = Convert.ChangeType(element, _elementPropertyType) as ElementInfo;
            return item;
        }

        /// <summary>
        /// Collects the referenced ElementIds of every element
        /// </summary>
        private void CollectElementIds()
        {
            // Rebuilt from scratch on each call.
            _elementIdsByElement = new Dictionary<ElementInfo, HashSet<ElementId>>();
            List<PropertyInfo> singleIdProperties = new List<PropertyInfo>();
            List<PropertyInfo> multipleIdProperties = new List<PropertyInfo>();

            // Splits the id-holding properties into single-id and collection properties once, so
            // the per-element loop does no type checks.
            foreach (string propertyName in ContainsElementPropertyListString)
            {
                PropertyInfo property = _elementPropertyType.GetProperty(propertyName);
                if (property.PropertyType == typeof(ElementId))
                {
                    singleIdProperties.Add(property);
                }
                else if (typeof(IEnumerable<ElementId>).IsAssignableFrom(property.PropertyType))
                {
                    multipleIdProperties.Add(property);
                }
            }

            foreach (ElementInfo element in _elementList)
            {
                // Null values are skipped and duplicates collapse in the set; an element with no
                // ids still gets an empty set, so lookups for its row never miss.
                HashSet<ElementId> ids = new HashSet<ElementId>();
                foreach (PropertyInfo property in singleIdProperties)
                {
                    ElementId id = property.GetValue(element) as ElementId;
                    if (id != null)
                    {
                        ids.Add(id);
                    }
                }
                foreach (PropertyInfo property in multipleIdProperties)
                {
                    IEnumerable<ElementId> propertyIds = property.GetValue(element) as IEnumerable<ElementId>;
                    if (propertyIds != null)
                    {
                        ids.UnionWith(propertyIds);
                    }
                }
                // Keys are element references, so each row's Owner must be the same instance.
                _elementIdsByElement[element] = ids;
            }
        }

        /// <summary>
        /// Create the sources for grouping, based on the given column names.
        /// </summary>
        /// <param name="userSubstitutionColumns"></param>
        private void RefreshUserProperyMemberSourceCascading(List<string> userSubstitutionColumns)
        {
            // Base column list: every property of the element type that is not excluded, sorted by
            // name.
            UserSubstitutionDataGridColumnsSource = _elementPropertyType.GetProperties()
                .Where(property => !ExcludedPropertyNames.Contains(property.Name))
                .Select(property => new ValueItem() { Caption = property.Name })
                .OrderBy(item => item.Caption)
                .ToList();

            // Entry meaning no grouping; IsChecked marks it, while the entries built here leave
            // IsChecked unset.
            ValueItem noGroupingItem = new ValueItem() { Caption = StringTable.NoGroupingCaption(), IsChecked = true };

            // Drops null and empty names; a null argument stays null and takes the else branch.
            userSubstitutionColumns = userSubstitutionColumns?.Where(name => !string.IsNullOrEmpty(name))?.ToList();

            if (userSubstitutionColumns != null && userSubstitutionColumns.Count > 0)
            {
                foreach (string columnName in userSubstitutionColumns)
                {
                    // Only names that exist as properties and are exportable are appended; the
                    // whole list is then re-sorted and the no-grouping entry is put at index 0.
                    // Example: properties Level and Mark, with Mark excluded but exportable, and
                    // names [Mark] give [no grouping, Level, Mark] and column index 2.
                    if (_elementPropertyType.GetProperty(columnName) != null &&
                        ExportPropertyNames.Contains(_elementPropertyType.GetProperty(columnName).Name))
                    {
                        ValueItem columnItem = new ValueItem() { Caption = columnName };
                        UserSubstitutionDataGridColumnsSource.Add(columnItem);
                    }
                }

                UserSubstitutionDataGridColumnsSource = UserSubstitutionDataGridColumnsSource.OrderBy(item => item.Caption).ToList();
                UserSubstitutionDataGridColumnsSource.Insert(0, noGroupingItem);

                // The first name must still be present after filtering, or First throws. The index
                // is written to the field, so the column setter's refresh does not run yet.
                ValueItem selectedColumn = UserSubstitutionDataGridColumnsSource.First(item => item.Caption == userSubstitutionColumns[0]);
                _selectedColumnIndex = UserSubstitutionDataGridColumnsSource.IndexOf(selectedColumn);
                // Assigning a new list goes through the setter, which resets the group-by index to
                // 0 and groups by the column alone; RefreshGroupBySource then removes the chosen
                // column from the group-by list.
                UserSubstitutionGroupBySource = new List<ValueItem>(UserSubstitutionDataGridColumnsSource);
                RefreshGroupBySource();

                if (userSubstitutionColumns.Count > 1)
                {
                    // The second name is looked up in that refreshed list and must be there, or
                    // First throws. The index is written to the field, and the constructor applies
                    // the grouping afterwards.
                    ValueItem selectedGroupBy = UserSubstitutionGroupBySource.First(item => item.Caption == userSubstitutionColumns[1]);
                    _selectedGroupByIndex = UserSubstitutionGroupBySource.IndexOf(selectedGroupBy);
                }
                else
                {
                    _selectedGroupByIndex = 0;
                }
            }
            else
            {
                // Without names, both lists start with the no-grouping entry and both indexes are
                // 0, so nothing is grouped.
                UserSubstitutionDataGridColumnsSource.Insert(0, noGroupingItem);
                _selectedColumnIndex = 0;
                UserSubstitutionGroupBySource = new List<ValueItem>(UserSubstitutionDataGridColumnsSource);
                _selectedGroupByIndex = 0;
            }
        }

        /// <summary>
        /// Updates the Group Descriptions depending on the selected column and GroupBy property
        /// </summary>
        private void SetGroupDescription()
        {
            // Clears and re-adds the groups inside DeferRefresh so the view refreshes only once.
            using (ElementPropertyView.DeferRefresh())
            {
                ElementPropertyView.GroupDescriptions.Clear();

                ValueItem selectedColumn = UserSubstitutionDataGridColumnsSource[_selectedColumnIndex];
                ValueItem selectedGroupBy = UserSubstitutionGroupBySource[_selectedGroupByIndex];

                // Only entries other than no-grouping add a level: the column first, then the
                // group-by property, each through the binding path prefix.
                if (!selectedColumn.IsChecked)
                {
                    ElementPropertyView.GroupDescriptions.Add(
                        new PropertyGroupDescription(StringTable.BindingPathPrefix() + selectedColumn.Caption));
                }
                if (!selectedGroupBy.IsChecked)
                {
                    ElementPropertyView.GroupDescriptions.Add(
                        new PropertyGroupDescription(StringTable.BindingPathPrefix() + selectedGroupBy.Caption));
                }
            }
        }

        /// <summary>
        /// Removes the selected column from the GroupBy source
        /// </summary>
        private void RefreshGroupBySource()
        {
            // Keeps the no-grouping entry and every entry whose caption differs from the selected
            // column. Example: [no grouping, A, B] with A selected gives [no grouping, B]; with no
            // grouping selected, all entries stay.
            UserSubstitutionGroupBySource = UserSubstitutionDataGridColumnsSource
                .Where(item => item.IsChecked || item.Caption != UserSubstitutionDataGridColumnsSource[_selectedColumnIndex].Caption)
                .ToList();
        }

        /// <summary>
        /// Exports the elements to an Excel file chosen by the user
        /// </summary>
        private void ExportToExcel()
        {
            // An empty or cancelled dialog result exports nothing.
            string filePath = FileDialogService.ShowSaveDialog(StringTable.ExcelFileFilter());
            if (!string.IsNullOrWhiteSpace(filePath))
            {
                try
                {
                    ExcelConverter converter = new ExcelConverter(new ExportPath()
                    {
                        DirectoryName = Path.GetDirectoryName(filePath),
                        FileName = Path.GetFileName(filePath)
                    });
                    TableDefinition table = new TableDefinition() { Name = Title };
                    // Writes every element, not only the selected rows, with the export property
                    // names as columns; the table is named after Title.
                    converter.WriteRecords(ElementService.ToRecords(_elementList, ExportPropertyNames, true),
                        StringTable.GetEmptyText(), LookupMode.Value6, table);
                }
                catch (Exception ex)
                {
                    // Any failure is shown in a dialog and not rethrown.
                    TaskDialog.Show(StringTable.ErrorTitle(), StringTable.ErrorPrefix() + ex.Message);
                }
            }
        }

        /// <summary>
        /// Activates the selected views, or shows and selects the elements of the selected rows
        /// </summary>
        private void ZoomToElements()
        {
            // Ids of deleted elements are dropped first.
            List<ElementId> elementIds = GetExistingSelectedElementIds();
            // All is true for an empty list, so with no selection this branch runs and activates
            // nothing. When every id is a view, each view is activated in turn and the last one
            // stays active.
            if (elementIds.All(IsIdAView))
            {
                Document document = KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.Document;
                foreach (ElementId elementId in elementIds)
                {
                    View view = document.GetElement(elementId) as View;
                    KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.ActiveView = view;
                }
            }
            else if (elementIds.Any())
            {
                // Mixed or non-view elements are shown and then become the current selection.
                UIDocument uiDocument = KnownValues.ConstantGroup.UiApplication.ActiveUIDocument;
                uiDocument.ShowElements(elementIds);
                uiDocument.Selection.SetElementIds(elementIds);
            }
        }

        /// <summary>
        /// Selects the elements of the selected rows in Revit
        /// </summary>
        private void SelectElements()
        {
            List<ElementId> elementIds = GetExistingSelectedElementIds();
            // Empty selections are not passed on.
            if (elementIds.Any())
            {
                KnownValues.ConstantGroup.SelectElements(elementIds);
            }
        }

        /// <summary>
        /// Returns the ElementIds of the selected rows that still exist in the document
        /// </summary>
        /// <returns></returns>
        private List<ElementId> GetExistingSelectedElementIds()
        {
            // Keeps only the ids that the active document still resolves to an element.
            List<ElementId> elementIds = UniqueCollectedElementIdsInDg();
            return elementIds?
                .Where(id => KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.Document.GetElement(id) != null)?
                .ToList();
        }

        /// <summary>
        /// Checks, if an Element is a View or another Element
        /// </summary>
        /// <param name="elementId"></param>
        /// <returns></returns>
        private bool IsIdAView(ElementId elementId)
        {
            // Resolves the id in the active document; a missing element yields false.
            Document document = KnownValues.ConstantGroup.UiApplication.ActiveUIDocument.Document;
            return document.GetElement(elementId) is View;
        }
        #endregion
    }
}
