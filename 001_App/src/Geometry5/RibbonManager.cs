/*
 * Keeps the Revit ribbon in step with a list of handler bindings. Each binding gives a tab, a
 * panel and a target method, and the manager turns that method into a push button, a split-button
 * child or a combo box on that panel. The constructor loads the shared BindingCollection, empties
 * its list and replays every entry through ApplyBindings. ApplyBindings calls CreateRibbonItem,
 * which adds a fresh binding back for each item it newly creates. Created items are kept in
 * ribbonItems and watched through PropertyChanged, so later visibility changes add or remove
 * bindings. FileUtils reads and writes the collection, and each combo is filled by invoking the
 * method stored in its Tag.
 */
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;
using Autodesk.Windows;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Annotations5;
using App.FileExtensions;
using Catalog;
using Configuration;
using Diagnostics;
using ElementSelection;
using Reflection.Documentation;
using Resources;
using RevitHelpers;
using RibbonButton = Autodesk.Windows.RibbonButton;
using RibbonItem = Autodesk.Windows.RibbonItem;
using RibbonPanel = Autodesk.Revit.UI.RibbonPanel;

namespace Geometry5
{
    /// <summary>
    /// 存在于内存中的RibbonItem对象，与<see cref="BindingCollection"/>对应，程序的核心部分
    /// </summary>
    public class RibbonManager
    {
        /// <summary>
        /// 当前实例的唯一标识GUID，创建时生成，之后不再更改
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Guid instanceId = Guid.NewGuid();
        /// <summary>
        /// 当前的Revit应用程序
        /// </summary>
        private RevitApplication revitApplication;
        /// <inheritdoc cref="BindingCollection"/>
        private BindingCollection bindingCollection;
        /// <summary>
        /// 每个<see cref="Autodesk.Windows.RibbonItem"/>对象的默认图标
        /// </summary>
        private const string DefaultIconName = "DefaultIcon.png";
        /// <summary>
        /// UTC时间格式的最近一次修改时间
        /// </summary>
        private DateTime lastModified;
        /// <summary>
        /// 已添加到功能区上的所有项
        /// </summary>
        private HashSet<RibbonItem> ribbonItems = new HashSet<RibbonItem>();
        private Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();

        /// <summary>
        /// 程序入口构造函数，程序初始化
        /// </summary>
        internal RibbonManager()
        {
            // 初始化所有属性
            revitApplication = RevitApplication.Current;
            // Stamped in UTC here and again on each UpdateFromFile call.
            lastModified = DateTime.UtcNow;
            // The as cast leaves the field null if the helper returns another type. Its Bindings
            // list is the state that every later add, remove and save works on.
            bindingCollection = RevitUiExtensions.GetOrCreateCommandInstance(typeof(BindingCollection)) as BindingCollection;
            // The null-conditional call skips registration when PrimaryService is null.
            revitApplication.PrimaryService?.RegisterProvider(bindingCollection);

            // 收集需要显示方法并对<see cref="bindingCollection"/>属性添加或删除<see cref="HandlerBinding"/>对象
            InitializeBindings();
        }

        /// <inheritdoc cref="instanceId" />
        public Guid InstanceId => instanceId;

        /// <summary>
        /// 用于返回<see cref="ribbonItems"/>中所有可见的项，包含按钮（<see cref="RibbonButton"/>）和组合框（<see cref="RibbonCombo"/>）
        /// </summary>
        public IEnumerable<RibbonItem> EnumerateRibbonItems() 
        {
            // Hidden items stay in the set and are filtered out here, so lookups and removals only
            // ever see visible items.
            foreach (RibbonItem item in ribbonItems) 
            {
                if (item.IsVisible) yield return item;
            }
        }

        /// <summary>
        /// 根据方法<see cref="MethodInfo"/>信息返回对应的<see cref="RibbonItem"/>对象（<see cref="RibbonButton"/>或<see cref="RibbonCombo"/>）
        /// </summary>
        public RibbonItem FindRibbonItem(MethodInfo method)
        {
            // Compares the method recovered from each item with the given one using ==. The first
            // visible match wins, and the result is null when nothing matches.
            return EnumerateRibbonItems().FirstOrDefault(item => RibbonHelpers.GetCommandMethod(item) == method);
        }

