/*
 * Presents a section of data items as a grouped, sortable grid of rows and links checked rows to
 * Revit elements. The constructor first works out the item type, emitting a runtime type when the
 * section is a DocumentCollection. It then converts property-bag items into instances of that
 * type, sorts its properties into lists, maps each item to its element ids, and builds the
 * collection view. The two grouping choices are chained: setting GroupIndex rebuilds
 * SecondaryOptions, whose setter resets PropertyIndex, whose setter regroups the view. Commands
 * export the items and show or highlight the elements of checked rows, and rows can be checked
 * from a set of element ids.
 */
using Annotations5;
using WpfDialog;
using App.Binding;
using App.Features;
using App.Models;
using App.ViewModels;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Catalog;
using Configuration4;
using Exporting;
using Geometry5;
using Resources;
using RevitHelpers;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using Document = Autodesk.Revit.DB.Document;
using DataObject = Catalog.DataObject;

namespace ElementSelection
{
    public class ElementGroupViewModel: ViewModelBase
    {
        /// <summary>
        /// Default view over rows. Sort and group descriptions are applied to it, and
        /// GetCheckedRows enumerates it in view order.
        /// </summary>
        private ICollectionView collectionView = null;
        /// <summary>
        /// Section items after ConvertToDynamic. They feed the element-id map, the rows and Export.
        /// </summary>
        private IEnumerable<DataObject> items = null;
        /// <summary>
        /// Non-hidden property names sorted by name, with a no-group entry at index 0 and any
        /// requested groupable names appended, so a name can appear twice.
        /// </summary>
        private List<NamedFlag> groupOptions = null;
        /// <summary>
        /// Index into GroupOptions of the primary grouping. InitGroupOptions writes this field
        /// directly instead of going through the setter chain.
        /// </summary>
        private int groupIndex;
        private List<NamedFlag> secondaryOptions = null;
        /// <summary>
        /// Index into SecondaryOptions, not into GroupOptions.
        /// </summary>
        private int propertyIndex;
        /// <summary>
        /// Per item, the union of ids held by its ElementId and ElementId-collection properties.
        /// Keys are the converted items.
        /// </summary>
        private Dictionary<DataObject, HashSet<ElementId>> elementIdsByItem = null;
        /// <summary>
        /// Type whose public properties drive grouping, hiding, id mapping and conversion.
        /// </summary>
        private Type itemType = null;

