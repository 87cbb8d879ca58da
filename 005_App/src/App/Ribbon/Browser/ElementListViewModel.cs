using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Dynamic;
using System.Linq;
using System.Windows.Data;
using System.Windows.Input;
using Autodesk.Revit.DB;
using App.Collections;
using App.FormHelpers;
using App.Strings;
using RevitExtensions;
using RevitToolsCore;
using x24566c21d4b81933;

namespace App.Ribbon.Browser;

///<summary> ViewModel для отображения списка элементов </summary>
public class ElementListViewModel : ViewModelBase {
    private RangeObservableCollection<TableRowItem> _projectPhases;
    private List<Element> _selectedElements;
    private ICollectionView _filteredElements;
    private ObservableCollection<object> _elementsData;
    private int _currentElements;
    private bool _ignoreLocked;
    private Dictionary<long, HashSet<long>> linkIdCache;

    /// <summary> Исходный список строк </summary>
    public RangeObservableCollection<TableRowItem> Items { 
        get => _projectPhases;
        set => this.x7cdfa58fb3f329a1(ref _projectPhases, value, StringTable.awR());
    }
    ///<summary> Отмеченные элементы </summary>
    public List<Element> SelectedElements {
        get => _selectedElements;
        private set => this.x7cdfa58fb3f329a1(ref _selectedElements, value, StringTable.awr());
    }
    ///<summary> Представление списка строк </summary>
    public ICollectionView ItemsView { 
        get => _filteredElements;
        private set => this.x7cdfa58fb3f329a1(ref _filteredElements, value, StringTable.awS());
    }
    ///<summary> Коллекция строк для отображения </summary>
    public ObservableCollection<object> ObservableItems { 
        get => _elementsData;
        private set => this.x7cdfa58fb3f329a1(ref _elementsData, value, StringTable.aws());
    }
    ///<summary> Флаг отбора элементов, видимых на активном виде </summary>
    public bool FilterEnabled { 
        get => _ignoreLocked;
        set => this.x7cdfa58fb3f329a1(ref _ignoreLocked, value, StringTable.awT());
    }

    /// <summary>
    /// Количество отмеченных элементов
    /// </summary>
    public int ItemCount { 
        get => _currentElements;
        private set => this.x7cdfa58fb3f329a1(ref _currentElements, value, StringTable.awt());
    }
    ///<summary> Команда изменения значения в колонке CheckBox </summary>
    public ICommand RefreshCommand { get; set; }
    /// <summary> Команда отметки всех элементов </summary>
    public ICommand SelectAllCommand { get; set; }

    /// <summary> Команда снятия отметки со всех элементов </summary>
    public ICommand ClearSelectionCommand { get; set; }
    ///<summary> Конструктор </summary>
    ///<param name="projectPhases">Список строк</param>
    public ElementListViewModel(RangeObservableCollection<TableRowItem> projectPhases) {
        _elementsData = new ObservableCollection<object>();
        _currentElements = 0;
        linkIdCache = new Dictionary<long, HashSet<long>>();
        Items = projectPhases;
        
        Items.CollectionChanged += OnItemsCollectionChanged;
        
        //Изменение значения колонки CheckBox в выбранном списке элементов
        RefreshCommand = new DelegateCommand(OnRowCheckChanged, static _ => true);
        
        //Отметка всех элементов
        SelectAllCommand = new DelegateCommand(SelectAll);
        
        //Снятие отметки со всех элементов
        ClearSelectionCommand = new DelegateCommand(ClearSelection);
    }
    
    /// <summary> Обновляет список элементов и представлений </summary>
    public void RebuildItems() {
        // An empty source still resets the view, so the grid stops showing rows from the previous
        // list.
        if (!Items.Any()) {
            ObservableItems.Clear();
            ItemsView = CollectionViewSource.GetDefaultView(ObservableItems);
            return;
        }
        foreach (var phase in Items)
            MergeBaseParameters(phase);
        
        var filteredDict = Items;
        
        // Filtering by the active view works on a new collection, so Items itself is never
        // reduced.
        if (FilterEnabled)
            filteredDict = FilterByActiveView(filteredDict);
        
        ObservableItems = CreateRows(filteredDict.ToList());
        ItemsView = CollectionViewSource.GetDefaultView(ObservableItems);
    }
    