        /// <summary>
        /// 根据方法<see cref="Func{TResult}"/>信息返回对应的<see cref="RibbonItem"/>对象（<see cref="RibbonButton"/>或<see cref="RibbonCombo"/>）
        /// </summary>
        public RibbonItem FindRibbonItem(Func<object> method)
        {
           // Only the delegate's Method is compared, so the delegate must wrap the very method the
           // ribbon item was built from.
           return  FindRibbonItem(method.Method);
        }

        /// <summary>
        /// 根据传入的方法信息<see cref="IEnumerable{MethodInfo}"/>创建多个<see cref="RibbonItem"/>（<see cref="RibbonButton"/>或<see cref="RibbonCombo"/>）
        /// </summary>
        public List<RibbonItem> CreateRibbonItems(IEnumerable<MethodInfo> methods, string tabName, string panelName)
        {
            // Items for which CreateRibbonItem returns null are skipped, so the list can be
            // shorter than the input and positions need not line up.
            List<RibbonItem> result = new List<RibbonItem>();
            foreach (MethodInfo method in methods) 
            {
                var item = CreateRibbonItem(method, tabName, panelName);
                if (item != null)
                    result.Add(item);
            }
            return result;
        }

        /// <summary>
        /// 根据页卡名和面板名，传入方法信息<see cref="MethodInfo"/>，对页面添加按钮<see cref="RibbonButton"/>或组合框<see cref="RibbonCombo"/>
        /// </summary>
        public RibbonItem CreateRibbonItem(MethodInfo method, string tabName, string panelName)
        {
            // 检查方法信息
            if (method == null) return null;
            // The checks run in order: empty tab, separator in tab, empty panel, separator in
            // panel. Only the first failure is shown, and it returns null without touching the
            // ribbon.
            if (string.IsNullOrWhiteSpace(tabName) == true)
            {
                TaskDialog.Show(StringTable.InputErrorTitle(), StringTable.EmptyTabNameMessage());
                return null;
            }
            // The same Text202 string joins tab, panel and method name into a combo's Id, so a
            // name containing it would make that Id ambiguous.
            if (tabName.Contains(StringTable.Text202()) == true)
            {
                TaskDialog.Show(StringTable.InputErrorTitle(), StringTable.InvalidTabNamePrefix() + tabName + StringTable.InvalidNameSuffix());
                return null;
            }
            if (string.IsNullOrWhiteSpace(panelName) == true)
            {
                TaskDialog.Show(StringTable.InputErrorTitle(), StringTable.EmptyPanelNameMessage());
                return null;
            }
            if (panelName.Contains(StringTable.Text202()) == true)
            {
                TaskDialog.Show(StringTable.PanelErrorTitle(), StringTable.InvalidPanelNamePrefix() + panelName + StringTable.InvalidNameSuffix());
                return null;
            }

            // 先增加或选取页卡
            RevitUiExtensions.GetOrCreateRibbonTab(revitApplication.ControlledApplication, tabName);

            // 增加按钮面板，如果存在该面板则后续加入在该面板，如果没有则增加面板。
            RibbonPanel panel = RevitUiExtensions.GetOrCreateRibbonPanel(revitApplication.ControlledApplication, tabName, panelName);

            // 增加按钮，已存在的按钮只重新显示。
            // 不可增加重复按钮。
            bool exists;
            RibbonItem item;
            // A TypeAttribute on the method selects a combo box. Any other method becomes a
            // button.
            if (method.GetCustomAttribute<TypeAttribute>() != null)
            {
                item = CreateCombo(method, tabName, panelName, out exists);
            }
            else
            {
                item = CreateButton(method, tabName, panelName, panel, out exists);
            }
            // 如果添加成功加入数据层级结构中
            if (exists == false && item != null)
            {
                // Only newly created items are registered. Re-showing an existing item adds no
                // second entry to the set, no second binding and no second handler.
                ribbonItems.Add(item);
                // The binding is built with the same ToItemInfo call that OnItemPropertyChanged
                // uses, so both produce comparable entries.
                bindingCollection.Bindings.Add(RibbonHelpers.ToItemInfo(item, false));
                item.PropertyChanged += OnItemPropertyChanged;
            }
            return item;
        }