        /// <summary>
        /// 视图.
        /// </summary>
        public ICollectionView CollectionView
        {
            get { return collectionView; }
            set
            {
                collectionView = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// One OwnedItem per item. Its IsLoading flag serves as the row's check mark.
        /// </summary>
        private ObservableCollection<OwnedItem> rows = null;

        /// <summary>
        /// 分组参考.
        /// </summary>
        public List<string> ElementIdProperties { get; set; } = new List<string>();

        /// <summary>
        /// 分组参考.
        /// </summary>
        public List<string> GroupableProperties { get; set; } = new List<string>();

        /// <summary>
        /// 分组参考.
        /// </summary>
        public List<string> HiddenProperties { get; set; } = new List<string>();

        /// <summary>
        /// 主分组.
        /// </summary>
        public List<NamedFlag> GroupOptions
        {
            get { return groupOptions; }
            set
            {
                groupOptions = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// 副分组.
        /// </summary>
        public List<NamedFlag> SecondaryOptions
        {
            get { return secondaryOptions; }
            set
            {
                // The comparison is by reference. UpdateSecondaryOptions always builds a new list,
                // so each primary change passes it, resets the secondary choice to index 0 and
                // regroups the view.
                if(secondaryOptions != value)
                {
                    secondaryOptions = value;
                    PropertyIndex = 0;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// 选择主分组.
        /// </summary>
        public int GroupIndex
        {
            get { return groupIndex; }
            set
            {
                groupIndex = value;
                OnPropertyChanged();
                // No separate regroup is needed here: rebuilding the secondary list resets
                // PropertyIndex, whose setter calls RefreshGrouping.
                UpdateSecondaryOptions();
            }
        }

        /// <summary>
        /// 选择副分组.
        /// </summary>
        public int PropertyIndex
        {
            get { return propertyIndex; }
            set
            {
                propertyIndex = value;
                OnPropertyChanged();
                // Regroups on every assignment, including the reset done by the SecondaryOptions
                // setter.
                RefreshGrouping();
            }
        }

        /// <summary>
        /// 导出标题.
        /// </summary>
        public string Title { get; }

        public bool HasElementIdProperties
        {
            get
            {
                // Meaningful only once the constructor has filled ElementIdProperties. No change
                // notification is raised for it.
                return ElementIdProperties.Any();
            }
        }

        public ICommand ExportCommand { get; set; } = null;

        public ICommand ShowInViewCommand { get; set; } = null;

        public ICommand SelectCommand { get; set; } = null;

        /// <summary>
        /// 获取类型.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static Type ResolveItemType(ISection<DataObject> c)
        {
            // The dynamic cast makes overload resolution use the runtime type, so a
            // DocumentCollection reaches the type-emitting overload and anything else reaches the
            // generic one.
            return GetItemType((dynamic)c);
        }

        /// <summary>
        /// 获取类型.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static Type GetItemType(DocumentCollection c)
        {
            return BuildDynamicType(c.Documents);
        }

        /// <summary>
        /// 获取类型.
        /// </summary>
        /// <param name="c"></param>
        /// <returns></returns>
        private static Type GetItemType(ISection<DataObject> c)
        {
            if(c.Items != null && c.Items.Any())
            {
                // Uses the first item's runtime type, so every item is described by the properties
                // of that one type.
                return c.Items.FirstOrDefault().GetType();
            }
            else
            {
                // With no items, falls back to the section's single generic argument. Single
                // throws if the runtime type does not have exactly one.
                return c.GetType().GetGenericArguments().Single();
            }
        }

        public ElementGroupViewModel(ISection<DataObject> hki, List<string> bos, List<string> bot)
        {
            Title = hki.Heading;
            items = hki.Items;
            // itemType must be known before the conversion and property scan below, since both
            // read its properties.
            itemType = ResolveItemType(hki);
            ExportCommand = new RelayCommand(Export);
            ShowInViewCommand = new RelayCommand(ShowInView);
            SelectCommand = new RelayCommand(Highlight);
            // Replaces property-bag items with instances of itemType. The converted list is what
            // BuildElementIdMap keys and what the rows wrap.
            items = items.Select(l => ConvertToDynamic(l)).ToList();
            foreach (PropertyInfo item in itemType.GetProperties())
            {
                if(RevitExtensions2.IsSerializedProperty(item))
                    GroupableProperties.Add(item.Name);
                if(RevitExtensions2.IsIgnoredProperty(item))
                    HiddenProperties.Add(item.Name);
                // A property can land in several lists. For example, an ElementId property that is
                // also serialized is both groupable and an id source.
                if(item.PropertyType == typeof(ElementId) || typeof(IEnumerable<ElementId>).IsAssignableFrom(item.PropertyType))
                        ElementIdProperties.Add(item.Name);
            }
            // Runs after ElementIdProperties is filled, because the map is built only from those
            // properties.
            BuildElementIdMap();
            // GetCheckedElementIds looks rows up in elementIdsByItem by Owner, so Owner has to be
            // the same item instance that BuildElementIdMap used as a key.
            rows = new ObservableCollection<OwnedItem>(items.Select(l => new OwnedItem() { Owner = Convert.ChangeType(l, itemType) as DataObject }));
            CollectionView = CollectionViewSource.GetDefaultView(rows);
            // Must follow creation of CollectionView, since the SecondaryOptions setter reached
            // from here regroups the view.
            InitGroupOptions(bos);
            // The cleared and re-added sort descriptions take effect in one refresh when the block
            // ends. A null sort list leaves sorting untouched.
            using(CollectionView.DeferRefresh())
            {
                if(bot != null)
                {
                    CollectionView.SortDescriptions.Clear();
                    foreach (string item in bot)
                    {
                        CollectionView.SortDescriptions.Add(new SortDescription(StringTable.PropertyPathPrefix() + item, ListSortDirection.Ascending));
                    }
                }
            }
            // Applies grouping from the indexes InitGroupOptions set through fields, including the
            // secondary index it chose after the setter had reset it.
            RefreshGrouping();
        }
        
        /// <summary>
        /// 选择元素.
        /// </summary>
        /// <returns></returns>
        public List<ElementId> GetCheckedElementIds()
        {
            // Reads rows directly rather than through the view. Distinct drops an id shared by two
            // checked rows.
            var arr = rows.Where(l => l.IsLoading).ToArray();
            return arr.SelectMany(l => elementIdsByItem[l.Owner]).Distinct().ToList();
        }

        /// <summary>
        /// 勾选.
        /// </summary>
        /// <param name="dp"></param>
        public void MarkOverlappingRows(IEnumerable<ElementId> dp)
        {
            HashSet<ElementId> hs = new HashSet<ElementId>(dp);
            // Keeps the items whose id set shares at least one id with the input. For example,
            // input {5} checks an item with ids {5, 7} and unchecks one with {8}.
            HashSet<DataObject> ds = new HashSet<DataObject>(elementIdsByItem.Where(l => l.Value.Overlaps(hs)).Select(l => l.Key));
            foreach(OwnedItem item in rows)
            {
                // Every row is assigned, so previously checked rows that do not match become
                // unchecked.
                item.IsLoading = ds.Contains(item.Owner);
            }
        }
        
        /// <summary>
        /// 设置勾选.
        /// </summary>
        /// <param name="bbv"></param>
        /// <param name="dbe"></param>
        public void SetCheckedProperty(bool? bbv, string dbe)
        {
            var arr = GetCheckedRows();
            if(!arr.Any())
                return;
            // The property is looked up once on the first checked row's type, first by plain name
            // and then by prefixed path name, and reused for all checked rows. If neither exists,
            // nothing is set.
            var type = arr.First().GetType();
            var prop = type.GetProperty(dbe);
            if(prop == null)
                prop = type.GetProperty(StringTable.PropertyPathPrefix() + dbe);
            if(prop == null)
                return;
            foreach(var item in arr)
            {
                prop.SetValue(item, bbv);
            }
        }

        /// <summary>
        /// 获取选中的行.
        /// </summary>
        /// <returns></returns>
        public List<OwnedItem> GetCheckedRows()
        {
            var res = new List<OwnedItem>();
            // Enumerates the view, so the result follows the view's current order.
            foreach(OwnedItem item in CollectionView)
            {
                if(item.IsLoading)
                    res.Add(item);
            }
            return res;
        }

        /// <summary>
        /// 构建动态类型.
        /// </summary>
        /// <param name="nvp"></param>
        /// <returns></returns>
        private static Type BuildDynamicType(IEnumerable<DocumentOptions> nvp)
        {
            // Each call defines a new run-only assembly in memory. The emitted public type
            // implements DataObject, so its instances can stand in for the section's items.
            AssemblyName assemblyName = new AssemblyName(StringTable.DynamicAssemblyName());
            AssemblyBuilder assemblyBuilder = AssemblyBuilder.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.Run);
            ModuleBuilder moduleBuilder = assemblyBuilder.DefineDynamicModule(StringTable.DynamicModuleName());

            TypeBuilder typeBuilder = moduleBuilder.DefineType(StringTable.DynamicTypeName(), TypeAttributes.Public);
            typeBuilder.AddInterfaceImplementation(typeof(DataObject));

            // One property per DocumentOptions entry, in enumeration order.
            foreach(var item in nvp)
            {
                DefineProperty(typeBuilder, item);
            }

            Type enumItemType = typeBuilder.CreateType();
            return enumItemType;
        }

        /// <summary>
        /// 定义属性.
        /// </summary>
        /// <param name="typeBuilder"></param>
        /// <param name="ds"></param>
        private static void DefineProperty(TypeBuilder typeBuilder, DocumentOptions ds)
        {
            string propertyName = ds.Title;
            Type propertyType = typeof(object);
            // Locked entries become List<ElementId> properties, which the constructor then treats
            // as element-id sources. All other entries are typed object.
            if(ds.IsLocked)
                propertyType = typeof(List<ElementId>);

            // Private backing field named from a prefix and the lower-cased title. The getter and
            // setter below only load and store it.
            FieldBuilder fieldBuilder = typeBuilder.DefineField(StringTable.Text004() + propertyName.ToLower(), propertyType, FieldAttributes.Private);

            PropertyBuilder propertyBuilder = typeBuilder.DefineProperty(
                propertyName,
                System.Reflection.PropertyAttributes.HasDefault,
                propertyType,
                null
            );

            /// Define the getter method
            MethodBuilder getMethodBuilder = typeBuilder.DefineMethod(
                StringTable.GetterPrefix() + propertyName,
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig | MethodAttributes.Virtual,
                propertyType,
                Type.EmptyTypes
            );

            ILGenerator getIL = getMethodBuilder.GetILGenerator();
            // Getter IL: load this, load the field, return it.
            getIL.Emit(OpCodes.Ldarg_0);
            getIL.Emit(OpCodes.Ldfld, fieldBuilder);
            getIL.Emit(OpCodes.Ret);

            /// Define the setter method
            MethodBuilder setMethodBuilder = typeBuilder.DefineMethod(
                StringTable.SetterPrefix() + propertyName,
                MethodAttributes.Public | MethodAttributes.SpecialName | MethodAttributes.HideBySig | MethodAttributes.Virtual,
                null,
                new[] { propertyType }
            );

            ILGenerator setIL = setMethodBuilder.GetILGenerator();
            // Setter IL: load this and the incoming value, then store the value into the field.
            setIL.Emit(OpCodes.Ldarg_0);
            setIL.Emit(OpCodes.Ldarg_1);
            setIL.Emit(OpCodes.Stfld, fieldBuilder);
            setIL.Emit(OpCodes.Ret);

            /// Assign getter and setter to the property
            propertyBuilder.SetGetMethod(getMethodBuilder);
            propertyBuilder.SetSetMethod(setMethodBuilder);

            // Attaches a ToggleAttribute built from the inverted visible and enabled flags, using
            // the cached two-bool constructor.
            CustomAttributeBuilder attrBuilder = new CustomAttributeBuilder(toggleAttributeConstructor, new object[] { !ds.IsVisible, !ds.IsEnabled });
            propertyBuilder.SetCustomAttribute(attrBuilder);
        }

        /// <summary>
        /// 如果可行,数据转化为动态类型.
        /// </summary>
        /// <param name="de"></param>
        /// <returns></returns>
        private DataObject ConvertToDynamic(DataObject de)
        {
            // Only PropertyBag items are rebuilt. Other items are returned unchanged.
            if(de is PropertyBag hv)
            {
                var de1 = (DataObject)Activator.CreateInstance(itemType);
                foreach(var item in itemType.GetProperties())
                {
                    // Bag entries whose key matches no property are dropped, and properties with
                    // no entry keep their default.
                    if(hv.Properties.TryGetValue(item.Name, out var obj))
                    {
                        // A lone ElementId stored for a list-typed property is wrapped in a
                        // one-item list, so SetValue receives the type it needs.
                        if(item.PropertyType == typeof(List<ElementId>) && obj is ElementId eid)
                        {
                            obj = new List<ElementId>() { eid };
                        }
                        item.SetValue(de1, obj);
                    }
                }
                return de1;
            }
            else
            {
                return de;
            }
        }

        /// <summary>
        /// 配置.
        /// </summary>
        private void BuildElementIdMap()
        {
            elementIdsByItem = new Dictionary<DataObject, HashSet<ElementId>>();
            // fix1 holds single-id properties and fix2 holds collection properties, so each item
            // is read with the matching accumulation.
            List<PropertyInfo> fix1 = new List<PropertyInfo>();
            List<PropertyInfo> fix2 = new List<PropertyInfo>();
            foreach(var item in ElementIdProperties)
            {
                var p1 = itemType.GetProperty(item);
                if(p1.PropertyType == typeof(ElementId))
                    fix1.Add(p1);
                else if(typeof(IEnumerable<ElementId>).IsAssignableFrom(p1.PropertyType))
                    fix2.Add(p1);
            }
            foreach(var item in items)
            {
                var hs = new HashSet<ElementId>();
                foreach(var item1 in fix1)
                {
                    // Null values are skipped, so an item without ids still gets an empty set.
                    if(item1.GetValue(item) is ElementId eid1 && eid1 != null)
                        hs.Add(eid1);
                }
                foreach(var item2 in fix2)
                {
                    if(item2.GetValue(item) is IEnumerable<ElementId> eid2 && eid2 != null)
                        hs.UnionWith(eid2);
                }
                // Every item gets an entry, even an empty one, so the lookup by row Owner in
                // GetCheckedElementIds finds a key.
                elementIdsByItem[item] = hs;
            }
        }

        /// <summary>
        /// 分组参考.
        /// </summary>
        /// <param name="vlr"></param>
        private void InitGroupOptions(List<string> vlr)
        {
            // Hidden properties are excluded. The list is sorted before requested names are
            // appended, so appended entries stay after the sorted ones.
            GroupOptions = itemType.GetProperties()
                     .Where(l => !HiddenProperties.Contains(l.Name))
                     .Select(l => new NamedFlag() { Name = l.Name })
                     .OrderBy(l => l.Name)
                     .ToList();
            // IsVisible3 marks this entry as the no-grouping choice: RefreshGrouping adds no
            // description for it and UpdateSecondaryOptions keeps it.
            var no = new NamedFlag() { Name = StringTable.NoGroupName(), IsVisible3 = true };
            // Empty names are dropped first, so a list holding only empty names takes the else
            // branch.
            vlr = vlr?.Where(l => !string.IsNullOrEmpty(l))?.ToList();
            if(vlr != null && vlr.Count > 0)
            {
                foreach(var item in vlr)
                {
                    // Only names that are properties of itemType and groupable are appended. A
                    // name already present in the sorted list then appears twice.
                    if(itemType.GetProperty(item) != null && GroupableProperties.Contains(itemType.GetProperty(item).Name))
                    {
                        NamedFlag jc = new NamedFlag() { Name = item };
                        GroupOptions.Add(jc);
                    }
                }

                GroupOptions.Insert(0, no);
                // If the first requested name matches no option, the "no group" entry is used. If
                // a name appears twice, the first occurrence is used.
                var aex = GroupOptions.FirstOrDefault(l => l.Name == vlr[0]) ?? no;
                // Writing the field avoids the GroupIndex setter. Regrouping first happens when
                // SecondaryOptions is assigned below.
                groupIndex = GroupOptions.IndexOf(aex);
                // This assignment goes through the setter, which resets PropertyIndex and
                // regroups. UpdateSecondaryOptions then removes the primary's name and resets
                // again.
                SecondaryOptions = new List<NamedFlag>(GroupOptions);
                UpdateSecondaryOptions();
                if(vlr.Count > 1)
                {
                    // The second requested name is searched in the list that excludes the primary,
                    // so a name equal to the first, or absent, falls back to the first entry.
                    var aex1 = SecondaryOptions.FirstOrDefault(l => l.Name == vlr[1]) ?? SecondaryOptions[0];
                    propertyIndex = SecondaryOptions.IndexOf(aex1);
                }
                else
                {
                    propertyIndex = 0;
                }
            }
            else
            {
                GroupOptions.Insert(0, no);
                // With no requested names, both grouping levels start at the no-group entry.
                groupIndex = 0;
                SecondaryOptions = new List<NamedFlag>(GroupOptions);
                propertyIndex = 0;
            }
        }

        /// <summary>
        /// 分组缺省副分组规则.
        /// </summary>
        private void UpdateSecondaryOptions()
        {
            // Example: GroupOptions [no group, A, B] with groupIndex 1 gives [no group, B]. Every
            // entry named like the primary, including an appended duplicate, is removed.
            SecondaryOptions = GroupOptions.Where(l => l.IsVisible3 || l.Name != GroupOptions[groupIndex].Name).ToList();
        }

        /// <summary>
        /// 聚合视图刷新.
        /// </summary>
        private void RefreshGrouping()
        {
            // Both levels are rebuilt inside one deferred refresh. The primary is added first, so
            // it forms the outer grouping level.
            using(CollectionView.DeferRefresh())
            {
                CollectionView.GroupDescriptions.Clear();
                var dec = GroupOptions[groupIndex];
                var ded = SecondaryOptions[propertyIndex];
                if(!dec.IsVisible3)
                    CollectionView.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.PropertyPathPrefix() + dec.Name));
                if(!ded.IsVisible3)
                    CollectionView.GroupDescriptions.Add(new PropertyGroupDescription(StringTable.PropertyPathPrefix() + ded.Name));
            }
        }

        /// <summary>
        /// 导出样表.
        /// </summary>
        private void Export()
        {
            var fag = ListViewAndDialogExtensions.ShowSaveFileDialog(StringTable.ExportFileFilter());
            // An empty or whitespace path counts as a cancelled dialog, and nothing is exported.
            if(!string.IsNullOrWhiteSpace(fag))
            {
                try
                {
                    // The exporter takes the directory and the file name as separate values.
                    TableExporter fb1 = new TableExporter(new TextPair()
                    {
                        SecondaryText = Path.GetDirectoryName(fag),
                        PrimaryText = Path.GetFileName(fag)
                    });
                    var fb2 = new SessionOptions() { Label = Title };
                    // The exported table is built from the converted items and the groupable
                    // property names.
                    fb1.Export(ParameterChoices.ToPropertyTable(items, GroupableProperties, true), StringTable.Text010(), MatchMode.Wildcard, fb2);
                }
                catch(Exception ex)
                {
                    // Any export failure is shown in a Revit task dialog instead of propagating
                    // out of the command.
                    TaskDialog.Show(StringTable.ErrorTitle(), StringTable.ExportErrorPrefix() + ex.Message);
                }
            }
        }

        /// <summary>
        /// 显示命令.
        /// </summary>
        private void ShowInView()
        {
            var list = GetAvailableElementIds();
            // All is true for an empty list, so with nothing checked this branch runs and does
            // nothing. The else branch is reached only when at least one id is not a view.
            if(list.All(l => IsView(l)))
            {
                var doc = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
                foreach(var item in list)
                {
                    var view = doc.GetElement(item) as View;
                    // Each view is activated in turn, so the last one in the list stays active.
                    RevitApplication.Current.UiApplication.ActiveUIDocument.ActiveView = view;
                }
            }
            else if(list.Any())
            {
                var uidoc = RevitApplication.Current.UiApplication.ActiveUIDocument;
                // A list with any non-view element is zoomed to and then made the current
                // selection.
                uidoc.ShowElements(list);
                uidoc.Selection.SetElementIds(list);
            }
        }

        /// <summary>
        /// 高亮命令.
        /// </summary>
        private void Highlight()
        {
            var list = GetAvailableElementIds();
            if(list.Any())
            {
                RevitApplication.Current.HighlightElements(list);
            }
        }

        /// <summary>
        /// 专门用于获取当前可用的元素.
        /// </summary>
        /// <returns></returns>
        private List<ElementId> GetAvailableElementIds()
        {
            // Ids whose element is no longer found in the active document are dropped before any
            // Revit call.
            return GetCheckedElementIds()?.Where(l => RevitApplication.Current.UiApplication.ActiveUIDocument.Document.GetElement(l) != null)?.ToList();
        }

        /// <summary>
        /// 是否为视图.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        private bool IsView(ElementId id)
        {
            Document doc = RevitApplication.Current.UiApplication.ActiveUIDocument.Document;
            // An id with no element yields null, which is not a View.
            return doc.GetElement(id) is View;
        }

        /// <summary>
        /// Cached ToggleAttribute constructor taking two bools. As a static field, it is set when
        /// the type initializes, before DefineProperty can run.
        /// </summary>
        private static ConstructorInfo toggleAttributeConstructor = typeof(ToggleAttribute).GetConstructor(new Type[] { typeof(bool), typeof(bool) });
    }
}
