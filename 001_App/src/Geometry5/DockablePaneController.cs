/*
 * Adds a Revit dockable pane and two ribbon buttons: one opens the pane, and the other opens the
 * discipline selection dialog. The pane's visibility follows an IsActive flag kept in the
 * settings. The constructor registers the pane and waits for the first Idling event, which
 * subscribes to document creation, document opening and pane visibility changes. The first
 * document created or opened restores the pane's last visibility, asking for disciplines when none
 * exist, and then unsubscribes both document events. Discipline changes made through Disciplines
 * are stored in the settings collection and announced to handlers added with AddChangedHandler.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;

namespace Geometry5
{
  /// <summary>
  /// Manage a dockable pane.
  /// </summary>
  public class DockablePaneController
  {
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private System.EventHandler changedHandler;
    private RevitApplication application;
    /// <summary>
    /// Holds the stored disciplines and the IsActive flag that records whether the pane was last
    /// shown.
    /// </summary>
    private Configuration.ItemCollection settings;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly System.Guid instanceId =  System.Guid.NewGuid();
    /// <summary>
    /// A fresh Guid is generated for each constructed controller, so the pane id differs from one
    /// construction to the next.
    /// </summary>
    private Autodesk.Revit.UI.DockablePaneId paneId = new Autodesk.Revit.UI.DockablePaneId(System.Guid.NewGuid());
    public System.Collections.Generic.IEnumerable<Model.Options.Layer> Disciplines
    {
      // Yields lazily, so an enumeration reads the settings list as it is while being iterated.
      get
      {
        foreach (Model.Options.Layer discipline in settings.Items)
          yield return discipline;
      }
      set
      {
        // Assigning null while nothing is stored does nothing and raises no event.
        if (value == null && settings.Items.Count == 0)
          return;
        // The list is replaced and Changed raised when value is null while items exist, when the
        // counts differ, or when value holds an item not already stored (compared with ==).
        // Example: stored [A, B] and value [B, A] have equal counts and no new item, so nothing
        // happens; value [A, C] replaces the list because C is new.
        if (!((value != null || settings.Items.Count == 0) && System.Linq.Enumerable.Count(value) == settings.Items.Count) || System.Linq.Enumerable.Any(value, new System.Func<Model.Options.Layer, bool>(IsNewDiscipline)))
        {
          settings.Items.Clear();
          if (value != null) settings.Items.AddRange(value);
          // Handlers receive a null EventArgs.
          OnChanged(null);
        }
      }
    }
    public System.Guid InstanceId
    {
      get{ return   instanceId;}
    }
    public System.Guid PaneGuid
    {
      get
      {
        return   paneId.Guid;
      }
    }
    internal DockablePaneController()
    {
      // Retrieve the singleton instance of RevitApplication.
      application =  RevitApplication.Current;

      settings =  (RevitUiExtensions.GetOrCreateCommandInstance(typeof(Configuration.ItemCollection)) as Configuration.ItemCollection);

      // Without a primary service the settings are still used here but are not registered with it.
      if (application.PrimaryService != null)
        application.PrimaryService.RegisterProvider(settings);

      AddShowPaneButton();
      AddSelectDisciplineButton();

      // Now create and register a new instance of the dockable pane.
      ElementSelection.DockablePage  paneProvider = new ElementSelection.DockablePage( );
      application.ControlledApplication.RegisterDockablePane(paneId, Resources.StringTable.PaneTitle(), paneProvider);
      // Document events are attached later from the Idling handler, using the UIApplication passed
      // as its sender.
      application.ControlledApplication.Idling += 
        new EventHandler<IdlingEventArgs>(OnIdling);
    }
    public void AddChangedHandler(System.EventHandler handler)
    {
      if (null != handler)
      {
        System.EventHandler  expected;
        System.EventHandler  current = this.changedHandler;
        // If another thread replaced the field after it was read, CompareExchange returns that
        // newer value, which differs from expected, so the loop retries and combines with it.
        do
        {
          expected = current;
          System.EventHandler  combined = (System.EventHandler)System.Delegate.Combine(expected, handler);
          current = System.Threading.Interlocked.CompareExchange(ref this.changedHandler, combined, expected);
        }
        while (current != expected);
      }
    }
    public void RemoveChangedHandler(System.EventHandler handler)
    {
      if (null != handler)
      {
        System.EventHandler  expected;
        System.EventHandler  current = this.changedHandler;
        do
        {
          expected = current;
          // Delegate.Remove drops the last matching entry; an absent handler leaves the list
          // unchanged.
          System.EventHandler  remaining = (System.EventHandler)System.Delegate.Remove(expected, handler);
          current = System.Threading.Interlocked.CompareExchange(ref this.changedHandler, remaining, expected);
        }
        while (current !=  expected);
      }
    }
      
    private void OnChanged(System.EventArgs args)
    {
      changedHandler?.Invoke(this,args);
    }
    private void AddShowPaneButton()
    {
      try
      {
        application.AddRibbonButton(new System.Action(ShowPane), Resources.StringTable.Text010(), Resources.StringTable.Text010());
      }
      catch (System.Exception  exception)
      {
        // A failure is only reported in a dialog, so the constructor still goes on to register the
        // pane.
        Autodesk.Revit.UI.TaskDialog.Show(Resources.StringTable.ErrorTitle(), Resources.StringTable.ErrorMessagePrefix() + exception.Message);
      }
    }
    /// <summary>
    /// Removing a newly created delegate detaches the original because delegates compare equal by
    /// target object and method.
    /// </summary>
    private void OnIdling(object sender, IdlingEventArgs args)
    {
      // Only the first Idling event is handled.
      application.ControlledApplication.Idling -= 
        new EventHandler<IdlingEventArgs>(OnIdling);

      //try to show the pane if the document is opened:
      (sender as UIApplication).Application.DocumentCreated += new EventHandler<DocumentCreatedEventArgs>(OnDocumentCreated);
      (sender as UIApplication).Application.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(OnDocumentOpened);
      application.ControlledApplication.DockableFrameVisibilityChanged += new EventHandler<DockableFrameVisibilityChangedEventArgs>(OnDockableFrameVisibilityChanged);
    }
    private void OnDocumentCreated(object sender, DocumentCreatedEventArgs args)
    {
      // Both document handlers detach together, so only the first document created or opened
      // triggers the restore.
      RestorePaneVisibility();
      DetachDocumentHandlers();
    }
    private void OnDocumentOpened(object sender, DocumentOpenedEventArgs args)
    {
      RestorePaneVisibility();
      DetachDocumentHandlers();
    }
    /// <summary>
    /// Hides the pane if it was last closed. Otherwise, with no disciplines, it asks for them and
    /// hides the pane if the dialog is cancelled or still leaves none. An active pane with
    /// disciplines is left as it is, and any exception is ignored.
    /// </summary>
    private void RestorePaneVisibility()
    {
      try
      {
        DockablePane dockablePane = application.ControlledApplication.GetDockablePane(paneId);
        if (!this.settings.IsActive)
        {
          dockablePane.Hide();
          return;
        }

        if (!this.HasDisciplines())
        {
          ElementSelection.SelectionDialog  discipline_setter = new ElementSelection.SelectionDialog();
          // GetValueOrDefault treats a null dialog result like false, so closing the dialog
          // without an answer hides the pane.
          bool? flag = discipline_setter.ShowDialog();
          if (flag.GetValueOrDefault())
          {
            if (!this.HasDisciplines())
            {
              this.ShowNoDisciplineMessage();
              dockablePane.Hide();
            }
          }
          else
            dockablePane.Hide();
        }
      }
      catch
      {
      }
      
    }
    private void DetachDocumentHandlers()
    {
      application.UiApplication.Application.DocumentCreated -= new EventHandler<DocumentCreatedEventArgs>(OnDocumentCreated);
      application.UiApplication.Application.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(OnDocumentOpened);
    }
    private void OnDockableFrameVisibilityChanged(object sender, DockableFrameVisibilityChangedEventArgs args)
    {
      if (args.PaneId != paneId)
        return;
      // Events arrive for every dockable pane; only this pane's shown state is written to
      // IsActive, which RestorePaneVisibility reads.
      this.settings.IsActive = args.DockableFrameShown;
    }
    private void AddSelectDisciplineButton()
    {
      try
      {
        application.AddRibbonButton(new System.Action(SelectDiscipline), Resources.StringTable.Text010(), Resources.StringTable.Text010());
      }
      catch (System.Exception  exception)
      {
        Autodesk.Revit.UI.TaskDialog.Show(Resources.StringTable.ErrorTitle(), Resources.StringTable.ErrorMessagePrefix() + exception.Message);
      }
    }
    private bool HasDisciplines()
    {
      // Reads the disciplines held by TertiaryService on the current application, not this
      // controller's settings field.
      IEnumerable<Model.Options.Layer> disciplines = RevitApplication.Current.TertiaryService.Disciplines;
      return System.Linq.Enumerable.Any(disciplines);
    }
    private void ShowNoDisciplineMessage()
    {
      TaskDialog.Show(Resources.StringTable.NoDisciplineTitle(), Resources.StringTable.NoDisciplineMessage());
    }
      
      
    [Annotations5.Definition(Annotations5.MaskFlags.OK)]
    [Annotations5.LabelAttribute2("Query.png")]
    private void ShowPane()
    {
      if(application.UiApplication.ActiveUIDocument == null)
      {
        TaskDialog.Show(Resources.StringTable.NoDocumentTitle(), Resources.StringTable.NoDocumentMessage());
        return;
      }

      // Same prompt as RestorePaneVisibility, but a cancelled dialog or an empty result just
      // returns and leaves the pane as it was.
      if(!this.HasDisciplines())
      {
        ElementSelection.SelectionDialog  discipline_setter = new ElementSelection.SelectionDialog();
        bool? flag = discipline_setter.ShowDialog();
        if(flag.GetValueOrDefault())
        {
          if (!this.HasDisciplines())
          {
            this.ShowNoDisciplineMessage();
            return;
          }
        }  
        else
          return;
      }
      DockablePane dockablePane = application.ControlledApplication.GetDockablePane(paneId);
      dockablePane.Show(); 
    }

    [Annotations5.LabelAttribute2("SelectDiscipline.png")]
    [Annotations5.Definition(Annotations5.MaskFlags.OK)]
    private void SelectDiscipline()
    {
      // The dialog is shown even when disciplines already exist; cancelling it changes nothing.
      ElementSelection.SelectionDialog  discipline_setter = new ElementSelection.SelectionDialog();
      bool?  flag = discipline_setter.ShowDialog();
      if(flag.GetValueOrDefault())
      {
        if (!this.HasDisciplines())
        {
          this.ShowNoDisciplineMessage();
          // Confirming with no disciplines hides the pane; errors from the lookup or Hide are
          // ignored.
          try
          {
              DockablePane dockablePane = application.ControlledApplication.GetDockablePane(paneId);
              dockablePane.Hide();
          }
          catch
          {
          }
          
        }
      }
    }

    private bool IsNewDiscipline(Model.Options.Layer  candidate)
    {
        // True when no stored item equals candidate under ==, so every candidate counts as new
        // against an empty list.
        return  System.Linq.Enumerable.All(settings.Items ,  new System.Func<Model.Options.Layer, bool>(existing => !(candidate == existing)));
    }
  }
}
