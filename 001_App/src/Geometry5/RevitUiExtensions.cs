/*
 * Wraps Revit UI tasks in static extension helpers: ribbon tab and panel lookup, element and point
 * picking, running a static method inside a transaction, and showing WPF windows. Picking goes
 * through an IElementSelectionFilter; CreateSelectionFilter chooses a link-aware filter when link
 * instances are given, and PickElement, PickElements and PickElementsRepeatedly then use that
 * filter's checks and prompts. Several helpers read and then clear the UI selection, so callers
 * should not expect the pre-pick selection to survive a pick. Windows are found by name in loaded
 * assemblies whose names carry the Revit major version, then owned by the Revit main window or the
 * active view frame.
 */
using Analytics;
using App.Contracts3;
using App.FileExtensions;
using App.ViewModels;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Diagnostics;
using ElementSelection;
using Models2;
using Resources;
using RevitExtensions;
using RevitHelpers;
using RevitLinkSelection;
using Rules;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using Keys = System.Windows.Forms.Keys;
using OperationCanceledException = Autodesk.Revit.Exceptions.OperationCanceledException;
namespace Geometry5
{
    public static class RevitUiExtensions
    {
        /// <summary>
        /// Global whitelist of views where PickPointInView may run; it is checked before any
        /// caller-supplied list, so a caller list can only narrow this set and never add a view
        /// type to it.
        /// </summary>
        private static ViewType[] AllowedPickViewTypes = { 
            ViewType.Detail,
            ViewType.ThreeD,
            ViewType.DrawingSheet,
            ViewType.FloorPlan,
            ViewType.CeilingPlan,
            ViewType.Section,
            ViewType.Elevation,
            ViewType.Schedule
        };
        /// <summary>
        /// Win32 WM_KEYDOWN message id, posted to the Revit main window by SendKeyToRevit to
        /// simulate a key press.
        /// </summary>
        private const int WmKeyDown = 0x0100;
        [DllImport("user32.dll", EntryPoint = "FindWindowEx" , CharSet = CharSet.Auto)]
        private static extern IntPtr FindWindowEx(IntPtr A_0, IntPtr A_1, string A_2, string A_3);
        [DllImport("user32.dll")]
        private static extern bool BringWindowToTop(IntPtr A_0);
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool PostMessage(IntPtr A_0, int A_1, Keys A_2, IntPtr A_3);
        /// <summary>
        /// Returns the named panel on the tab, re-enabling and un-hiding an existing one so a panel
        /// left disabled or hidden is shown again, or creates it when no panel with that exact name
        /// exists. A blank panel or tab name is logged and yields null; the panel name is checked
        /// first.
        /// </summary>
        public static RibbonPanel GetOrCreateRibbonPanel(
            this UIControlledApplication app,
            string tabName,
            string panelName)
        {
            if (string.IsNullOrWhiteSpace(panelName))
            {
                Logger.Error(StringTable.PanelNameRequired());
                return null;
            }
            if (string.IsNullOrWhiteSpace(tabName))
            {
                Logger.Error(StringTable.TabNameRequired());
                return null;
            }
            // Name matching is exact and case-sensitive, and the first panel with that name wins.
            RibbonPanel p= app.GetRibbonPanels(tabName)
                .FirstOrDefault(q => q.Name == panelName);
            if (p != null)
            {
                p.Enabled = true;
                p.Visible = true;
            }
            else
            {
                p = app.CreateRibbonPanel(tabName, panelName);
            }
            return p;
        }
        /// <summary>
        /// Finds the tab through the AdWindows ribbon, re-enables and shows it if found, and
        /// otherwise creates it through the Revit API and looks it up again so an AdWindows
        /// RibbonTab object can be returned.
        /// </summary>
        public static Autodesk.Windows.RibbonTab GetOrCreateRibbonTab(
            this UIControlledApplication app,
            string tabName)
        {
            if (string.IsNullOrWhiteSpace(tabName))
            {
                Logger.Error(StringTable.TabNameRequired());
                return null;
            }
            Autodesk.Windows.RibbonControl r = Autodesk.Windows.ComponentManager.Ribbon;
            Autodesk.Windows.RibbonTab t = r.FindTab(tabName);
            if (t != null)
            {
                t.IsEnabled = true;
                t.IsVisible = true;
            }
            else
            {
                try
                {
                    app.CreateRibbonTab(tabName);
                    t = r.FindTab(tabName);
                }
                catch (Exception ex)
                {
                    // The failure is matched by comparing its message text to the StringTable
                    // value; only that message shows a dialog and returns null, and every other
                    // exception is rethrown to the caller.
                    if (ex.Message == StringTable.TabAlreadyExistsMessage())
                    {
                        TaskDialog.Show(StringTable.RibbonTabErrorTitle(), StringTable.RibbonTabErrorText());
                        return null;
                    }
                    else
                        throw ex;
                }
            }
            return t;
        }
        /// <summary>
        /// Turns the criteria's four optional parts into a rule list, in the order include rule,
        /// include filter, exclude filter, exclude rule, and hands the list with the exclude
        /// condition to the document-level collector. Null parts are skipped; a part that is not a
        /// FilterRule2 makes its cast throw InvalidCastException.
        /// </summary>
        public static List<Element> CollectFilteredElements(
           this Document document,
           ElementFilterCriteria category,
           bool includeUnplaced = true,
           bool includeUnplacedOutOfScope = true,
           bool includeNonEditable = false)
        {
            List<FilterRule2> ruleList = new List<FilterRule2>();
            if (category.IncludeRule != null)
                ruleList.Add((FilterRule2)category.IncludeRule);
            if (category.IncludeFilter != null)
                ruleList.Add((FilterRule2)category.IncludeFilter);
            if (category.ExcludeFilter != null)
                ruleList.Add((FilterRule2)category.ExcludeFilter);
            if (category.ExcludeRule != null)
                ruleList.Add((FilterRule2)category.ExcludeRule);

            return RevitDocumentExtensions.CollectFilteredElements(
                document, ruleList, category.ExcludeCondition, includeUnplaced, includeUnplacedOutOfScope, includeNonEditable
                );
        }
        /// <summary>
        /// Builds a file-name pattern from the StringTable format and the Revit major version, so
        /// only add-in assemblies built for the running version are returned.
        /// </summary>
        public static List<Assembly> GetAddinAssemblies(this UIControlledApplication app)
        {
            string pattern = string.Format(StringTable.AddinAssemblyPattern(), RibbonHelpers.GetRevitMajorVersion(app));
            return Logger.FindAssemblies(StringTable.Text010(), pattern, false, false);
        }
        /// <summary>
        /// Returns a persisted Command for the type when one can be read back, or a new one
        /// otherwise. Types that are not Command subclasses give null at once.
        /// </summary>
        public static Command GetOrCreateCommandInstance(Type selectionType)
        {
            if (!typeof(Command).IsAssignableFrom(selectionType))
                return null;
            Command gr;
            string name = RibbonHelpers.GetTypeDataPath(selectionType);
            // Only the first stored object is used; a missing file or empty read leaves it null.
            var l = FileUtils.ReadObjects(name, true)?.FirstOrDefault();
            gr = l as Command;
            Type originalType = gr?.GetType();
            // A stored object of another type, including a subclass, is discarded with a warning
            // so that the returned instance always has exactly the requested type.
            if(originalType!=null&& originalType!=selectionType)
            {
                Logger.Warn(StringTable.CommandTypeMismatchPrefix()+name + StringTable.CommandTypeMismatchSuffix());
                gr = null;
            }
            // Activator needs a public parameterless constructor here; without one it throws.
            if (gr == null) gr = Activator.CreateInstance(selectionType) as Command;
            return gr;
        }
        /// <summary>
        /// Asks the user for a point in the active view after three guard checks, each of which
        /// shows a dialog and returns null: the requested view must be active, the active view type
        /// must be in the global whitelist, and it must be in the caller's list when one is given.
        /// Cancelling returns null.
        /// </summary>
        public static XYZ PickPointInView(
            this UIDocument revitUiDoc, 
            string statusBarText = null,
            ViewType[] allowedViewTypes = null,
            View view = null)
        {
            Document doc = revitUiDoc?.Document;
            if (doc == null)
            {
                return null;
            }

            // The primary-view comparison also accepts a dependent view whose primary view is the
            // requested one, so a requested floor plan accepts its dependent views too.
            if (view!=null && doc.ActiveView.Id != view.Id && doc.ActiveView.GetPrimaryViewId()!=view.Id)
            {
                TaskDialog.Show(StringTable.PickPointTitle(), string.Format(StringTable.WrongActiveViewFormat(), view.Name, ElementExtensions.GetIntegerId(view.Id)));
                return null;
            }

            if (!AllowedPickViewTypes.Any(q => q == doc.ActiveView.ViewType))
            {
                TaskDialog.Show(StringTable.PickPointTitle(), string.Format(StringTable.UnsupportedViewTypeFormat(), doc.ActiveView.ViewType));
                return null;
            }

            if (allowedViewTypes != null && !allowedViewTypes.Any(q => q == doc.ActiveView.ViewType))
            {
                TaskDialog.Show(StringTable.PickPointTitle(), string.Format(StringTable.DisallowedViewTypeFormat(), doc.ActiveView.ViewType));
                return null;
            }

            string p = statusBarText ?? StringTable.PickPointPrompt();
            try
            {
                // A plain cancel by the user is swallowed and falls through to return null; any
                // other failure moves to the sketch-plane path below.
                return revitUiDoc.Selection.PickPoint(p);
            }
            catch (OperationCanceledException) { } 
            catch 
            {
                // Fallback: a work plane through the view origin, normal to the view direction, is
                // set on the active view so PickPoint has a plane to snap to. The inner
                // transaction must commit before PickPoint, because picking cannot run while a
                // transaction is open.
                using (TransactionGroup g = new TransactionGroup(doc, StringTable.TemporarySketchPlaneName()))
                using (Transaction t = new Transaction(doc, StringTable.TemporarySketchPlaneName()))
                {
                    g.Start();
                    t.Start();
                    try
                    {
                        Plane plane = Plane.CreateByNormalAndOrigin(doc.ActiveView.ViewDirection, doc.ActiveView.Origin);
                        SketchPlane sketchPlane = SketchPlane.Create(doc, plane);
                        doc.ActiveView.SketchPlane = sketchPlane;
                        t.Commit();
                        XYZ output = revitUiDoc.Selection.PickPoint(p);
                        return output;
                    }
                    catch (OperationCanceledException) 
                    {
                    }
                    catch 
                    {
                        TaskDialog.Show(StringTable.PickPointTitle(), StringTable.PickPointFailed());
                    }
                    finally 
                    {
                        // The transaction group is always rolled back, so the sketch plane and the
                        // active view's SketchPlane assignment never persist, even when a point
                        // was picked.
                        if (t.GetStatus() == TransactionStatus.Started) t.RollBack();
                        g.RollBack();
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Runs a static method with the given arguments and then reflects its result in the UI.
        /// Null arguments, an instance method, an already-modifiable document or a wrong argument
        /// count are logged and stop the call.
        /// </summary>
        public static void RunExternalMethod(this UIApplication app, MethodInfo method, object[] inputs)
        {
            if (app == null
                || method == null
                || !method.IsStatic
                || inputs == null)
            {
                Logger.Error(StringTable.InvalidMethodArguments());
                return;
            }
            // Runs before validation, so the plugin window is raised even when the call is then
            // rejected.
            BringPluginWindowToTop(app);
            UIDocument uidoc = app.ActiveUIDocument;
            Document doc = uidoc?.Document;
            Selection selection = uidoc?.Selection;
            // The selection is captured before the method runs so it can be restored when the
            // result is not element-shaped; with no UI document this is an empty list.
            List<ElementId> selectionRecord = selection?.GetElementIds()?.ToList() ?? new List<ElementId>();
            // A modifiable document means a transaction is already open, and the method would
            // otherwise start its own transaction below.
            if(doc!=null && doc.IsModifiable)
            {
                Logger.Error(StringTable.MethodLabel() + RevitExtensions2.GetMethodFullName(method) + StringTable.DocumentModifiableSuffix());
                return;
            }
            if (inputs.Length != method.GetParameters().Length)
            {
                Logger.Error(StringTable.ParameterCountMismatch());
                return;
            }
            try
            {
                // Starts progress tracking for this method and its inputs before the compiled
                // invoker runs.
                RevitApplication.Current.TransactionGuard.StartProgressFor(method, inputs);
                var ag = MemberExtensions.CompileMethodInvoker(method);
                object agOutput = null;
                // Methods carrying the marker attribute run without a transaction, so they may
                // manage their own; all others run inside one transaction named after the method,
                // committed only when the call returns normally.
                if (RevitExtensions2.HasMarkerAttribute(method))
                {
                    agOutput = ag(inputs);
                }
                else
                {
                    using (Transaction t = new Transaction(doc, RevitExtensions2.GetMethodFullName(method)))
                    {
                        t.Start();
                        // If the invocation throws, Commit is skipped and the using block disposes
                        // the transaction uncommitted, then the outer catch logs the failure.
                        agOutput = ag(inputs);
                        t.Commit();
                    }
                }

                // Result handling depends on the declared return type, not the runtime value: a
                // single Element becomes the selection, an element sequence selects its non-null
                // members, a catalog section opens a modeless SelectionWindow, and anything else
                // restores the selection captured earlier.
                if (typeof(Element).IsAssignableFrom(method.ReturnType))
                {
                    Element e = agOutput as Element;
                    if (e != null)
                        selection.SetElementIds(new List<ElementId>() { e.Id });
                }
                else if (typeof(IEnumerable<Element>).IsAssignableFrom(method.ReturnType))
                {
                    var elements = agOutput as IEnumerable<Element>;
                    if (elements != null)
                        selection.SetElementIds(
                            elements.Where(e => e != null).Select(e => e.Id).ToList()
                            );
                }
                else if (typeof(Catalog.ISection<Catalog.DataObject>).IsAssignableFrom(method.ReturnType))
                {
                    var section = agOutput as Catalog.ISection<Catalog.DataObject>;
                    if (section != null)
                    {
                        var w = new SelectionWindow(section, null, null, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
                        DialogRegistry.SetRevitOwner(w);
                        w.Show();
                    }
                }
                else if (selection != null)
                {
                    selection.SetElementIds(selectionRecord);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(string.Format(StringTable.MethodFailedFormat(), RevitExtensions2.GetMethodFullName(method), ex.Message));
            }
        }
        /// <summary>
        /// Walks the Revit main window's child windows and raises the first whose class name starts
        /// with the plugin prefix but not the excluded prefix; only one window is raised, and every
        /// error is swallowed because this step is cosmetic.
        /// </summary>
        private static void BringPluginWindowToTop(
            UIApplication app)
        {
            try
            {
                IntPtr revitMainWindowHandle = app.MainWindowHandle;
                List<IntPtr> windows = RibbonHelpers.GetChildWindows(revitMainWindowHandle, false);

                foreach(IntPtr h in windows)
                {
                    string text = RibbonHelpers.GetClassNameOf(h);
                    if (text.StartsWith(StringTable.PluginWindowPrefix())
                        && !text.StartsWith(StringTable.ExcludedWindowPrefix()))
                    {
                        RevitUiExtensions.BringWindowToTop(h);
                        break;
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Single-pick over the given link instances, or over the host document when the list is
        /// null, using the criteria as the filter.
        /// </summary>
        public static Element PickElementFromLinks(
            this UIDocument thisDoc,
            List<RevitLinkInstance> linkedDoc,
            ElementFilterCriteria category,
            string statusBarText = null)
        {
            return thisDoc.PickElement(CreateSelectionFilter(linkedDoc, category), statusBarText);
        }
        /// <summary>
        /// Multi-pick counterpart of PickElementFromLinks with the same null-list rule.
        /// </summary>
        public static List<Element> PickElementsFromLinks(
            this UIDocument thisDoc,
            List<RevitLinkInstance> linkedDoc,
            ElementFilterCriteria category,
            string statusBarText = null)
        {
            return thisDoc.PickElements(CreateSelectionFilter(linkedDoc, category), statusBarText);
        }
        /// <summary>
        /// Repeated-pick counterpart; a numSelections of -1 means no limit, as in
        /// PickElementsRepeatedly.
        /// </summary>
        public static List<Element> PickElementsFromLinksRepeatedly(
           this UIDocument uidoc,
           List<RevitLinkInstance> revitLinkInstances,
           ElementFilterCriteria selectionCategory,
           bool allowElementsInThisDoc,
           string windowTitle = null,
           string instructions = null,
           int numSelections = -1)
        { 
            return uidoc.PickElementsRepeatedly(
                CreateSelectionFilter(revitLinkInstances, selectionCategory),
                allowElementsInThisDoc,
                windowTitle,
                instructions,
                numSelections);
        }
        /// <summary>
        /// Reuses the current selection when it is exactly one element the filter accepts;
        /// otherwise prompts through the filter. Zero or several preselected elements always cause
        /// a prompt.
        /// </summary>
        public static Element PickElement(
            this UIDocument revitUiDoc,
            IElementSelectionFilter selectionType,
            string statusBarText = null)
        {
            //start checking selected elements
            Selection selection = revitUiDoc.Selection;
            Document doc = revitUiDoc.Document;
            Element selectedElement = null;
            List<ElementId> preSelectedIds = selection.GetElementIds().ToList();
            if (preSelectedIds.Count == 1)
            {
                Element selectedElem = doc.GetElement(preSelectedIds[0]);
                if (selectionType.AllowElement(selectedElem))
                    selectedElement = selectedElem;
            }
            //if the selected cannot be used, then prompt the user again
            if (selectedElement == null)
            {
                try
                {
                    string p = statusBarText ?? StringTable.PickElementPrompt();
                    selectedElement = selectionType.AllowElement2(revitUiDoc, p);
                }
                catch (OperationCanceledException)
                { 
                    // Cancelling returns null before the selection reset below, so the user's
                    // selection is left as it was.
                    return null; 
                }
            }
            //reset preSelected elements
            selection.SetElementIds(new List<ElementId>());
            return selectedElement;
        }
        /// <summary>
        /// Reuses the current selection only when every preselected element passes the filter; a
        /// single failing element discards all of them and prompts instead.
        /// </summary>
        public static List<Element> PickElements(
           this UIDocument thisDoc,
           IElementSelectionFilter selection,
           string statusBarText = null)
        {
            Selection uiSelection = thisDoc.Selection;
            Document doc = thisDoc.Document;
            List<Element> selectedElements = null;
            ICollection<ElementId> preSelectedElements = uiSelection.GetElementIds();
            if(preSelectedElements != null && preSelectedElements.Count>0)
            {
                List<Element> elements = preSelectedElements
                    .Select(q => doc.GetElement(q))
                    .ToList();

                if (elements.All(q=>selection.AllowElement(q)))
                    selectedElements = elements;
            }
            if (selectedElements == null)
            {
                string p = statusBarText ?? StringTable.PickElementsPrompt();
                // The scope is created before the prompt so that, on cancel, the elements it
                // gathered during the prompt can still be returned.
                ElementSelectionScope f = new ElementSelectionScope(selection, p);
                try
                {
                    selectedElements = selection.CollectElements(thisDoc, p);
                }
                catch (OperationCanceledException)
                {
                    // This return skips the selection reset after the block, and finally still
                    // disposes the scope after SelectedElements has been read.
                    return f?.SelectedElements;
                }
                finally
                {
                    f?.Dispose();
                }
            }
            uiSelection.SetElementIds(new List<ElementId>());
            return selectedElements;
        }
        /// <summary>
        /// Loops single picks, showing a notice window for each one, until a pick throws (cancel
        /// included) or numSelections picks are made; -1 means no limit. For example, with
        /// numSelections 3 the loop stops right after the third element is added.
        /// </summary>
        public static List<Element> PickElementsRepeatedly(
           this UIDocument thisDoc,
           IElementSelectionFilter selectionType,
           bool allowElementsInThisDoc,
           string windowTitle = null,
           string instructions = null,
           int numSelections = -1)
        {
            Document doc = thisDoc.Document;
            bool continueSearch = true;
            List<Element> selectedElements = new List<Element>();
            WpfWindow notice = null;
            while (continueSearch)
            {
                // When this is false, the ids already picked are fed into the filter's exclude
                // rule so they are refused on the next prompt. This changes the caller's filter
                // object, and the changes stay after the call returns.
                if (!allowElementsInThisDoc)
                {
                    if (selectionType.Rules.Criteria.ExcludeRule == null)
                    {
                        // Creates the exclude rule on the first pass; the set starts empty because
                        // nothing is picked yet.
                        selectionType.Rules.Criteria.ExcludeRule = new ElementIdFilter()
                        {
                            ElementIds = new HashSet<long>(selectedElements.Select(q => ElementExtensions.GetIntegerId(q.Id)))
                        };
                    }
                    else if (selectionType.Rules.Criteria.ExcludeRule is ElementIdFilter inclusive)
                    {
                        // The same ids are unioned in again on each pass; the HashSet drops
                        // duplicates.
                        inclusive.ElementIds.UnionWith(selectedElements.Select(q => ElementExtensions.GetIntegerId(q.Id)));
                    }
                    else if (selectionType.Rules.Criteria.ExcludeRule is ElementIdCollection exclusive)
                    {
                        // For this rule type the picked ids are removed from its set rather than
                        // added.
                        exclusive.ElementIds.ExceptWith(selectedElements.Select(q => ElementExtensions.GetIntegerId(q.Id)));
                    }
                }
                if (windowTitle == null) windowTitle = StringTable.RepeatedPickTitle();
                string noticeMessage;
                // Instructions are built only while null, that is on the first pass or when none
                // were given; later passes reuse that text, and ReplaceSelectionCount puts in the
                // current count.
                if (instructions == null && numSelections != -1) instructions = string.Format(StringTable.RepeatedPickCountFormat(), selectedElements.Count(), numSelections);
                else if (instructions == null) instructions = string.Format(StringTable.RepeatedPickFormat(), selectedElements.Count());

                // The first notice shows only the title; once at least one element is picked, the
                // instructions with the count are shown.
                if (selectedElements.Count == 0) noticeMessage = windowTitle;
                else
                    noticeMessage = ReplaceSelectionCount(instructions, selectedElements.Count());

                try
                {
                    notice = RevitUiExtensions.ShowProgressWindow(noticeMessage);
                    Element element = selectionType.AllowElement2(thisDoc, null);
                    // The notice is closed after each pick and a new one is opened on the next
                    // pass.
                    selectedElements.Add(element);
                    notice.Close();
                    if(numSelections!=-1 && selectedElements.Count() == numSelections) continueSearch = false;
                }
                catch
                {
                    // Any exception, the user's cancel included, ends the loop and keeps the picks
                    // made so far.
                    continueSearch = false;
                    notice.Close();
                }
            }
            return selectedElements;
        }
        /// <summary>
        /// Swaps every occurrence of the StringTable placeholder in the text for the given number;
        /// text without the placeholder is returned unchanged.
        /// </summary>
        private static string ReplaceSelectionCount(
           string instructions,
           int numSelections)
        {
            return instructions.Replace(StringTable.SelectionCountPlaceholder(), numSelections.ToString());
        }
        /// <summary>
        /// A null link list yields a host-document filter; any list, even an empty one, yields the
        /// link-instance filter.
        /// </summary>
        private static IElementSelectionFilter CreateSelectionFilter(
            List<RevitLinkInstance> linkedDoc,
            ElementFilterCriteria category)
        {
            if (linkedDoc == null)
            {
                return new ElementSelectionFilter(category);
            }
            else
            {
                return new LinkInstanceFilter(linkedDoc, category);
            }
        }
        /// <summary>
        /// Posts an Escape key press to the Revit main window, without waiting for it to be
        /// handled.
        /// </summary>
        public static void SendEscapeKey()
        {
            RevitUiExtensions.SendKeyToRevit(Keys.Escape);
        }
        /// <summary>
        /// PostMessage queues the key and returns at once; the key reaches whatever the main window
        /// does with its message queue.
        /// </summary>
        public static void SendKeyToRevit(Keys key)
        {
            RevitUiExtensions.PostMessage(RibbonHelpers.GetMainWindowHandle(), WmKeyDown, key, System.IntPtr.Zero);
        }
        /// <summary>
        /// Shows a non-modal notice with the given text, set horizontally centred over the active
        /// view and aligned with its top edge, and returns it so the caller can close it.
        /// </summary>
        public static WpfWindow ShowProgressWindow(string text)
        {
            WpfWindow n = new WpfWindow(text, 60, default(TimeSpan), null);
            n.WindowStartupLocation = WindowStartupLocation.Manual;
            UIView uiView = RibbonHelpers.GetActiveUIView();
            Rectangle rectangle = uiView.GetWindowRectangle();
            // Placement waits for Loaded because ActualWidth and the DPI transform are only known
            // once the window is rendered.
            n.Loaded += (x, y) =>
            {
                var uiscale = PresentationSource.FromVisual(n).CompositionTarget.TransformToDevice.M11;
                // The view rectangle is in device pixels, so it is divided by the DPI scale to get
                // WPF units. Example: Left 200, Right 1400, scale 1.5, width 300 gives 133.33 +
                // (int)(800 - 300) / 2 = 383.33.
                n.Left = rectangle.Left / uiscale + (int)((rectangle.Right - rectangle.Left) / uiscale - n.ActualWidth) / 2;
                n.Top = rectangle.Top / uiscale;
            };
            n.Topmost = false;
            // Owning by the view frame is tried first; when that fails the Revit main window
            // becomes the owner.
            bool p = n.SetOwnerToRevitView();
            if (!p) 
            {
            DialogRegistry.SetRevitOwner(n);
            }
            n.Show();
            // Hands focus back to the owner so the pick prompt keeps keyboard input while the
            // notice is showing.
            n.Owner?.Focus();
            return n;
        }
        /// <summary>
        /// Opens the element selector dialog from the selection assembly and always returns a list,
        /// empty when the dialog is cancelled or returns nothing.
        /// </summary>
        public static List<Element> ShowElementSelector(SelectionSettings filter = null, bool includeIdenticalValues = false)
        {
            filter = filter ?? new SelectionSettings(); 
            List<Element> dataview = RevitUiExtensions.ShowDialogAndInvoke(
                StringTable.SelectionAssemblyName(), 
                StringTable.ElementSelectorWindowName(), 
                new object[]{ filter, includeIdenticalValues})
                as List<Element>;
            if (dataview == null || dataview?.Count == 0)
                return new List<Element>();
            else
                return dataview;
        }
        /// <summary>
        /// Finds a Window type by its simple name in the loaded assembly whose name joins the base
        /// name and Revit major version, builds it with the given constructor arguments and shows
        /// it modelessly. Blank names give null.
        /// </summary>
        public static Window CreateWindow(string assemblyName, string windowName, params object[] constructorInputs)
        {
            if (string.IsNullOrWhiteSpace(assemblyName) || string.IsNullOrWhiteSpace(windowName))
                return null;
            var asyName = string.Format(StringTable.AssemblyNameFormat(), assemblyName, RibbonHelpers.GetRevitMajorVersion(RevitApplication.Current.ControlledApplication));
            Assembly asy = Cloner.GetLoadedAssemblies()
                .FirstOrDefault(q => q.GetName().Name == asyName);
            // The first Window type with that simple name wins. A missing assembly or type is not
            // checked here, so the lookup or constructor call throws.
            Type tp = asy.GetTypes()
                .FirstOrDefault(q => typeof(Window).IsAssignableFrom(q) && q.Name == windowName);
            // Activator picks the constructor that matches the runtime types of the arguments.
            Window wd = Activator.CreateInstance(tp, constructorInputs) as Window;
            DialogRegistry.SetRevitOwner(wd);
            wd.Show();
            return wd;
        }
        /// <summary>
        /// Same lookup and construction as CreateWindow, but shows the window modally and returns
        /// nothing.
        /// </summary>
        public static void ShowDialogWindow(string assemblyName, string windowName, params object[] constructorInputs)
        {
            if (string.IsNullOrWhiteSpace(assemblyName) || string.IsNullOrWhiteSpace(windowName))
                return;
            var asyName = string.Format(StringTable.AssemblyNameFormat(), assemblyName, RibbonHelpers.GetRevitMajorVersion(RevitApplication.Current.ControlledApplication));
            Assembly asy = Cloner.GetLoadedAssemblies()
                .FirstOrDefault(q => q.GetName().Name == asyName);
            Type tp = asy.GetTypes()
                .FirstOrDefault(q => typeof(Window).IsAssignableFrom(q) && q.Name == windowName);
            Window wd = Activator.CreateInstance(tp, constructorInputs) as Window;
            DialogRegistry.SetRevitOwner(wd);
            wd.ShowDialog();
            return;
        }
        /// <summary>
        /// Same lookup as CreateWindow, shown modally; when the dialog closes with a true result, a
        /// public instance method with the StringTable name is called on it with no arguments and
        /// its result returned.
        /// </summary>
        public static object ShowDialogAndInvoke(string assemblyName, string windowName, params object[] constructorInputs)
        {
            if (string.IsNullOrWhiteSpace(assemblyName) || string.IsNullOrWhiteSpace(windowName))
                return null;
            var asyName = string.Format(StringTable.AssemblyNameFormat(), assemblyName, RibbonHelpers.GetRevitMajorVersion(RevitApplication.Current.ControlledApplication));
            Assembly asy = Cloner.GetLoadedAssemblies()
                .FirstOrDefault(q => q.GetName().Name == asyName);
            Type tp = asy.GetTypes()
                .FirstOrDefault(q => typeof(Window).IsAssignableFrom(q) && q.Name == windowName);
            Window wd = Activator.CreateInstance(tp, constructorInputs) as Window;
            DialogRegistry.SetRevitOwner(wd);
            wd.ShowDialog();
            // A false or unset DialogResult returns null without calling the method.
            if (wd.DialogResult.GetValueOrDefault())
            {
                var executeMethod = tp.GetMethod(StringTable.ExecuteMethodName(), BindingFlags.Instance | BindingFlags.Public);
                if(executeMethod==null)
                {
                    Logger.Error(StringTable.ExecuteMethodMissing());
                    return null;
                }
                // An empty argument array means the method must take no parameters, or Invoke
                // throws.
                return executeMethod.Invoke(wd, new object[0]);
            }
            else return null;
        }
        /// <summary>
        /// Makes the window owned by the frame of the first open view: the frame title is read and
        /// matched against the main window's owned windows. It returns false when there are fewer
        /// than two owned windows, no views, or no title match.
        /// </summary>
        public static bool SetOwnerToRevitView( this Window R)
        {
            UIFramework.MainWindow x = UIFramework.MainWindow.getMainWnd();
            if (x == null || x.OwnedWindows == null || x.OwnedWindows.Count < 2) return false;
            var nn = x.getAllViews()?.FirstOrDefault();
            if (nn == null) return false;
            string r = UIFrameworkServices.ManageViewsService.getFrameTitle(nn.hostHWnd);
            if (string.IsNullOrWhiteSpace(r)) return false;
            // The search starts at index 1, so the first owned window is never picked as owner.
            for (int i = 1; i < x.OwnedWindows.Count; i++)
            {
                var o = x.OwnedWindows[i];
                if (o?.Title == r)
                {
                    R.Owner = o;
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Shows the elements as a tree grouped by category in a dialog and returns the list held
        /// in the first collected result's value, or null when the input is null or nothing comes
        /// back.
        /// </summary>
        public static List<Autodesk.Revit.DB.Element> ShowGroupedElements(this IEnumerable<Autodesk.Revit.DB.Element> elementsToGroupBy, string title, string instructions = "")
        {
            if (elementsToGroupBy == null)
            {
                return null;
            }
            var q = elementsToGroupBy.BuildElementTree(title);
            // The tree root is the only item passed to the dialog.
            List<INameSource> z = new List<INameSource>() { (INameSource)q };
            ItemCollection v = new ItemCollection()
            {
                Items = z,
                Description = instructions
            };
            ViewModelWindow c = ControlFactory.BuildDialog(v, (ScreenMetrics)null);
            DialogRegistry.SetRevitOwner(c);
            var p = DialogHelpers.ShowAndCollect(c);
            return p?.FirstOrDefault().Value as List<Autodesk.Revit.DB.Element>;
        }
        /// <summary>
        /// Builds a two-level tree under a root carrying the given name: one node per category
        /// name, sorted by key, each holding one leaf per element, sorted by element name, with the
        /// element as its payload.
        /// </summary>
        private static TypedListItem<Autodesk.Revit.DB.Element> BuildElementTree(
            this IEnumerable<Autodesk.Revit.DB.Element> elements, 
            string name)
        {
            TypedListItem<Autodesk.Revit.DB.Element> q = new TypedListItem<Autodesk.Revit.DB.Element>()
            {
                Note = name
            };
            Dictionary<string, List<Element>> gpByFamilies = new Dictionary<string, List<Element>>();
            foreach (Autodesk.Revit.DB.Element element in elements)
            {
                string famType = RevitExtensions2.GetCategoryName(element);
                // Blank category names are grouped under one shared fallback key, so such elements
                // all land in the same group.
                if (string.IsNullOrWhiteSpace(famType)) famType = StringTable.UnknownCategoryName();
                if (!gpByFamilies.ContainsKey(famType))
                    gpByFamilies.Add(famType, new List<Autodesk.Revit.DB.Element>());
                gpByFamilies[famType].Add(element);
            }
            foreach (var elementsWithTheSameFamilyType in from e in gpByFamilies orderby e.Key select e)
            {
                KeyedNode<Autodesk.Revit.DB.Element> t = new KeyedNode<Autodesk.Revit.DB.Element>()
                {
                    Key = elementsWithTheSameFamilyType.Key
                };
                // Leaves are sorted by Element.Name but keyed by the display name below, so the
                // shown order may not follow the shown text. For example, walls named A and B show
                // in that order whatever labels they get.
                foreach (Autodesk.Revit.DB.Element element in from e in elementsWithTheSameFamilyType.Value orderby e.Name select e)
                {
                    // A null display name falls back to a fixed StringTable text, so several such
                    // elements in one category share that key.
                    string elementName = RevitExtensions2.GetDisplayName(element, false, false) ?? StringTable.Text010();
                    t.ChildrenByKey.Add(elementName,
                        new KeyedNode<Autodesk.Revit.DB.Element>()
                        {
                            Key = elementName,
                            Payload = element
                        });
                }
                q.ChildrenByKey.Add(elementsWithTheSameFamilyType.Key, t);
            }
            return q;
        }
    }
}