        /// <summary>
        /// 批量删除多个页卡显示的方法<see cref="MethodInfo"/>
        /// </summary>
        public bool RemoveRibbonItems(IEnumerable<MethodInfo> methods)
        {
            bool result = true;
            foreach (MethodInfo method in methods) 
            {
                // The non-short-circuit &= still calls RemoveRibbonItem for every method. The
                // result is true only if every call returned true, and an empty input gives true.
                result &= RemoveRibbonItem(method);
            }
            return result;
        }

        /// <summary>
        /// 删除一个页卡显示的方法<see cref="MethodInfo"/>
        /// </summary>
        public bool RemoveRibbonItem(MethodInfo method)
        {
            // When no visible item matches, null is passed to DialogRegistry.RemoveItem, and its
            // return value becomes the result.
            return DialogRegistry.RemoveItem(EnumerateRibbonItems().FirstOrDefault(item => RibbonHelpers.GetCommandMethod(item) == method));
        }

        /// <summary>
        /// 修改显示功能区上的按钮
        /// </summary>
        public void UpdateFromFile(string fileName,bool clearExisting)
        {
           lastModified = DateTime.UtcNow;
           // Log output produced while the file is read is captured between BeginCapture and
           // EndCapture.
           Logger.BeginCapture(true,true,true);
           // Only the first object read is used. A null or empty read, or a first object of
           // another type, leaves config null, and nothing is applied.
           BindingCollection config = FileUtils.ReadObjects(fileName, true)?.FirstOrDefault() as BindingCollection;
           Logger.EndCapture();
            if(config!=null) ApplyConfig(config,clearExisting);
        }

        /// <summary>
        /// 将当前的结构信息<see cref="bindingCollection"/>保存到文件，<paramref name="fileName"/>表示存储的文件名称
        /// </summary>
        public void SaveConfig(string fileName)
        {
            // Writes the live collection as a one-element list, the same shape that UpdateFromFile
            // expects when it takes the first object.
            FileUtils.WriteObjects(new List<object>() { bindingCollection }, fileName, true, true);
        }
        
        /// <summary>
        /// 以传入配置文件<see cref="BindingCollection"/>更新功能区显示，无匹配功能则不显示
        /// </summary>
        private void ApplyConfig(BindingCollection config,bool clearExisting)
        {
            // With clearExisting, every visible item is removed before the new bindings are
            // applied. Otherwise the new items are added alongside the current ones.
            if (clearExisting)
            {
                foreach (var item in EnumerateRibbonItems())
                {
                    DialogRegistry.RemoveItem(item);
                }
            }
            // The entries are not copied directly. Each is replayed through CreateRibbonItem,
            // which adds bindings only for items it newly creates.
            ApplyBindings(config.Bindings);
        }

        /// <summary>
        /// 用于打开时查找面板中所有应该隐藏的功能和按钮隐藏
        /// </summary>
        private void InitializeBindings()
        {
            // 先取出现有配置并清空，再重新应用。
            List<HandlerBinding> bindings = bindingCollection.Bindings.ToList();
            // Emptying the list before the replay matters because each newly created item adds its
            // binding back. Without it, every start would duplicate the stored entries.
            bindingCollection.Bindings = new List<HandlerBinding>();

            // 遍历全部元素刷新一遍功能以执行隐藏。
            ApplyBindings(bindings);
        }