    /// <summary> Обновляет список выбранных элементов </summary>
    public void UpdateSelectedElements() {
        // The collection view is preferred when it exists so that only the rows it exposes are
        // collected.
        if (ItemsView != null) {
            SelectedElements = CollectSelectedElements(ItemsView);
        } else {
            SelectedElements = CollectSelectedElements(ObservableItems);
        }
    }
    
    /// <summary> Преобразует отмеченные строки в список элементов </summary>
    private List<Element> CollectSelectedElements(IEnumerable d) {
        List<Element> selected = new();
        
        foreach (var data in d) {
            var dictData = (IDictionary<string, object>)data;
            
            // The check-mark field is read through its text form, so any stored value whose text
            // is not "True" or "False" makes bool.Parse throw.
            if (!bool.Parse(dictData[StringTable.CachedString707()].ToString()!)) 
                continue;
            
            // The id text is parsed as an int and then matched against the long Start value of
            // each row.
            int uniqueId = int.Parse((dictData[StringTable.awU()] as ParameterRow)?.Text);
            // Rows are matched against all of Items, so checked rows whose element has no source
            // row are skipped.
            TableRowItem? source = Items.FirstOrDefault(x => x.Start == uniqueId
                && x.Entries2.Any(p => ReferenceEquals(p, dictData[StringTable.awU()])));
            
            if (source is not null) 
                selected.Add(ElementService.x29097e5ff5c1dcc1(source));
        }
        
        return selected;
    }
    
