/*
 * Routes ribbon button clicks and queued external requests into
 * RevitApplication.Current.ExecuteCommand. Each call is described by a RibbonCommandParameter that
 * carries the reflected method, an optional target and arguments, and an id. RibbonCommand is the
 * ICommand bound to ribbon buttons. ExternalCommandDispatcher drains DispatchRequests when Revit
 * runs its external event, finds or creates the button for each method, and executes a rebuilt
 * parameter. AddInLoader scans directories for IExternalApplication types and starts queued ones
 * on the next Idling event, tagging the ribbon items each one adds with its type name so they can
 * later be removed and restored through the settings' Tags2 list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using Annotations5;
using Configuration;

#pragma warning disable CS0067 // Event is never used

namespace Geometry5
{
	/// <summary>
	/// Expects the ribbon button itself as the command parameter and reads the
	/// RibbonCommandParameter stored on it.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	public class RibbonCommand : ICommand
	{
		public void Execute(object parameter)
		{
			// If the parameter is not a RibbonButton, or its CommandParameter is not a
			// RibbonCommandParameter, ExecuteCommand receives null.
			RevitApplication.Current.ExecuteCommand((parameter as Autodesk.Windows.RibbonButton)?.CommandParameter as RibbonCommandParameter);
		}

		public bool CanExecute(object parameter)
		{
			// A button without a method is disabled; otherwise the method's DefinitionAttribute
			// decides availability, and MaskFlags.Ok is assumed when the attribute is absent.
			MethodInfo method = (parameter as Autodesk.Windows.RibbonButton)?.CommandParameter is RibbonCommandParameter commandParameter ? commandParameter.CommandMethod : null;
			if (method == null) return false;
			return RibbonHelpers.IsAvailable(method.GetCustomAttribute<DefinitionAttribute>()?.Definition ?? MaskFlags.Ok);
		}

		#region ICommand Members

		/// <summary>
		/// Required by ICommand; this class never raises it.
		/// </summary>
		public event EventHandler CanExecuteChanged;

		#endregion
	}

	/// <summary>
	/// Read-only description of one command: the method to invoke, its optional target instance and
	/// arguments, the tab and panel it belongs to, and a request id.
	/// </summary>
	public class RibbonCommandParameter
	{
		public virtual MethodInfo CommandMethod
		{
			get { return commandMethod; }
		}

		public virtual object Target
		{
			get { return target; }
		}

		public virtual object[] Arguments
		{
			get { return arguments; }
		}

		public virtual string TabName
		{
			get { return tabName; }
		}

		public virtual string PanelName
		{
			get { return panelName; }
		}

		public virtual Guid Id
		{
			get { return id; }
		}

		/// <summary>
		/// Leaves Target and Arguments null, as used for plain buttons that call the method with
		/// nothing attached.
		/// </summary>
		public RibbonCommandParameter(MethodInfo method, string tab, string panel, Guid commandId)
		{
			commandMethod = method;
			tabName = tab;
			panelName = panel;
			id = commandId;
		}

		/// <summary>
		/// Chains to the four-argument constructor first, then adds the target and arguments.
		/// </summary>
		public RibbonCommandParameter(MethodInfo method, object commandTarget, object[] commandArguments, string tab, string panel, Guid commandId) : this(method, tab, panel, commandId)
		{
			target = commandTarget;
			arguments = commandArguments;
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly MethodInfo commandMethod = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly object target = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly object[] arguments = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string tabName = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly string panelName = "";

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Guid id = Guid.Empty;
	}

	/// <summary>
	/// Requests enqueued from anywhere are held until Revit calls Execute, and are then processed
	/// first in, first out.
	/// </summary>
	public class ExternalCommandDispatcher : IExternalEventHandler
	{
		public void Enqueue(Guid id, MethodInfo method, object target, object[] arguments)
		{
			requests.Enqueue(new DispatchRequest { Id = id, Method = method, Target = target, Arguments = arguments });
		}

		public void Execute(UIApplication uiApp)
		{
			// Count is checked again before each pass, so a request enqueued while an earlier one
			// is executing is handled in the same call.
			while (requests.Count > 0)
			{
				DispatchRequest method = requests.Dequeue();
				// Matches a visible button by MethodInfo equality with the requested method.
				Autodesk.Windows.RibbonButton button = RibbonHelpers.GetVisibleItems(ComponentManager.Ribbon).OfType<Autodesk.Windows.RibbonButton>().FirstOrDefault(rb => (rb.CommandParameter as RibbonCommandParameter)?.CommandMethod == method.Method);
				// Asks RevitApplication for a button for the method; the result can still be null,
				// which the next lines handle.
				if (button == null) button = RevitApplication.Current.EnsureRibbonButton(method.Method, true);
				RibbonCommandParameter commandParameter = button?.CommandParameter as RibbonCommandParameter;
				// Requests with no usable button are dropped without notice.
				if (commandParameter == null) continue;
				// Builds a new parameter because the fields are read-only. It keeps the button's
				// method and panel, takes the target, arguments and id from the request, and
				// leaves the tab name empty.
				commandParameter = new RibbonCommandParameter(commandParameter.CommandMethod, method.Target, method.Arguments, "", commandParameter.PanelName, method.Id);
				RevitApplication.Current.ExecuteCommand(commandParameter);
			}
		}

		public string GetName()
		{
			return "revitPusherExternalEventHandler";
		}

		private Queue<DispatchRequest> requests = new Queue<DispatchRequest>();
	}

	/// <summary>
	/// Mutable holder for one queued call. Every field starts empty or null until it is set.
	/// </summary>
	public class DispatchRequest
	{
		public Guid Id
		{
			get { return id; }
			set { id = value; }
		}

		public MethodInfo Method
		{
			get { return method; }
			set { method = value; }
		}

		public virtual object Target
		{
			get { return target; }
			set { target = value; }
		}

		public object[] Arguments
		{
			get { return arguments; }
			set { arguments = value; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Guid id = Guid.Empty;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private MethodInfo method = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object target = null;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private object[] arguments = null;
	}

	/// <summary>
	/// Forwards to a non-public instance method of RevitApplication, whose name comes from the
	/// string table, and calls it with no arguments. Its return value is cast to Result, so that
	/// method must return one. Exceptions it throws arrive wrapped in TargetInvocationException.
	/// </summary>
	[Transaction(TransactionMode.Manual)]
	public class InvokeRibbonCommand : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
		{
			return (Result)invokeMethod.Invoke(RevitApplication.Current, null);
		}

		/// <summary>
		/// Resolved once, when the type is initialized.
		/// </summary>
		private static MethodInfo invokeMethod = typeof(RevitApplication).GetMethod(Resources.StringTable.InvokeMethodName(), BindingFlags.Instance | BindingFlags.NonPublic);
	}

	/// <summary>
	/// A caller sets ElementIds and raises the external event; Execute then applies those ids to
	/// the active document's selection.
	/// </summary>
	public class ElementSelectionHandler : IExternalEventHandler
	{
		public ICollection<ElementId> ElementIds
		{
			get { return elementIds; }
			set { elementIds = value; }
		}

		public void Execute(UIApplication uiApp)
		{
			// Uses RevitApplication's own UiApplication rather than the uiApp argument, so a UI
			// document must be active.
			RevitApplication.Current.UiApplication.ActiveUIDocument.Selection.SetElementIds(ElementIds);
		}

		public string GetName()
		{
			return "setSelectedElements";
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private ICollection<ElementId> elementIds = new List<ElementId>();
	}

	/// <summary>
	/// Immutable record of one command execution: the document, method, target and arguments.
	/// </summary>
	public class ExecutionEventArgs : EventArgs
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Document document;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly MethodInfo method;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly object target;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly object[] arguments;

		public Document Document
		{
			get { return document; }
		}

		public MethodInfo Method
		{
			get { return method; }
		}

		public object Target
		{
			get { return target; }
		}

		public object[] Arguments
		{
			get { return arguments; }
		}

		public ExecutionEventArgs(
			Document currentDocument, MethodInfo commandMethod, object commandTarget, object[] commandArguments)
		{
			document = currentDocument;
			method = commandMethod;
			target = commandTarget;
			arguments = commandArguments;
		}
	}

	/// <summary>
	/// Discovers IExternalApplication types on disk, starts the queued ones, and keeps the saved
	/// list of started type names in settings.Tags2.
	/// </summary>
	public class AddInLoader
	{
		private RevitApplication application;

		private NameLists settings;

		/// <summary>
		/// Passed through ExtensionFolders.Apply, with the Revit major version appended as a
		/// subfolder.
		/// </summary>
		private const string DefaultExtensionsDirectory = "C:\\ProgramData\\BHoM\\Extensions\\Revit";

		/// <summary>
		/// Gets the directories that are searched for add-in assemblies
		/// </summary>
		public IEnumerable<string> ExtensionPaths
		{
			// Lazy, so it reflects changes to settings.Names up to the point of enumeration.
			get
			{
				foreach (string dir in
					settings.Names)
					yield return dir;
			}
		}

		/// <summary>
		/// Every add-in type found so far. Types already listed are skipped when another directory
		/// is loaded.
		/// </summary>
		private List<Type> availableTypes = new List<Type>();

		/// <summary>
		/// Types waiting to be started on the next Idling event.
		/// </summary>
		private List<Type> pendingTypes = new List<Type>();

		/// <summary>
		/// Order matters: settings must exist before LoadDirectories reads settings.Names, and
		/// types must be loaded before RestoreApplications looks them up.
		/// </summary>
		internal AddInLoader()
		{
			application = RevitApplication.Current;
			settings = RevitUiExtensions.GetOrCreateCommandInstance(typeof(NameLists)) as NameLists;
			if (application.PrimaryService != null) application.PrimaryService.RegisterProvider(settings);
			LoadDirectories();
			AddManagerButton();
			RestoreApplications();
		}

		/// <summary>
		/// Get all the classes that implement the interface IExternalApplication in the searched directories
		/// </summary>
		/// <returns>Colection of the class that implement the interface IExternalApplication </returns>
		public IEnumerable<Type> GetLoadedTypes()
		{
			return availableTypes ?? new List<Type>();
		}

		/// <summary>
		/// Get the assemblyes (DLL) that are currently loaded in the Fentetor Revit tab
		/// </summary>
		/// <returns>Colection of all the classes that implement the interface IExternalApplication, within assemblyes found in the searched directories</returns>
		public IEnumerable<Type> EnumerateTypes()
		{
			// Maps each saved name in Tags2 to a loaded type, keeps Tags2 order, and drops names
			// that have no match.
			foreach (Type type in
				settings.Tags2.Select(FindAvailableType))
			{
				if (type == null) continue;
				yield return type;
			}
		}

		/// <summary>
		/// Get the classes behind the hidden items of the Revit ribbon
		/// </summary>
		/// <returns>Colection of all the classes that implement the interface IExternalApplication, within assemblyes found in the searched directories</returns>
		public IEnumerable<Type> GetRibbonTypes()
		{
			return GetRibbonTypes(ComponentManager.Ribbon);
		}

		/// <summary>
		/// Gets the class that is IExternalApplication using it's ToString()
		/// </summary>
		/// <param name="className">The full name of the class</param>
		/// <returns>The class that implement the interface IExternalApplication, within the classes currently loaded</returns>
		public Type FindType(string className)
		{
			// Type.ToString() on a non-generic type gives its namespace-qualified name, which is
			// the key used throughout this class.
			return EnumerateTypes().FirstOrDefault(type => type.ToString() == className);
		}

		/// <summary>
		/// Adds a class that implements IExternalApplication by it's string to the list of loaded RevitPlugins
		/// </summary>
		public void QueueType(string className)
		{
			// Only types found while loading directories can be queued; unknown names are ignored.
			Type type = availableTypes?.FirstOrDefault(t => t.ToString() == className);
			if (type == null) return;
			pendingTypes.Add(type);
			// Startup is deferred to Idling. Each call adds a subscription, and each OnIdling run
			// removes one.
			application.ControlledApplication.Idling += OnIdling;
		}

		/// <summary>
		/// Overload function that calls the parent function that adds a class which ToString() it uses
		/// </summary>
		public void QueueType(Type type)
		{
			QueueType(type.ToString());
		}

		/// <summary>
		/// Tries to remove a RevitPlugin from the Fentetor tab
		/// </summary>
		public bool RemoveApplication(string className)
		{
			// StartApplication sets UID to the type name on every ribbon item an application adds,
			// so this finds all of them.
			List<Autodesk.Windows.RibbonItem> items = RibbonHelpers.GetVisibleItems(ComponentManager.Ribbon).Where(b => b.UID == className).ToList();
			foreach (Autodesk.Windows.RibbonItem item in items)
				DialogRegistry.RemoveItem(item);
			// Removal counts as successful if any ribbon item or pending entry matched.
			bool removed = items.Count != 0;
			for (int i = 0; i < pendingTypes.Count; i++)
			{
				if (pendingTypes[i].ToString() == className)
				{
					removed = true;
					// Only the first matching pending entry is removed.
					pendingTypes.RemoveAt(i);
					break;
				}
			}
			// Dropping the name from Tags2 keeps EnumerateTypes and RestoreApplications from
			// seeing it again.
			if (removed) settings.Tags2.Remove(className);
			return removed;
		}

		/// <summary>
		/// Add a directory to the directory list from the Fentetor tab
		/// </summary>
		/// <param name="directory">The full path of the directory</param>
		public void AddPath(string directory)
		{
			// A directory that does not exist is neither loaded nor saved. One that is already
			// listed is loaded again and only triggers a warning.
			if (!LoadDirectory(directory)) return;
			if (!settings.Names.Contains(directory)) settings.Names.Add(directory);
			else Diagnostics.Logger.Warning("Failed to add directory to directory list: " + directory);
		}

		/// <summary>
		/// Removes a directory to the directory list from the Fentetor tab
		/// </summary>
		/// <param name="directory">The full path of the directory</param>
		public void RemovePath(string directory)
		{
			if (settings.Names.Contains(directory)) settings.Names.Remove(directory);
			else Diagnostics.Logger.Error("Failed to remove directory from directory list: " + directory);
		}

		private void AddManagerButton()
		{
			try
			{
				// Registers ShowTypeFolderWindow; its attributes below supply the availability
				// rule and the label.
				application.AddRibbonButton(ShowTypeFolderWindow, "", "");
			}
			catch (Exception ex)
			{
				TaskDialog.Show("Error in RevitPlugins.CRevitPlugins", "Error on adding RevitPlugin: \n\r" + ex.Message);
			}
		}

		/// <summary>
		/// Collects the classes behind the hidden ribbon items
		/// </summary>
		private HashSet<Type> GetRibbonTypes(RibbonControl ribbon)
		{
			// The HashSet collapses hidden items that map to the same type.
			return new HashSet<Type>(RibbonHelpers.GetHiddenRibbonItems(ribbon).Select(ItemToType).Where(c => c != null));
		}

		private Type FindTypeForItem(Autodesk.Windows.RibbonItem item) => availableTypes?.FirstOrDefault(t => t.ToString() == item.UID);

		private void RestoreApplications()
		{
			if (availableTypes == null) return;
			// Tags2 is emptied before restoring because StartApplication adds each name back only
			// when that application actually starts. Names that fail therefore drop out.
			List<string> typeNames = settings.Tags2;
			settings.Tags2 = new List<string>();
			// Errors are gathered so that all of them appear in one dialog at the end.
			string errors = "";
			foreach (string typeName in
				typeNames)
			{
				try
				{
					Type type = availableTypes.FirstOrDefault(t => t.ToString() == typeName);
					if (type == null)
					{
						errors += "\n\rFailded to locate Type: " + typeName + '.';
						continue;
					}
					QueueType(type);
				}
				catch (Exception ex)
				{
					errors += ex.Message + "\n\r";
				}
			}
			if (!string.IsNullOrWhiteSpace(errors)) TaskDialog.Show("RevitaPlugins.CRevitPlugins", "Exceptions that ocurred: " + errors);
		}

		private void LoadDirectories()
		{
			// The default directory is loaded first, then the user-added ones.
			LoadDirectory(Path.Combine(
				ExtensionFolders.Apply(DefaultExtensionsDirectory), RibbonHelpers.GetRevitMajorVersion(application.ControlledApplication).ToString()));
			foreach (string directory in
				settings.Names)
			{
				LoadDirectory(directory);
			}
		}

		private bool LoadDirectory(string directory)
		{
			if (!Directory.Exists(directory))
			{
				TaskDialog.Show("RevitaPlugins.CRevitPlugins", "Failed to locate directory: " + directory + "\nSkipped");
				return false;
			}

			List<Assembly> assemblies = Diagnostics.Logger.LoadAssemblies(directory, "dll", true, false);
			availableTypes.AddRange(assemblies.SelectMany(GetAddInTypes));
			return true;
		}

		private IExternalApplication StartApplication(Type type)
		{
			// Abstract types cannot be instantiated.
			if (type == null || type.IsAbstract) return null;
			string typeName = type.ToString();
			// Skips a type if Revit already has an application of the same type name loaded.
			foreach (IExternalApplication loaded in application.ControlledApplication.LoadedApplications)
			{
				if (((object)loaded).GetType().ToString() == typeName) return null;
			}
			// Snapshot taken before OnStartup, so the items that appear afterwards can be
			// attributed to this application.
			List<Autodesk.Windows.RibbonItem> existingItems = RibbonHelpers.GetRibbonItems(ComponentManager.Ribbon).ToList();
			// Items already tagged with this type name mean it was started before, so it is not
			// started twice.
			if (existingItems.Any(a => a.UID == typeName)) return null;
			IExternalApplication externalApplication = Activator.CreateInstance(type) as IExternalApplication;
			externalApplication.OnStartup(application.ControlledApplication);
			foreach (Autodesk.Windows.RibbonItem item in
				RibbonHelpers.GetRibbonItems(ComponentManager.Ribbon).Except(existingItems))
			{
				item.UID = typeName;
			}
			// Recorded so that RestoreApplications can start it again.
			settings.Tags2.Add(type.ToString());
			return externalApplication;
		}

		private void OnIdling(object sender, Autodesk.Revit.UI.Events.IdlingEventArgs e)
		{
			// Unsubscribes first, so the handler runs once for each subscription.
			application.ControlledApplication.Idling -= OnIdling;
			foreach (Type type in pendingTypes)
			{
				StartApplication(type);
			}
			// Cleared after the loop, which also discards types that StartApplication skipped.
			pendingTypes.Clear();
		}

		[DefinitionAttribute(MaskFlags.OK), LabelAttribute2("Compute.png")]
		private void ShowTypeFolderWindow()
		{
			ElementSelection.TypeFolderWindow window = new ElementSelection.TypeFolderWindow();
			window.ShowDialog();
		}

		private Type FindAvailableType(string className)
		{
			return availableTypes.FirstOrDefault(d => d.ToString() == className);
		}

		private Type ItemToType(Autodesk.Windows.RibbonItem item) => FindTypeForItem(item);

		private IEnumerable<Type> GetAddInTypes(Assembly assembly) => assembly.GetTypes().Where(IsNewAddInType);

		private bool IsNewAddInType(Type t) => typeof(IExternalApplication).IsAssignableFrom(t) && !availableTypes.Contains(t);
	}
}