        /// <summary>
        /// 用于应用传入的配置文件集合<see cref="IEnumerable{T}"/>到功能区上
        /// </summary>
        private void ApplyBindings(IEnumerable<HandlerBinding> bindings)
        {
            // Problems are collected instead of stopping the loop, so one bad binding doesn't
            // block the rest and all are reported in a single dialog.
            List<NamedEntry> errors = new List<NamedEntry>();
            foreach (HandlerBinding binding in bindings)
            {
                try
                {
                    // A binding without a Target is reported using its Key, Label and Description
                    // and then skipped.
                    if (binding?.Target is null)
                    {
                        errors.Add(new NamedEntry() { Value = StringTable.MissingTargetPrefix() + binding.Key + StringTable.FieldSeparator() + binding.Label + StringTable.FieldSeparator() + binding.Description.Replace(StringTable.Text065(), StringTable.Text001()) + StringTable.GetCachedText627() });
                        continue;
                    }
                    // The stored Target must be identical to one of the methods GetCommandMethods
                    // returns. Otherwise the binding is reported as not found.
                    var method = RibbonHelpers.GetCommandMethods().FirstOrDefault(m => m == binding.Target);
                    if (method == null)
                    {
                        errors.Add(new NamedEntry() { Value = StringTable.MethodNotFoundPrefix() + binding.Key + StringTable.FieldSeparator() + binding.Label + StringTable.FieldSeparator() + binding.Description.Replace(StringTable.Text065(), StringTable.Text001()) + StringTable.GetCachedText627() });
                        continue;
                    }
                    var item = CreateRibbonItem(method, binding.Key, binding.Label);
                    // A stored Description that differs from the new item's Text means the caption
                    // changed. The report lists both the old and the new caption.
                    if (binding.Description != item.Text) errors.Add(new NamedEntry() { Value = StringTable.MethodNotFoundPrefix() + binding.Key + StringTable.FieldSeparator() + binding.Label + StringTable.FieldSeparator() + binding.Description.Replace(StringTable.Text065(), StringTable.Text001()) + StringTable.RenamedSeparator() + item.Text.Replace(StringTable.Text065(), StringTable.Text001()) + StringTable.Text166() });
                }
                catch (Exception exception)
                {
                    // An exception from one binding becomes a report line, and the loop moves on
                    // to the next binding.
                    errors.Add(new NamedEntry() { Value = StringTable.ErrorPrefix() + exception.Message });
                }
            }
            if (errors.Count != 0)
            {
                EntryGroup<NamedEntry> group = new EntryGroup<NamedEntry>() { Entries = errors, Prefix = StringTable.ReportPrefix() };
                // The report opens as a modal SelectionWindow owned by the Revit window. It
                // appears only when at least one error was collected.
                SelectionWindow window = new SelectionWindow(group, null, null, false, VirtualizationMode.Recycling, null, false);
                DialogRegistry.SetRevitOwner(window);
                window.ShowDialog();
            }
        }

        /// <summary>
        /// 创建功能区下拉框（组合框）
        /// </summary>
        private RibbonItem CreateCombo(MethodInfo method, string tabName, string panelName,out bool exists)
        {
            // Set up front so that every return path, including the null returns, leaves the out
            // value defined.
            exists = false;
            string fullName = RevitExtensions2.GetMethodFullName(method);
            // The lookup uses tab, panel and the method's full name, the same full name later
            // given to a new combo as its Name.
            RibbonCombo combo = RibbonHelpers.FindRibbonItem(tabName, panelName, fullName) as RibbonCombo;
            if (combo != null)
            {
                // Re-showing a combo also re-shows and enables its parent item, so a hidden
                // container can't keep it out of sight. exists is set true, so the caller doesn't
                // register it again.
                var parent = RibbonHelpers.FindParentItem(combo);
                combo.IsVisible = true;
                combo.IsEnabled = true;
                parent.IsVisible = true;
                parent.IsEnabled = true;
                exists = true;
                return combo;
            }
            var caption = RevitExtensions2.GetMethodCaption(method, 0);
            var ribbonPanel = RibbonHelpers.FindRibbonPanel(tabName, panelName);
            // Without a matching panel it returns null with exists still false, so
            // CreateRibbonItem registers nothing.
            if (ribbonPanel == null) return null;
            // 给顶部添加Label
            RibbonRowPanel rowPanel = new RibbonRowPanel();
            // The label gets the caption wrapped in two StringTable texts. The row break after it
            // puts the combo on its own row below the label.
            RibbonLabel label = new RibbonLabel() { Text = StringTable.Text001() + caption + StringTable.Text312(), Name = caption };
            rowPanel.Items.Add(label);
            rowPanel.Items.Add(new RibbonRowBreak());

            // Tag holds the MethodInfo that RefreshCombo invokes to fill the list. The Id joins
            // tab, panel and full name.
            combo = new RibbonCombo()
            {
                Name = fullName,
                Text = caption,
                Id = tabName + StringTable.Text202() + panelName + StringTable.Text202() + fullName,
                Tag = method,
            };
            rowPanel.Items.Add(combo);
            ribbonPanel.Source.Items.Add(rowPanel);
            // Filled immediately, so the combo has entries before any event fires.
            RefreshCombo(combo);
            var attribute = method.GetCustomAttribute<TypeAttribute>();
            // 刷新事件
            if (attribute.TargetType != null)
            {
                // When the attribute has a TargetType, the combo is refilled after each executed
                // command.
                RevitApplication.Current.CommandExecuted += (sender, args) => RefreshCombo(combo);
            }
            if (attribute.IsRequired)
            {
                // When IsRequired is set, the combo is refilled on document change, open, close
                // and create events.
                EventHandler<DocumentChangedEventArgs> changedHandler = (sender, args) => RefreshCombo(combo);
                EventHandler<DocumentOpenedEventArgs> openedHandler = (sender, args) => RefreshCombo(combo);
                EventHandler<DocumentClosedEventArgs> closedHandler = (sender, args) => RefreshCombo(combo);
                EventHandler<DocumentCreatedEventArgs> createdHandler = (sender, args) => RefreshCombo(combo);
                RevitApplication.Current.UiApplication.Application.DocumentChanged += changedHandler;
                RevitApplication.Current.UiApplication.Application.DocumentOpened += openedHandler;
                RevitApplication.Current.UiApplication.Application.DocumentClosed += closedHandler;
                RevitApplication.Current.UiApplication.Application.DocumentCreated += createdHandler;
            }

            // Watching Current lets OnComboPropertyChanged refill the list when the selection
            // changes.
            combo.PropertyChanged += OnComboPropertyChanged;
            // The combo's tooltip is the method's documentation text.
            combo.ToolTip = ReflectionHelpers.GetMemberDocumentation(method, true);
            return combo;
        }

