/*
 * Revit external application that, on startup, builds its ribbon tabs, panels and buttons, creates
 * its service objects, and routes work into the Revit API context. A ribbon click carries a
 * RibbonCommandParameter. ExecuteCommand stores that parameter in pendingCommand for the length of
 * the call and fires a Revit external command, either the button named by PanelName or the hidden
 * default button. ExecutePendingCommand reads the stored parameter, invokes its method, and defers
 * message display and the CommandExecuted event to Idling. QueueMethod and HighlightElements hand
 * work to handlers through ExternalEvent. OnStartup has to build the tools panel before the
 * default button, because EnsureRibbonButton adds to toolsPlacePanel and searches workSetPanel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Events;

namespace Geometry5
{
    /// <summary>
    /// Внешнее приложение Ревит: кнопки ленты и выполнение методов в контексте Ревит API
    /// </summary>
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class RevitApplication : IExternalApplication
    {
        /// <summary>
        /// Set by OnStartup and returned by Current, so it is null until Revit has started the
        /// application; ExecutePendingCommand reaches TransactionGuard through it.
        /// </summary>
        private static RevitApplication selfHandle;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UIControlledApplication application;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private UIApplication uiApplication;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PaneRegistry paneRegistry;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AddInLoader addInLoader;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private RibbonManager ribbonManager;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ParameterCache parameterCache;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private DockablePaneController paneController;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string storagePath;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ProgressTracker progressTracker;

        /// <summary>
        /// Non-null only while ExecuteCommand is running. It doubles as a reentrancy guard: a
        /// second ExecuteCommand during that time returns without doing anything.
        /// </summary>
        private RibbonCommandParameter pendingCommand;

        /// <summary>
        /// Bound to commandDispatcher in OnStartup; QueueMethod enqueues into the dispatcher and
        /// then raises this event.
        /// </summary>
        private ExternalEvent methodInvoker;

        private ExternalCommandDispatcher commandDispatcher;

        /// <summary>
        /// Bound to workSetChanger; HighlightElements sets its ElementIds and then raises it.
        /// </summary>
        private ExternalEvent workSetChangerEvent;

        private ElementSelectionHandler workSetChanger;

        /// <summary>
        /// Hidden button built by CreateDefaultButton; ExecuteCommand fires its Id for every
        /// command that is not an external-command method.
        /// </summary>
        private Autodesk.Windows.RibbonButton defaultButton;

        /// <summary>
        /// API-level panel that receives new buttons; workSetPanel below is the same tab and panel
        /// found in the Autodesk.Windows ribbon.
        /// </summary>
        private RibbonPanel toolsPlacePanel;

        private Autodesk.Windows.RibbonPanel workSetPanel;

        /// <summary>
        /// Found by name in CreateMessageTab; ShowMessageTab and HideMessageTab toggle its
        /// visibility.
        /// </summary>
        private Autodesk.Windows.RibbonTab bhomContextualTab;

        private const string tabHeaderName = "BHoM";

        private const string toolsPanelName = "Tools";

        private const string toolsPanelTabId = "Hidden";

        /// <summary>
        /// Null before OnStartup has run.
        /// </summary>
        public static RevitApplication Current
        {
            get
            {
                return selfHandle;
            }
        }

        public UIControlledApplication ControlledApplication
        {
            get
            {
                return this.application;
            }
            private set
            {
                this.application = value;
            }
        }

        public UIApplication UiApplication
        {
            get
            {
                return this.uiApplication;
            }
            private set
            {
                this.uiApplication = value;
            }
        }

        public PaneRegistry PrimaryService
        {
            get
            {
                return this.paneRegistry;
            }
            private set
            {
                this.paneRegistry = value;
            }
        }

        public AddInLoader SecondaryService
        {
            get
            {
                return this.addInLoader;
            }
            private set
            {
                this.addInLoader = value;
            }
        }

        /// <summary>
        /// Holds the RibbonManager; IsRibbonManagerCommand compares its InstanceId with a command's
        /// Id.
        /// </summary>
        public RibbonManager ElementCacheService
        {
            get
            {
                return this.ribbonManager;
            }
            private set
            {
                this.ribbonManager = value;
            }
        }

        public ParameterCache ExporterService
        {
            get
            {
                return this.parameterCache;
            }
            private set
            {
                this.parameterCache = value;
            }
        }

        /// <summary>
        /// Holds the DockablePaneController; both its InstanceId and its PaneGuid are compared with
        /// command Ids.
        /// </summary>
        public DockablePaneController TertiaryService
        {
            get
            {
                return this.paneController;
            }
            private set
            {
                this.paneController = value;
            }
        }

        /// <summary>
        /// Comes from the readonly iconFolder field, so it is set at construction, before
        /// OnStartup. AddRibbonButton joins it with the method group to build icon paths.
        /// </summary>
        public string IconFolder
        {
            get
            {
                return this.iconFolder;
            }
        }

        public string StoragePath
        {
            get
            {
                return this.storagePath;
            }
            private set
            {
                this.storagePath = value;
            }
        }

        /// <summary>
        /// Reset in the finally block of ExecutePendingCommand after each non-direct command.
        /// </summary>
        public ProgressTracker TransactionGuard
        {
            get
            {
                return this.progressTracker;
            }
            private set
            {
                this.progressTracker = value;
            }
        }

        /// <summary>
        /// Метод активации класса
        /// </summary>
        public Result OnStartup(UIControlledApplication a)
        {
            RevitExtensions.FamilyLoaderExtensions.LoadAddinAssembly();

            // Assigned before anything else, so code run during the rest of startup can already
            // reach Current.
            RevitApplication.selfHandle = this;

            this.ControlledApplication = a;

            // Reads a non-public instance field of UIControlledApplication, whose name comes from
            // the string table. The ?. and the as cast turn a missing field or a value of another
            // type into null instead of an exception.
            FieldInfo field = typeof(UIControlledApplication).GetField(Resources.StringTable.VY(), BindingFlags.Instance | BindingFlags.NonPublic);

            this.UiApplication = field?.GetValue(a) as UIApplication;

            // Fallback: on the first Idling the sender is the UIApplication, and the handler then
            // unsubscribes itself.
            if (this.UiApplication == null)
                this.ControlledApplication.Idling += this.OnIdlingCaptureUiApplication;

            RevitUiExtensions.GetAddinAssemblies(this.ControlledApplication);

            Diagnostics.Logger.RecordMessage(Resources.StringTable.Vy());

            Diagnostics.Logger.RecordMessage(Resources.StringTable.VZ());

            RibbonHelpers.GetCommandMethods();

            App.ViewModels.DialogHelpers.NoOperation();

            this.commandDispatcher = new ExternalCommandDispatcher();

            // ExternalEvent instances have to be created inside a valid Revit API context, which
            // OnStartup provides.
            this.methodInvoker = ExternalEvent.Create(this.commandDispatcher);

            this.workSetChanger = new ElementSelectionHandler();

            this.workSetChangerEvent = ExternalEvent.Create(this.workSetChanger);

            App.Autocomplete.StartupState.Startup();

            // Must run before CreateDefaultButton, which adds to toolsPlacePanel and searches
            // workSetPanel.
            this.CreateToolsPanel();

            // Appends the Revit major version to a base folder from the string table, so each
            // major version gets its own storage subfolder.
            this.StoragePath = Path.Combine(Resources.StringTable.Vz(), RibbonHelpers.GetRevitMajorVersion(this.ControlledApplication).ToString());

            // Only logs warnings; a class that is not ready does not stop startup.
            this.CheckReadiness();

            this.PrimaryService = new PaneRegistry();

            this.ElementCacheService = new RibbonManager();

            this.TertiaryService = new DockablePaneController();

            this.ExporterService = new ParameterCache();

            this.SecondaryService = new AddInLoader();

            this.TransactionGuard = new ProgressTracker();

            // Each of these three steps catches its own exceptions and shows a dialog, so a
            // failure in them still lets OnStartup return Succeeded.
            this.CreateDefaultButton();

            this.CreateMessageTab();

            this.CreateInfoButton();

            return Result.Succeeded;
        }
        public Result OnShutdown(UIControlledApplication a)
        {
            return Result.Succeeded;
        }

        /// <summary>
        /// Запрос выполнения метода в контексте Ревит API через внешнее событие
        /// </summary>
        /// <param name="id"> GUID метода </param>
        /// <param name="method"> метод, который нужно вызвать </param>
        /// <param name="targetInstance"> объект, у которого вызывается метод </param>
        /// <param name="arg"> аргументы, передаваемые методу </param>
        public void QueueMethod(Guid id, MethodInfo method, object targetInstance = null, object[] arg = null)
        {
            // A null method is ignored silently. Through the delegate overload, a null delegate
            // also ends up here as a null method.
            if (method == null) return;

            // Enqueue has to come before Raise so the dispatcher finds the item. Raise only
            // signals Revit, and the method runs later when Revit calls the handler.
            this.commandDispatcher.Enqueue(id, method, targetInstance, arg);
            this.methodInvoker.Raise();
        }
        public void QueueMethod(Guid idArg, Delegate methodArg, object[] argArg = null)
        {
            // The delegate is split into its MethodInfo and its Target; for a static method the
            // Target is null.
            this.QueueMethod(idArg, methodArg?.Method, methodArg?.Target, argArg);
        }

        /// <summary>
        /// Запуск команды кнопки ленты
        /// </summary>
        /// <param name="arg"> параметры команды </param>
        public void ExecuteCommand(RibbonCommandParameter arg)
        {
            // Guard against reentrancy: ExecuteCommand does nothing while another command is still
            // pending.
            if (this.pendingCommand != null)
                return;

            // A null parameter and a parameter without a method both end in an error dialog.
            MethodInfo methodInfo = arg != null ? arg.CommandMethod : null;

            if (methodInfo == null)
            {
                string msg = Resources.StringTable.vA();
                TaskDialog.Show(Resources.StringTable.va(), msg);
                return;
            }
            // Stored before executeExternalCommand because ExecutePendingCommand reads
            // pendingCommand rather than receiving the parameter directly.
            this.pendingCommand = arg;

            try
            {
                // External-command methods run the command identified by the parameter's
                // PanelName. All other methods are routed through the hidden default button's Id.
                if (this.IsExternalCommandMethod(arg))
                    UIFrameworkServices.ExternalCommandHelper.executeExternalCommand(arg.PanelName);
                else
                    UIFrameworkServices.ExternalCommandHelper.executeExternalCommand(this.defaultButton.Id);
            }
            catch (Exception ex)
            {
                // Builds the message from a prefix, the method name, a separator and the exception
                // message.
                string msg = Resources.StringTable.vB() + methodInfo.Name + Resources.StringTable.vb() + ex.Message;
                TaskDialog.Show(Resources.StringTable.va(), msg);
            }

            // Cleared on both the success path and the caught-exception path, so the next click is
            // accepted.
            this.pendingCommand = null;
        }

        /// <summary>
        /// Передача элементов обработчику и запуск внешнего события
        /// </summary>
        /// <param name="allElementIds"> ElementIds Ревит </param>
        public void HighlightElements(ICollection<ElementId> allElementIds)
        {
            // The ids must be assigned before Raise. A second call before the handler runs
            // replaces the collection, so only the last set is processed.
            this.workSetChanger.ElementIds = allElementIds;
            this.workSetChangerEvent.Raise();
        }

        /// <summary>
        /// Метод добавления кнопки Ribbon
        /// </summary>
        /// <param name="a"> действие по нажатию кнопки </param>
        public Autodesk.Windows.RibbonButton AddRibbonButton(Action a, string tabName = "", string panelName = "")
        {
            MethodInfo methodInfo = a.Method;

            // Defaults to the tools panel and the same tab and panel names CreateToolsPanel uses.
            // If either tabName or panelName is non-blank, both are replaced, and a blank
            // counterpart is passed on as it is.
            RibbonPanel ribbonPanel = this.toolsPlacePanel;

            string text = Resources.StringTable.Text340();

            string text2 = Resources.StringTable.vC();

            if (!string.IsNullOrWhiteSpace(tabName) || !string.IsNullOrWhiteSpace(panelName))
            {
                text = tabName;

                text2 = panelName;

                RevitUiExtensions.GetOrCreateRibbonTab(this.ControlledApplication, tabName);

                ribbonPanel = RevitUiExtensions.GetOrCreateRibbonPanel(this.ControlledApplication, tabName, panelName);
            }

            // The method's full name becomes the button's internal name, which is used next to
            // find the matching Autodesk.Windows ribbon item.
            string name = global::RevitHelpers.RevitExtensions2.GetMethodFullName(methodInfo);

            string buttonText = global::RevitHelpers.RevitExtensions2.GetMethodCaption(methodInfo, 12);

            string assemblyLocation = Assembly.GetExecutingAssembly().Location;

            // PushButtonData needs an assembly path and a class name, so it points at
            // InvokeRibbonCommand in this assembly. The Windows-level button then receives
            // RibbonCommand as its handler.
            string className = Diagnostics.MemberExtensions.ToDisplayString(typeof(InvokeRibbonCommand), true, false, Resources.StringTable.Text242(), Resources.StringTable.Text238(), Resources.StringTable.Text243());

            PushButtonData pushButtonData = new PushButtonData(name, buttonText, assemblyLocation, className);

            PushButton pushButton = ribbonPanel.AddItem(pushButtonData) as PushButton;

            // Callers that pass tab and panel names wrap this call in try/catch, so a lookup that
            // returns null only shows a dialog.
            Autodesk.Windows.RibbonButton ribbonButton = RibbonHelpers.FindRibbonItem(text, text2, name) as Autodesk.Windows.RibbonButton;

            ribbonButton.CommandHandler = new RibbonCommand();

            // Buttons added here carry idAddedButtons, which GetCommandCategory counts together with the pane
            // controller's pane id.
            ribbonButton.CommandParameter = new RibbonCommandParameter(methodInfo, a.Target, null, global::RevitHelpers.RevitExtensions2.GetMethodCaption(methodInfo, 0), ribbonButton.Id, this.idAddedButtons);

            ribbonButton.Width = 32;

            // The tooltip is taken from the method's documentation.
            pushButton.ToolTip = Reflection.Documentation.ReflectionHelpers.GetMemberDocumentation(methodInfo, true);

            string text3 = global::RevitHelpers.RevitExtensions2.GetMethodGroup(methodInfo);

            // The icon path is IconFolder combined with the method's group string. The small image
            // is the same bitmap resized to 16 by 16.
            string location = Path.Combine(this.IconFolder, text3);

            Uri uriSource = new Uri(location);

            BitmapImage largeImage = new BitmapImage(uriSource);

            pushButton.LargeImage = largeImage;

            pushButton.Image = global::RevitHelpers.GeneralExtensions.ResizeImage(largeImage, 16, 16);

            return ribbonButton;
        }

        /// <summary>
        /// Метод добавления кнопки Ribbon по умолчанию
        /// </summary>
        public Autodesk.Windows.RibbonButton EnsureRibbonButton(MethodInfo a, bool b)
        {
            // Both names fall back to the same string-table value when no method is given, which
            // is the case for the default button.
            string text = Resources.StringTable.vc();

            string text2 = Resources.StringTable.vc();

            if (a != null)
            {
                text = global::RevitHelpers.RevitExtensions2.GetMethodCaption(a, 0);

                text2 = global::RevitHelpers.RevitExtensions2.GetMethodFullName(a);
            }

            // Looking the button up first means a repeated call returns the existing button
            // instead of adding a duplicate.
            Autodesk.Windows.RibbonButton ribbonButton = RibbonHelpers.FindRibbonItem(this.workSetPanel, text2) as Autodesk.Windows.RibbonButton;

            if (ribbonButton != null) return ribbonButton;

            PushButton pushButton = this.toolsPlacePanel.AddItem(new PushButtonData(text2, text, Assembly.GetExecutingAssembly().Location, Diagnostics.MemberExtensions.ToDisplayString(typeof(InvokeRibbonCommand), true, false, Resources.StringTable.Text242(), Resources.StringTable.Text238(), Resources.StringTable.Text243()))) as PushButton;

            // The panel is searched again after AddItem to get the Windows-level object behind the
            // new PushButton.
            ribbonButton = RibbonHelpers.FindRibbonItem(this.workSetPanel, text2) as Autodesk.Windows.RibbonButton;

            // This UID matches the filter installed in CreateToolsPanel, so the button is hidden
            // from the panel; the Refresh below reapplies that filter.
            ribbonButton.UID = Resources.StringTable.vD();

            this.workSetPanel.Source.MainPanelItemsView.Refresh();

            ribbonButton.CommandHandler = new RibbonCommand();

            // With b true the parameter carries idMethodInvoker, which IsDefaultButtonCommand
            // recognises. CreateDefaultButton passes false, so its parameter carries Guid.Empty.
            Guid id = (b ? this.idMethodInvoker : Guid.Empty);

            ribbonButton.CommandParameter = new RibbonCommandParameter(a, text, ribbonButton.Id, id);

            // The keyboard shortcut entry is removed on the next Idling rather than right away.
            this.RemoveShortcutOnIdle(ribbonButton);

            return ribbonButton;
        }

        /// <summary>
        /// Выполнение ожидающей команды
        /// </summary>
        private Result ExecutePendingCommand()
        {
            // Returns Cancelled when there is no pending command, no method, or the method is
            // excluded; none of the logging or event steps below run in that case.
            MethodInfo methodInfo = this.pendingCommand?.CommandMethod;

            if (methodInfo == null) return Result.Cancelled;

            if (!RibbonHelpers.IsNotExcluded(methodInfo)) return Result.Cancelled;

            object[] array = this.pendingCommand.Arguments;

            Result result = Result.Succeeded;

            // A direct invocation, a method of this class with the string-table name, is invoked
            // without Logger.StartCommand, tab hiding, exception handling or a TransactionGuard
            // reset.
            if (this.IsDirectInvocation(methodInfo))
            {
                methodInfo.Invoke(this.pendingCommand.Target, array);
            }
            else
            {
                try
                {
                    Diagnostics.Logger.StartCommand();

                    // The message tab is hidden before the command runs, so it reappears only if
                    // this command produces new messages.
                    this.HideMessageTab();

                    if (this.IsExternalCommandMethod(this.pendingCommand))
                    {
                        // Arguments already on the parameter take precedence. Otherwise they are
                        // built from the active document, and if that build yields null the method
                        // is not run.
                        array = (array ?? RibbonHelpers.BuildInvocationArguments(methodInfo, this.UiApplication?.ActiveUIDocument?.Document));

                        if (array != null)
                            RevitUiExtensions.RunExternalMethod(this.UiApplication, methodInfo, array);
                    }
                    else
                    {
                        methodInfo.Invoke(this.pendingCommand.Target, array);
                    }

                    // Message display is deferred to the next Idling and is subscribed only when
                    // the invocation did not throw.
                    this.UiApplication.Idling += this.OnIdlingShowMessages;
                }
                catch (Exception ex)
                {
                    // The failure is logged with the method's full name, and the command reports
                    // Failed instead of rethrowing.
                    Diagnostics.Logger.RecordError(Resources.StringTable.vd() + global::RevitHelpers.RevitExtensions2.GetMethodFullName(methodInfo) + Resources.StringTable.vE() + ex.Message);

                    result = Result.Failed;
                }
                finally
                {
                    Current.TransactionGuard.Reset();
                }
            }
            // Logging runs on a thread-pool task so that the command path does not wait for it;
            // the task gets this command, since ExecuteCommand clears pendingCommand on return.
            RibbonCommandParameter executedCommand = this.pendingCommand;
            Task.Run(() => this.LogCommandExecution(executedCommand));

            // The event arguments are captured now, while pendingCommand is still set. They are
            // raised on the next Idling through a handler that removes itself, so subscribers run
            // after the command has finished.
            ExecutionEventArgs executionArgs = new ExecutionEventArgs(this.UiApplication.ActiveUIDocument?.Document, this.pendingCommand.CommandMethod, this.pendingCommand.Target, array);

            EventHandler<IdlingEventArgs> idleHandler = null;

            idleHandler = delegate
            {
                this.OnCommandExecuted(executionArgs);

                this.UiApplication.Idling -= idleHandler;
            };

            this.UiApplication.Idling += idleHandler;

            return result;
        }

        /// <summary>
        /// Checks run in order and the first match wins; a null parameter gets its own category.
        /// </summary>
        private string GetCommandCategory(RibbonCommandParameter arg)
        {
            if (arg == null) return Resources.StringTable.ve();

            if (this.IsPaneControllerCommand(arg)) return Resources.StringTable.vF();

            if (this.IsRibbonManagerCommand(arg)) return Resources.StringTable.vf();

            if (this.IsDefaultButtonCommand(arg)) return Resources.StringTable.vG();

            if (this.IsPaneOrAddedButtonCommand(arg)) return Resources.StringTable.vg();

            return Resources.StringTable.vH();
        }

        /// <summary>
        /// Метод записи лога истории выполнения сессии
        /// </summary>
        private void LogCommandExecution(RibbonCommandParameter args)
        {
            // Runs on a thread-pool task and gathers the document, the current records, the
            // project code and the model identifier for one session-log entry.
            Document doc = this.UiApplication?.ActiveUIDocument?.Document;

            List<App.Attachments.TimestampedRecord> localCustomNotes = Diagnostics.Cloner.GetRecords();

            string projectCode = this.GetProjectCode();

            string modelIdentifier = this.GetModelIdentifier();

            ObjectDiffing.SessionLog.TrackEvent(Resources.StringTable.vh(), RibbonHelpers.GetRevitMajorVersion(Current.ControlledApplication).ToString(), args.Id, this.GetCommandCategory(args), args.CommandMethod, localCustomNotes, modelIdentifier, doc?.PathName, projectCode);
        }

        /// <summary>
        /// Метод извлечения из данных информации для записи в лог истории выполнения сессии
        /// </summary>
        /// <returns> код проекта </returns>
        private string GetProjectCode()
        {
            Document document = this.UiApplication?.ActiveUIDocument?.Document;

            // Fallback order: with no document a fixed value; otherwise the project number when it
            // is non-blank, then a code taken from a cloud path, and finally a default string.
            if (document == null) return Resources.StringTable.vI();

            if (!string.IsNullOrWhiteSpace(document.ProjectInformation?.Number))
                return document.ProjectInformation.Number;

            if (document.IsModelInCloud)
            {
                // The path is split on a string-table separator, and exactly two parts are
                // required. For a path "A<sep>P123 rest" the result is "P123", the second part up
                // to its first space.
                string[] array = document.PathName.Split(new string[] { Resources.StringTable.vi() }, StringSplitOptions.None);
                if (array.Length == 2)
                    return array[1].Split(' ')[0];
            }
            return Resources.StringTable.Text010();
        }

        /// <summary>
        /// Метод извлечения из данных информации для записи в лог истории выполнения сессии
        /// </summary>
        /// <returns> идентификатор модели в облаке </returns>
        private string GetModelIdentifier()
        {
            Document document = this.UiApplication?.ActiveUIDocument?.Document;

            if (document == null) return Resources.StringTable.vJ();

            App.Contracts3.PairHolder<Guid, Guid> cloudIds = RevitExtensions.ElementExtensions.GetCloudIdPair(document);

            // Returns the two cloud Guids formatted with a string-table pattern, or a fixed value
            // when GetCloudIdPair returns null.
            if (cloudIds != null)
                return string.Format(Resources.StringTable.US(), cloudIds.First, cloudIds.Second);

            return Resources.StringTable.vj();
        }

        /// <summary>
        /// Метод показа сообщений и контекстной вкладки, если сообщения есть
        /// </summary>
        /// <param name="list"> сообщения </param>
        private void ShowMessages(List<App.Attachments.TimestampedRecord> list)
        {
            // A Write record shows the summary dialog and the message tab. Append records alone
            // show only the tab. With neither, nothing is shown.
            bool any = list.Any((App.Attachments.TimestampedRecord s) => s.State == App.Attachments.AccessMode.Append);

            bool any2 = list.Any((App.Attachments.TimestampedRecord s) => s.State == App.Attachments.AccessMode.Write);

            if (any2)
            {
                TaskDialog.Show(Resources.StringTable.vK(), global::RevitHelpers.RevitExtensions2.BuildSummary(list));

                this.ShowMessageTab();
            }
            else if (any)
            {
                this.ShowMessageTab();
            }
        }

        private void CreateToolsPanel()
        {
            try
            {
                RevitUiExtensions.GetOrCreateRibbonTab(this.ControlledApplication, Resources.StringTable.Text340());

                this.toolsPlacePanel = RevitUiExtensions.GetOrCreateRibbonPanel(this.ControlledApplication, Resources.StringTable.Text340(), Resources.StringTable.vC());

                // The same panel is looked up in the Autodesk.Windows ribbon, because only that
                // layer exposes the items view and its filter.
                this.workSetPanel = RibbonHelpers.FindRibbonPanel(Resources.StringTable.Text340(), Resources.StringTable.vC());

                // The filter hides every item whose UID equals the default button's UID, and it
                // casts each view item to RibbonItem.
                this.workSetPanel.Source.MainPanelItemsView.Filter = ((object obj) => ((Autodesk.Windows.RibbonItem)obj).UID != Resources.StringTable.vD());
            }
            catch (Exception ex)
            {
                TaskDialog.Show(Resources.StringTable.vk(), Resources.StringTable.vL() + ex.Message);
            }
        }

        /// <summary>
        /// Метод установки кнопки в панель
        /// </summary>
        private void CreateDefaultButton()
        {
            try
            {
                // A null method and false give the default button its fallback names and an empty
                // Guid.
                Autodesk.Windows.RibbonButton ribbonButton = this.defaultButton = this.EnsureRibbonButton(null, false);
            }
            catch (Exception ex)
            {
                TaskDialog.Show(Resources.StringTable.vk(), Resources.StringTable.vl() + ex.Message);
            }
        }

        /// <summary>
        /// Метод установки кнопки в контекстную вкладку
        /// </summary>
        private void CreateMessageTab()
        {
            try
            {
                string text = Resources.StringTable.vM();

                string panelName = Resources.StringTable.vm();

                // AddRibbonButton creates a tab named text, which is then found in the ribbon by
                // that name. Its first panel gets a light-yellow theme, and the tab stays hidden
                // until ShowMessages reveals it.
                this.AddRibbonButton(this.ShowMessagesDialog, text, panelName);

                this.bhomContextualTab = System.Linq.Enumerable.FirstOrDefault(Autodesk.Windows.ComponentManager.Ribbon.Tabs, (Autodesk.Windows.RibbonTab m) => m.Name == text);

                (this.bhomContextualTab.Panels)[0].IsContextualTabThemeIgnored = true;

                (this.bhomContextualTab.Panels)[0].CustomPanelBackground = System.Windows.Media.Brushes.LightYellow;

                (this.bhomContextualTab.Panels)[0].CustomPanelTitleBarBackground = System.Windows.Media.Brushes.LightYellow;

                this.HideMessageTab();
            }
            catch (Exception ex)
            {
                TaskDialog.Show(Resources.StringTable.vk(), Resources.StringTable.vN() + ex.Message);
            }
        }

        /// <summary>
        /// Метод отображения контекстной вкладки
        /// </summary>
        private void ShowMessageTab()
        {
            // Each call subscribes OnDocumentChanged, so the next change to a document hides the
            // tab again.
            this.bhomContextualTab.IsVisible = true;

            this.bhomContextualTab.IsEnabled = true;

            Autodesk.Windows.ComponentManager.Ribbon.ShowContextualTab(this.bhomContextualTab, true, false);

            this.UiApplication.Application.DocumentChanged += this.OnDocumentChanged;
        }
        private void HideMessageTab()
        {
            // Clearing IsContextualTab along with visibility takes the tab out of the contextual
            // display that ShowContextualTab set up.
            this.bhomContextualTab.IsContextualTab = false;

            this.bhomContextualTab.IsVisible = false;

            this.bhomContextualTab.IsEnabled = false;
        }

        /// <summary>
        /// Метод установки кнопки-подсказки Ribbon
        /// </summary>
        private void CreateInfoButton()
        {
            try
            {
                // The info button's tab and panel both use the same string-table name.
                this.AddRibbonButton(this.ShowInfo, Resources.StringTable.Text010(), Resources.StringTable.Text010());
            }
            catch (Exception ex)
            {
                TaskDialog.Show(Resources.StringTable.vk(), Resources.StringTable.vn() + ex.Message);
            }
        }

        /// <summary>
        /// Проверка готовности классов
        /// </summary>
        private void CheckReadiness()
        {
            // Collects every type assignable to IReadiness, including the interface itself. A type
            // that cannot be created, whose instance is not ready, or whose IsReady throws logs
            // the same warning, and the loop continues.
            IEnumerable<Type> obj = from p in Diagnostics.Cloner.GetAllTypes()
                                    where typeof(Model.Checks.IReadiness).IsAssignableFrom(p)
                                    select p;

            foreach (Type type in obj)
            {
                try
                {
                    Model.Checks.IReadiness readiness = Activator.CreateInstance(type) as Model.Checks.IReadiness;

                    if (!readiness.IsReady())
                        Diagnostics.Logger.RecordWarning(string.Concat(type.Namespace, Resources.StringTable.Text166(), type.Name, Resources.StringTable.GetCachedText627()));
                }
                catch (Exception)
                {
                    Diagnostics.Logger.RecordWarning(string.Concat(type.Namespace, Resources.StringTable.Text166(), type.Name, Resources.StringTable.GetCachedText627()));
                }
            }
        }

        /// <summary>
        /// Команда выполняется через внешнюю команду Ревит
        /// </summary>
        private bool IsExternalCommandMethod(RibbonCommandParameter a)
        {
            // A command runs as an external command when its Id matches the pane controller, the
            // ribbon manager or the default-button id.
            return this.IsPaneControllerCommand(a) || this.IsRibbonManagerCommand(a) || this.IsDefaultButtonCommand(a);
        }

        private bool IsPaneControllerCommand(RibbonCommandParameter c)
        {
            // Returns false while the service does not exist yet, before OnStartup has created it.
            return this.TertiaryService != null && this.TertiaryService.InstanceId == c.Id;
        }

        private bool IsRibbonManagerCommand(RibbonCommandParameter c)
        {
            return this.ElementCacheService != null && this.ElementCacheService.InstanceId == c.Id;
        }

        private bool IsDefaultButtonCommand(RibbonCommandParameter c)
        {
            return this.idMethodInvoker == c.Id;
        }

        private bool IsPaneOrAddedButtonCommand(RibbonCommandParameter c)
        {
            // Buttons created through AddRibbonButton and the pane controller's pane share this
            // category.
            return this.TertiaryService.PaneGuid == c.Id || this.idAddedButtons == c.Id;
        }

        /// <summary>
        /// Метод вызывается напрямую
        /// </summary>
        private bool IsDirectInvocation(MethodInfo a)
        {
            // Only the declaring type and the method name are compared; parameters are not
            // checked.
            if (a.DeclaringType == typeof(RevitApplication) && a.Name == Resources.StringTable.vO())
            {
                return true;
            }
            return false;
        }

        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event EventHandler<ExecutionEventArgs> CommandExecuted;

        private void OnCommandExecuted(ExecutionEventArgs args)
        {
            this.CommandExecuted?.Invoke(this, args);
        }

        private void OnIdlingShowMessages(object s, IdlingEventArgs e)
        {
            // A one-shot handler: it unsubscribes before showing messages, so each subscription
            // displays them once.
            this.UiApplication.Idling -= this.OnIdlingShowMessages;

            this.ShowMessages(Diagnostics.Cloner.GetRecords());
        }

        private void OnIdlingCaptureUiApplication(object sender, IdlingEventArgs args)
        {
            // Runs when the reflection lookup in OnStartup gave no UIApplication, and takes it
            // from the Idling sender.
            this.UiApplication = sender as UIApplication;

            this.ControlledApplication.Idling -= this.OnIdlingCaptureUiApplication;
        }

        /// <summary>
        /// Удаление сочетания клавиш кнопки при бездействии Ревит
        /// </summary>
        private void RemoveShortcutOnIdle(Autodesk.Windows.RibbonButton button)
        {
            EventHandler<IdlingEventArgs> removeEvent = null;

            // A self-removing Idling handler takes the button's Id out of the shortcut command
            // list once.
            this.ControlledApplication.Idling += (removeEvent = delegate
            {
                UIFramework.ShortcutsHelper.Commands.Remove(button.Id);

                this.ControlledApplication.Idling -= removeEvent;
            });

        }

        /// <summary>
        /// Скрытие контекстной вкладки при изменении документа
        /// </summary>
        private void OnDocumentChanged(object s, EventArgs e)
        {
            // Unsubscribes and hides the tab. Any exception, including a sender that is not an
            // Application, is swallowed so it does not reach Revit's event.
            try
            {
                (s as Autodesk.Revit.ApplicationServices.Application).DocumentChanged -= this.OnDocumentChanged;
                this.HideMessageTab();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Метод показа диалогового окна с сообщениями
        /// </summary>
        [Annotations5.LabelAttribute2("WarningIcon.png")]
        [Annotations5.Definition(Annotations5.MaskFlags.OK)]
        private void ShowMessagesDialog()
        {
            // Shows a summary of all current records, whatever their state.
            TaskDialog.Show(Resources.StringTable.vK(), global::RevitHelpers.RevitExtensions2.BuildSummary(Diagnostics.Cloner.GetRecords()));
        }

        [Annotations5.LabelAttribute2("Info.png")]
        [Annotations5.Definition(Annotations5.MaskFlags.OK)]
        private void ShowInfo()
        {
            // Opens a string-table location through the shell.
            global::RevitHelpers.RevitDocumentExtensions.OpenWithShell(Resources.StringTable.vo());
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string iconFolder = Resources.StringTable.vP();

        /// <summary>
        /// New per instance, so these ids change with every Revit session and only match parameters
        /// created in the same session.
        /// </summary>
        private readonly Guid idAddedButtons = Guid.NewGuid();

        private readonly Guid idMethodInvoker = Guid.NewGuid();
    }
}