    /// <summary> Обработчик изменения исходного списка </summary>
    private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
        // Checks are cleared on the old rows before they are replaced, so ItemCount is
        // recalculated before the rebuild.
        ClearSelection();
        RebuildItems();
    }
    
    /// <summary> Фильтрует элементы, видимые только на активном виде </summary>
    private RangeObservableCollection<TableRowItem> FilterByActiveView(RangeObservableCollection<TableRowItem> a) {
        Document doc = KnownValues.ConstantGroup.cTK.ActiveUIDocument.Document;
        RangeObservableCollection<TableRowItem> filtred = new();
        linkIdCache.Clear();
        
        // Rows are grouped by End so that the set of visible ids is built only once for each host
        // or link.
        Dictionary<long, TableRowItem[]> byRev = a.GroupBy(x => x.End)
            .ToDictionary(x => x.Key, x => x.ToArray());
        
        foreach (KeyValuePair<long, TableRowItem[]> p in byRev) {
            long rev = p.Key;
            HashSet<long> visible = GetVisibleElementIds(doc, rev);
            
            foreach (TableRowItem phase in p.Value)
                if (visible.Contains(phase.Start))
                    filtred.Add(phase);
        }
        
        return filtred;
    }
    
    /// <summary> Собирает ID элементов, видимых на активном виде </summary>
    private HashSet<long> GetVisibleElementIds(Document a, long revitLinkId) {
        // Cached results are returned without querying the model again; the cache is cleared at
        // the start of each filtering pass, so a change of active view is picked up.
        if (linkIdCache.ContainsKey(revitLinkId))
            return linkIdCache[revitLinkId];

        HashSet<long> result = new();
        
        // The key -1 stands for the host document, whose elements are collected from its active
        // view with element types left out.
        if (revitLinkId == -1L) {
            result = new FilteredElementCollector(a, a.ActiveView.Id)
                .WhereElementIsNotElementType()
                .Select(e => ElementExtensions2.ToLongId(e.Id))
                .ToHashSet();
        }
        else {
            //Получение Revit-файла по идентификатору
            RevitLinkInstance rLI = a.GetElement(ElementBuilders.ToElementId(revitLinkId)) as RevitLinkInstance;
            //Элементы связанного файла в пределах активного вида
            IEnumerable<ElementId> collection = ElementExtensions2.GetElementIdsInLinkedVolume(a.ActiveView, rLI, null);
            
            // A null result from the linked-volume query leaves an empty set, so none of the rows
            // for that link pass the filter.
            if (collection != null) 
                result = collection.Select(e => ElementExtensions2.ToLongId(e)).ToHashSet();
        }
        
        // Empty sets are cached as well, so a link that returns nothing is not queried again.
        linkIdCache[revitLinkId] = result;
        return result;
    }
    
    /// <summary> Дополняет параметры строки базовыми параметрами элемента </summary>
    private void MergeBaseParameters(TableRowItem a) {
        var baseData = CreateBaseParameters(ElementService.x29097e5ff5c1dcc1(a));
        // Base parameters take precedence, and existing entries whose Key2 matches one of them are
        // dropped; for example, base keys A and B combined with existing A and C give A, B, C.
        var usedParam = new HashSet<string>(baseData.Select(p => p.Key2));
        foreach (var param in a.Entries2) {
            if (!usedParam.Contains(param.Key2))
                baseData.Add(param);
        }
        // This replaces Entries2 on the source row, so later rebuilds merge again into a list that
        // already starts with the base parameters.
        a.Entries2 = baseData;
    }
    
    /// <summary> Создает базовые параметры элемента для фильтрации </summary>
    private List<ParameterRow> CreateBaseParameters(Element a) {
        return new List<ParameterRow> {
            new ParameterRow {
                Key2 = CommandCatalog.x29793a43fac9e3a2(StringTable.Yc())?.Tooltip,
                Text = ElementExtensions2.ToLongId(a.Id).ToString(),
                Value79 = ElementExtensions2.ToLongId(a.Id)
            },
            new ParameterRow {
                Key2 = CommandCatalog.x29793a43fac9e3a2(StringTable.We())?.Tooltip,
                Text = a.Category?.Name,
            },
            new ParameterRow {
                Key2 = CommandCatalog.x29793a43fac9e3a2(StringTable.YD())?.Tooltip,
                Text = (a as FamilyInstance)?.Symbol.FamilyName ?? ElementExtensions2.GetStringParameter(a, StringTable.YD()),
            },
            new ParameterRow {
                Key2 = CommandCatalog.x29793a43fac9e3a2(StringTable.Text282())?.Tooltip,
                Text = a.Name,
            },
        };
    }
    
    /// <summary> Создает ObservableCollection для отображения данных в DataGrid </summary>
    private ObservableCollection<object> CreateRows(List<TableRowItem> a) {
        var result = new ObservableCollection<object>();
        
        foreach (var phase in a) {
            IDictionary<string, object> expandoObj = new ExpandoObject();
            foreach (var param in phase.Entries2)
            {
                var key = param.SortKey;
                // Only the first parameter for each SortKey is kept, because ExpandoObject does
                // not allow the same key to be added twice.
                if (!expandoObj.ContainsKey(key))
                    expandoObj.Add(key, param);
            }
            
            // The check-mark and the second flag are added after the parameters, so a parameter
            // whose SortKey equals either of these keys makes Add throw.
            expandoObj.Add(StringTable.CachedString707(), phase.cxv);
            expandoObj.Add(StringTable.CachedString708(), phase.cxV);
            result.Add(expandoObj);
        }
        
        return result;
    }
    
    /// <summary> Обработчик изменения отметки в строке </summary>
    private void OnRowCheckChanged(object parameter) {
        UpdateItemCount();
    }
    
    /// <summary> Отмечает все элементы </summary>
    private void SelectAll() {
        foreach (var element in ObservableItems)
        {
            ((IDictionary<string, object>)element)[StringTable.CachedString707()] = true;
        }
        UpdateItemCount();
    }
    
    /// <summary> Снимает отметку со всех элементов </summary>
    private void ClearSelection() {
        foreach (var element in ObservableItems)
        {
            ((IDictionary<string, object>)element)[StringTable.CachedString707()] = false;
        }
        UpdateItemCount();
    }
    /// <summary> Обновляет количество отмеченных элементов </summary>
    private void UpdateItemCount() {
        // The count uses the same source as UpdateSelectedElements, so the shown number agrees
        // with the elements that are returned.
        ItemCount = ItemsView != null
            ? ItemsView.Cast<object>().Count(x => (bool)((IDictionary<string, object>)x)[StringTable.CachedString707()])
            : ObservableItems.Count(x => (bool)((IDictionary<string, object>)x)[StringTable.CachedString707()]);
    }
}