        /// <summary>
        /// 功能区组合框（组合框）显示更新
        /// </summary>
        private void RefreshCombo(RibbonCombo combo)
        {
            // Hidden combos are not refilled. They catch up on their next refresh while visible.
            if (combo.IsVisible == false) return;
            // The previous selection is remembered before Clear so it can be restored by name.
            var lastCurrent = combo.Current as RibbonItem;
            combo.Items.Clear();
            // Invoke with a null target and no arguments needs a static, parameterless method. Any
            // result that isn't an IDictionary is logged as a warning, and the combo is left
            // empty.
            IDictionary dictionary = (combo.Tag as MethodInfo)?.Invoke(null, new object[] { }) as IDictionary;
            if (dictionary == null)
            {
                Logger.Warn(StringTable.NotDictionaryMessage());
                return;
            }
            // Enumerating a non-generic IDictionary yields DictionaryEntry values, and dynamic
            // reads their Key and Value. A null key gives an item with a null Name and Text.
            foreach (dynamic entry in dictionary)
            {
                string name = entry.Key?.ToString();
                RibbonItem item = new RibbonItem()
                {
                    Name = name,
                    Text = name,
                    Tag = entry.Value,
                };
                combo.Items.Add(item);
            }
            // The selection is restored by matching Name. If the old name disappeared, Current
            // becomes null. For example, old "A" with new keys "A" and "B" selects "A" again.
            if(lastCurrent!=null)
            combo.Current = combo.Items.FirstOrDefault((obj) => (obj as RibbonItem).Name == lastCurrent.Name);
        }

        /// <summary>
        /// 功能区组合框（组合框）更新事件
        /// </summary>
        private void OnComboPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // RefreshCombo assigns combo.Current, which raises this same property change.
            // Detaching the handler first stops that from re-entering here, and finally
            // re-attaches it even if the refresh throws.
            if (sender is RibbonCombo combo && args.PropertyName == StringTable.CurrentPropertyName())
            {
                combo.PropertyChanged -= OnComboPropertyChanged;
                try
                {
                    RefreshCombo(combo);
                }
                finally
                {
                    combo.PropertyChanged += OnComboPropertyChanged;
                }
            }
        }
        
