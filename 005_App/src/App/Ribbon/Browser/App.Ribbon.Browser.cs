/*
 * Lets the user review and edit a list of owner entries before a command runs. PageEditorViewModel
 * wraps each IOwnerName from the CommandArgs in an ElementLabelItem and keeps them in Pages.
 * PageGrid wraps Pages and holds the add, open and duplicate commands. Apply writes the Sources
 * back to args.DNk in list order and calls CompletionCallback(true), and Cancel calls it with
 * false. PageEditorWindow binds to the view model and closes itself from that callback, unless the
 * caller already supplied one. Export and Import move a CommandArgs object to and from a file
 * picked through FileDialogService.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace App.Ribbon.Browser
{
    /// <summary>
    /// Window whose markup is loaded from a relative resource path, with the view model attached as
    /// DataContext.
    /// </summary>
    public class PageEditorWindow : global::System.Windows.Window, global::System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Assigned from Connect when connection id 1 arrives during LoadComponent, so it stays
        /// null until InitializeComponent has run.
        /// </summary>
        internal global::System.Windows.Controls.ListView PageList;
        /// <summary>
        /// Set before the markup loads so that a second InitializeComponent call, or a reentrant
        /// one, returns without loading again.
        /// </summary>
        private bool contentLoaded;

        /// <summary>
        /// Markup is loaded first, so bindings are resolved against the view model once DataContext
        /// is set on the next step.
        /// </summary>
        public PageEditorWindow(global::PageEditor.ViewModels.PageEditorViewModel viewModel)
        {
            this.InitializeComponent();
            base.DataContext = viewModel;
            // A callback set by the caller is kept as it is, and then the window does not close
            // itself when Apply or Cancel runs.
            if (viewModel.CompletionCallback == null)
            {
                viewModel.CompletionCallback = new System.Action<bool>(this.OnCompleted);
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        public void InitializeComponent()
        {
            if (this.contentLoaded)
            {
                return;
            }
            this.contentLoaded = true;
            global::System.Uri resourceLocator;
            resourceLocator = new global::System.Uri(global::App.Strings.StringTable.yT(), System.UriKind.Relative);
            global::System.Windows.Application.LoadComponent(this, resourceLocator);
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        internal global::System.Delegate CreateEventDelegate(global::System.Type delegateType, string handler)
        {
            // Binds the named method on this window instance; the name must match a method whose
            // signature fits delegateType.
            return global::System.Delegate.CreateDelegate(delegateType, this, handler);
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "9.0.8.0")]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
        {
            // Id 1 is the list view; any other id only sets the loaded flag.
            switch (connectionId)
            {

                case 1:
                    this.PageList = ((global::System.Windows.Controls.ListView)(target));
                    break;
                default:
                    this.contentLoaded = true;
                    break;
            }
        }

        /// <summary>
        /// The accepted flag is ignored, so Apply and Cancel both just close the window.
        /// </summary>
        private void OnCompleted(bool accepted)
        {
            this.Close();
        }
    }
}

namespace PageEditor.ViewModels
{
    /// <summary>
    /// Holds the editable item list, the grid that shows it, and the commands the window binds to;
    /// args is the object that Apply changes.
    /// </summary>
    public class PageEditorViewModel : global::x24566c21d4b81933.ViewModelBase
    {

        /// <summary>
        /// Created in the constructor before any item is added, so Pages is never null after
        /// construction.
        /// </summary>
        global::App.Collections.RangeObservableCollection<global::App.Ribbon.Browser.ElementLabelItem> pages;

        public global::App.Collections.RangeObservableCollection<global::App.Ribbon.Browser.ElementLabelItem> Pages
        {
            get
            {
                return this.pages;
            }
            set
            {
                // The field is passed by reference to x7cdfa58fb3f329a1 together with a name taken
                // from StringTable.
                this.x7cdfa58fb3f329a1(ref this.pages, value, global::App.Strings.StringTable.axe());
            }
        }

        /// <summary>
        /// Wraps the same Pages collection, so items added to or removed from Pages are the ones
        /// the grid works on.
        /// </summary>
        global::App.Ribbon.Browser.CheckableCollection<global::App.Ribbon.Browser.ElementLabelItem> pageGrid;

        public global::App.Ribbon.Browser.CheckableCollection<global::App.Ribbon.Browser.ElementLabelItem> PageGrid
        {
            get
            {
                return this.pageGrid;
            }
            set
            {
                this.x7cdfa58fb3f329a1(ref this.pageGrid, value, global::App.Strings.StringTable.axF());
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Windows.Input.ICommand cancelCommand;
        public global::System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return this.cancelCommand;
            }
            set
            {
                this.cancelCommand = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Windows.Input.ICommand applyCommand;
        public global::System.Windows.Input.ICommand ApplyCommand
        {
            get
            {
                return this.applyCommand;
            }
            set
            {
                this.applyCommand = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Windows.Input.ICommand exportCommand;
        public global::System.Windows.Input.ICommand ExportCommand
        {
            get
            {
                return this.exportCommand;
            }
            set
            {
                this.exportCommand = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private global::System.Windows.Input.ICommand importCommand;
        public global::System.Windows.Input.ICommand ImportCommand
        {
            get
            {
                return this.importCommand;
            }
            set
            {
                this.importCommand = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Func<global::App.Owners.IOwnerName> createPage;
        public System.Func<global::App.Owners.IOwnerName> CreatePage
        {
            get
            {
                return this.createPage;
            }
            set
            {
                this.createPage = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Action<global::App.Owners.IOwnerName> openPage;
        public System.Action<global::App.Owners.IOwnerName> OpenPage
        {
            get
            {
                return this.openPage;
            }
            set
            {
                this.openPage = value;
            }
        }

        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Action<bool> completionCallback;
        public System.Action<bool> CompletionCallback
        {
            get
            {
                return this.completionCallback;
            }
            set
            {
                this.completionCallback = value;
            }
        }

        /// <summary>
        /// Kept from the constructor: Apply overwrites its DNk, Export writes it out, and Import
        /// compares its runtime type.
        /// </summary>
        private global::App.Owners.CommandArgs args;

        /// <summary>
        /// A null DNk is treated as an empty list. Items keep the owners' order, for example three
        /// owners give Pages[0..2] in the same order. Pages is filled before PageGrid is built, so
        /// the grid is created around the initial items.
        /// </summary>
        public PageEditorViewModel(global::App.Owners.CommandArgs commandArgs)
        {
            this.pages = new global::App.Collections.RangeObservableCollection<global::App.Ribbon.Browser.ElementLabelItem>();
            this.args = commandArgs;
            System.Collections.Generic.List<global::App.Owners.IOwnerName> owners;
            owners = commandArgs.DNk;
            if (owners == null)
            {
                owners = new System.Collections.Generic.List<global::App.Owners.IOwnerName>();
            }
            foreach (global::App.Owners.IOwnerName owner in owners)
            {
                global::App.Ribbon.Browser.ElementLabelItem item;
                item = new global::App.Ribbon.Browser.ElementLabelItem(owner);
                this.Pages.Add(item);
            }

            // All eight visible and enabled flags are switched on, so each grid action is shown
            // and usable.
            this.PageGrid = new global::App.Ribbon.Browser.CheckableCollection<global::App.Ribbon.Browser.ElementLabelItem>(this.Pages)
            {
                SelectAllVisible2 = true,
                SelectAllEnabled2 = true,
                ClearAllVisible2 = true,
                ClearAllEnabled2 = true,
                ToggleVisible2 = true,
                ToggleEnabled2 = true,
                ExpandVisible2 = true,
                ExpandEnabled2 = true
            };
            // ShowCommand2 adds an entry, ShowAltCommand2 opens the single marked entry, and
            // DeleteCommand2 runs DuplicateMarkedPages, enabled while at least one entry is
            // marked.
            this.PageGrid.ShowCommand2 = new global::App.FormHelpers.DelegateCommand(new System.Action(this.AddPage));
            this.PageGrid.ShowAltCommand2 = new global::App.FormHelpers.DelegateCommand(new System.Action<object>(this.OpenMarkedPage), new System.Predicate<object>(this.CanOpenMarkedPage));
            this.PageGrid.DeleteCommand2 = new global::App.FormHelpers.DelegateCommand(new System.Action<object>(this.DuplicateMarkedPages), new System.Predicate<object>(this.CanDuplicateMarkedPages));
            this.ApplyCommand = new global::App.FormHelpers.DelegateCommand(new System.Action(this.Apply));
            this.CancelCommand = new global::App.FormHelpers.DelegateCommand(new System.Action(this.Cancel));
            this.ExportCommand = new global::App.FormHelpers.DelegateCommand(new System.Action(this.Export));
            this.ImportCommand = new global::App.FormHelpers.DelegateCommand(new System.Action(this.Import));
        }

        /// <summary>
        /// The new item is appended at the end of Pages.
        /// </summary>
        private void AddPage()
        {
            global::App.Owners.IOwnerName owner;
            owner = this.CreatePage.Invoke();
            if (owner != null)
            {
                this.Pages.Add(new global::App.Ribbon.Browser.ElementLabelItem(owner));
            }
        }

        /// <summary>
        /// Takes the first item whose cxV is true. CanOpenMarkedPage allows this only when exactly
        /// one is marked. Refresh runs after OpenPage, so the row shows whatever OpenPage changed.
        /// </summary>
        private void OpenMarkedPage(object parameter)
        {
            global::App.Ribbon.Browser.ElementLabelItem item;
            item = System.Linq.Enumerable.FirstOrDefault(this.Pages, p => p.cxV);
            this.OpenPage.Invoke(item.Source);
            item.Refresh();
        }

        private bool CanOpenMarkedPage(object parameter)
        {
            // Counts every marked item, so 0 or 2 marked items both give false.
            return System.Linq.Enumerable.Count(System.Linq.Enumerable.Where(this.Pages, p => p.cxV)) == 1;
        }

        /// <summary>
        /// The marked items are copied into a list first, so inserting into Pages does not change
        /// the sequence being walked. Each copy is built from ObjectCloner.x7214900d59106f62
        /// applied to the original Source. Its ElementNumber gets the StringTable.axf() suffix and
        /// that text also becomes Source.Name. The mark moves from the original to the copy.
        /// IndexOf is looked up again for each item because earlier inserts shift positions.
        /// </summary>
        private void DuplicateMarkedPages(object parameter)
        {
            System.Collections.Generic.List<global::App.Ribbon.Browser.ElementLabelItem> marked;
            marked = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(this.Pages, p => p.cxV));
            // When nothing is marked, the method does nothing.
            if (marked.Count > 0)
            {
                foreach (global::App.Ribbon.Browser.ElementLabelItem original in marked)
                {
                    global::App.Ribbon.Browser.ElementLabelItem copy;
                    copy = new global::App.Ribbon.Browser.ElementLabelItem(global::AssemblyHooks.ObjectCloner.x7214900d59106f62<global::App.Owners.IOwnerName>(original.Source)) { ElementNumber = original.ElementNumber + global::App.Strings.StringTable.axf() };
                    copy.cxV = original.cxV;
                    copy.Source.Name = copy.ElementNumber;
                    original.cxV = false;
                    // Example: [A,B,C] with A and C marked gives A' at index 1, making [A,A',B,C];
                    // C is now at 3, so C' goes to 4, giving [A,A',B,C,C'].
                    this.Pages.Insert(this.Pages.IndexOf(original) + 1, copy);
                }
            }
        }

        private bool CanDuplicateMarkedPages(object parameter)
        {
            return System.Linq.Enumerable.Any(this.Pages, p => p.cxV);
        }

        /// <summary>
        /// Replaces DNk with a new list of Sources in the current Pages order, including added and
        /// duplicated entries, before signalling success.
        /// </summary>
        private void Apply()
        {
            this.args.DNk = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(this.Pages, p => p.Source));
            this.CompletionCallback.Invoke(true);
        }

        /// <summary>
        /// Leaves args untouched, so edits made in Pages are not written back.
        /// </summary>
        private void Cancel()
        {
            this.CompletionCallback.Invoke(false);
        }

        /// <summary>
        /// Writes args as it currently stands, not Pages, so edits not yet applied are not in the
        /// file. An empty or null path means the dialog was dismissed, and nothing is written.
        /// </summary>
        private void Export()
        {
            global::App.Owners.CommandArgs copy;
            copy = global::AssemblyHooks.ObjectCloner.x7214900d59106f62<global::App.Owners.CommandArgs>(this.args);
            string path;
            path = global::ViewTextHelpers.FileDialogService.GetSaveFilePath(global::App.Strings.StringTable.axG());
            if (!string.IsNullOrEmpty(path))
            {
                global::xd37a30eb5a5d0b57.DataSerializer.WriteObjects(new System.Collections.Generic.List<object>() { copy }, path, true, true);
            }
        }

        /// <summary>
        /// Only the first object read from the file is used. A null result, an empty list, or an
        /// object that is not a CommandArgs shows an error. A CommandArgs of a different runtime
        /// type shows a message naming both type names. Otherwise the pages are replaced.
        /// </summary>
        private void Import()
        {
            string path;
            path = global::ViewTextHelpers.FileDialogService.GetOpenFilePath(global::App.Strings.StringTable.axG());
            if (!string.IsNullOrEmpty(path))
            {
                System.Collections.Generic.List<object> loaded;
                loaded = global::xd37a30eb5a5d0b57.DataSerializer.ReadObjects(path, true);
                object first;
                if (loaded == null)
                {
                    first = null;
                }
                else
                {
                    first = System.Linq.Enumerable.FirstOrDefault(loaded);
                }

                global::App.Owners.CommandArgs imported;
                imported = first as global::App.Owners.CommandArgs;
                if (imported == null)
                {
                    Autodesk.Revit.UI.TaskDialog.Show(global::App.Strings.StringTable.axg(), global::App.Strings.StringTable.axH());
                }
                else
                {
                    if (imported.GetType() != this.args.GetType())
                    {
                        Autodesk.Revit.UI.TaskDialog.Show(global::App.Strings.StringTable.axg(), global::App.Strings.StringTable.axh() + imported.GetType().Name + global::App.Strings.StringTable.axI() + this.args.GetType().Name + global::App.Strings.StringTable.atW());
                    }
                    else
                    {
                        this.LoadPages(imported);
                    }
                }
            }
        }

        /// <summary>
        /// Clears Pages first, so a null DNk leaves the list empty. The new items are added in one
        /// AddRange call, each wrapping the result of x7214900d59106f62 applied to its owner.
        /// </summary>
        private void LoadPages(global::App.Owners.CommandArgs source)
        {
            this.Pages.Clear();
            if (source.DNk != null)
            {
                this.Pages.AddRange(System.Linq.Enumerable.Select(source.DNk, owner => new global::App.Ribbon.Browser.ElementLabelItem(global::AssemblyHooks.ObjectCloner.x7214900d59106f62<global::App.Owners.IOwnerName>(owner))));
            }
        }
    }
}