        /// <summary>
        /// 用于实时更新功能区上的显示方法以及隐藏实现控制，数据部分，数据绑定，更新<see cref="bindingCollection"/>属性
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Reacts to the same property name that the combo handler uses.
            if (sender is RibbonItem item && args.PropertyName == StringTable.CurrentPropertyName())
            {
                // The entry is rebuilt with the same ToItemInfo call used at creation, so its
                // Target, Key and Label can be matched.
                var info = RibbonHelpers.ToItemInfo(item, false);
                // 如果更改而且可见。
                if (item.IsVisible)
                    bindingCollection.Bindings.Add(info);
                else
                {
                    // Matches on Target, Key and Label, and only the first match is removed.
                    // Nothing happens when index is -1.
                    int index = bindingCollection.Bindings.FindIndex(binding => binding.Target.Equals(info.Target) && binding.Key == info.Key && binding.Label == info.Label);
                    if (index != -1)
                        bindingCollection.Bindings.RemoveAt(index);
                }

            }
        }


        /// <summary>
        /// 创建功能区按钮（<see cref="RibbonButton"/>）
        /// </summary>
        private RibbonItem CreateButton(MethodInfo method, string tabName, string panelName, RibbonPanel panel, out bool exists)
        {
            // 查找是否已存在该按钮
            exists = false;
            string fullName = RevitExtensions2.GetMethodFullName(method);
            // An existing AdWindows button under this tab, panel and full name is re-shown instead
            // of building another.
            RibbonButton button = RibbonHelpers.FindRibbonItem(tabName, panelName, fullName) as RibbonButton;
            if (button != null)
            {
                button.IsEnabled = true;
                button.IsVisible = true;
                // The DescriptionAttribute3 text names the split button that holds this button.
                // That split button is re-shown too, so the child isn't left inside a hidden
                // parent.
                var splitName = method.GetCustomAttribute<DescriptionAttribute3>()?.Text;
                if (string.IsNullOrWhiteSpace(splitName) == false)
                {
                    // 控制父类按钮显示
                    var splitButton = RibbonHelpers.FindRibbonItem(tabName, panelName, splitName) as RibbonSplitButton;
                    if (splitButton != null)
                    {
                        splitButton.IsEnabled = true;
                        splitButton.IsVisible = true;
                    }
                }
                // Reporting exists stops CreateRibbonItem from registering the button a second
                // time.
                exists = true;
                return button;
            }

            // 如果是子类按钮，判断是否有相应的下拉组合面板，没有则增加一个，如果有则增加对应的名称
            var description = method.GetCustomAttribute<DescriptionAttribute3>();
            PushButton pushButton;
            if (description != null)
            {
                string splitName = description.Text;
                // The split button is looked up by Name on the Revit API panel and added when
                // missing. Its internal name and its text are both splitName.
                SplitButton split = panel.GetItems().FirstOrDefault(item => item is SplitButton && item.Name == splitName) as SplitButton;
                if (split == null)
                {
                    SplitButtonData splitData = new SplitButtonData(splitName, splitName);
                    split = panel.AddItem(splitData) as SplitButton;
                }
                split.Enabled = true;
                split.Visible = true;
                RibbonSplitButton ribbonSplit = RibbonHelpers.FindRibbonItem(tabName, panelName, splitName) as RibbonSplitButton;
                // If the AdWindows counterpart of the split button isn't found, it returns null
                // before the push button is added.
                if (ribbonSplit == null) return null;
                ribbonSplit.ListStyle = RibbonSplitButtonListStyle.List;
                // The PushButtonData uses fullName as its internal name, so the later lookup by
                // fullName finds it. Every button points at this assembly and the
                // InvokeRibbonCommand class string built by ToDisplayString.
                pushButton = split.AddPushButton(new PushButtonData(fullName, RevitExtensions2.GetMethodCaption(method, true), Assembly.GetExecutingAssembly().Location, MemberExtensions.ToDisplayString(typeof(InvokeRibbonCommand), true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243())));
            }
            else
                pushButton = panel.AddItem(new PushButtonData(fullName, RevitExtensions2.GetMethodCaption(method, true), Assembly.GetExecutingAssembly().Location, MemberExtensions.ToDisplayString(typeof(InvokeRibbonCommand), true, false, StringTable.Text242(), StringTable.Text238(), StringTable.Text243()))) as PushButton;
            // 获取相应的RibBonButton。
             button = RibbonHelpers.FindRibbonItem(tabName, panelName, fullName) as RibbonButton;
            // The Revit API button has an AdWindows RibbonButton counterpart, and that counterpart
            // is needed to replace the command. If it can't be found, null is returned.
            if (button == null) return null;
            // 获取单按钮按下命令。
            var template = RevitApplication.Current.EnsureRibbonButton(method, true);
            // 进行重新绑定。
            button.CommandHandler = new RibbonCommand();
            // The handler is replaced with RibbonCommand. Its parameter carries the method, its
            // caption, the panel name taken from the EnsureRibbonButton template, and this
            // manager's InstanceId.
            button.CommandParameter = new RibbonCommandParameter(
                method
                , RevitExtensions2.GetMethodCaption(method, 0)
                , ((RibbonCommandParameter)template.CommandParameter).PanelName
                , InstanceId
           );
            // 声明外观
            var toolTip = RevitExtensions2.GetMethodHint(method);
            var documentation = ReflectionHelpers.GetMemberDocumentation(method, true);
            // With no hint, the documentation becomes the tooltip and the long description falls
            // back. For example, hint "" and docs "X" give tooltip "X" and the default
            // description. When both are empty, both defaults are used.
            if (string.IsNullOrWhiteSpace(toolTip)) { toolTip = documentation; documentation = null; }
            if (string.IsNullOrWhiteSpace(toolTip)) toolTip = StringTable.DefaultToolTip();
            if (string.IsNullOrWhiteSpace(documentation)) documentation = StringTable.DefaultDescription();
            pushButton.ToolTip = toolTip;
            // The long description always ends with a label and the full method name.
            pushButton.LongDescription = documentation + StringTable.CommandNameLabel() + fullName;
            // 声明图标
            var iconName = RevitExtensions2.GetMethodGroup(method);
            // The icon file name comes from the method's group. An empty group, or a file missing
            // from IconFolder, falls back to the default icon file.
            if (string.IsNullOrWhiteSpace(iconName)) iconName = StringTable.DefaultIconFile();
            var iconPath = Path.Combine(revitApplication.IconFolder, iconName);
            Uri imageUri;
            if (File.Exists(iconPath))
                imageUri = new Uri(iconPath);
            else
                imageUri = new Uri(Path.Combine(revitApplication.IconFolder, StringTable.DefaultIconFile()));
            var image = new BitmapImage(imageUri);
            pushButton.LargeImage = image;
            // The small image is the large one resized to 16 by 16.
            pushButton.Image = GeneralExtensions.ResizeImage(image, 16, 16);
            // 设置工具提示图片
            var toolTipImageName = RevitExtensions2.GetMethodRemark(method);
            // The tooltip image is set only when the remark names a file that exists in
            // IconFolder. Otherwise the tooltip has no image.
            if (!string.IsNullOrWhiteSpace(toolTipImageName))
            {
                string toolTipImagePath = Path.Combine(revitApplication.IconFolder, toolTipImageName);
                if (File.Exists(toolTipImagePath))
                {
                    imageUri = new Uri(toolTipImagePath);
                    image = new BitmapImage(imageUri);
                    pushButton.ToolTipImage = image;
                }
            }
            // 注册快捷键
            RegisterShortcut(button, tabName, panelName);
            return button;
        }

        /// <summary>
        /// 达到可以自定义快捷键的效果
        /// </summary>
        private void RegisterShortcut(RibbonButton button, string tabName, string panelName)
        {
            // Declared as null first so the lambda can refer to itself when it detaches from
            // Idling.
            EventHandler<IdlingEventArgs> idlingHandler = null;
            idlingHandler = (sender, idlingEventArgs) =>
            {
                // The shortcut entry is added only when the button's Id isn't already registered,
                // so a repeated call adds nothing.
                if (UIFramework.ShortcutsHelper.Commands.ContainsKey(button.Id) == false)
                {
                    var shortcut = new global::UIFrameworkServices.ShortcutItem()
                    {
                        // The command name is read from the button's
                        // RibbonCommandParameter.TabName. The command path joins tab and panel
                        // with Text243.
                        CommandName = ((RibbonCommandParameter)button.CommandParameter).TabName,
                        CommandId = button.Id,
                        CommandPaths = tabName + StringTable.Text243() + panelName,
                        ShortcutType = global::UIFrameworkServices.StType.ExternalCommands,
                    };
                    // 给创建按钮设置快捷键。
                    UIFramework.ShortcutsHelper.Commands.Add(button.Id, shortcut);
                    // 给快捷键选项卡增加筛选类别。
                    var filter = tabName + StringTable.ShortcutFilterSuffix();
                    // The filter for this tab is added only once, however many buttons share the
                    // tab.
                    if (!UIFramework.ShortcutsHelper.ShortcutFilter.Contains(filter))
                        UIFramework.ShortcutsHelper.ShortcutFilter.Add(filter);
                }
                // The handler detaches after its first run, so the registration happens once, at
                // the next Idling event.
                RevitApplication.Current.ControlledApplication.Idling -= idlingHandler;
            };
            RevitApplication.Current.ControlledApplication.Idling += idlingHandler;
        }
    }
}
