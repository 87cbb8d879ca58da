/*
 * Holds one settings object per plugin type, loaded when the registry is built, plus providers
 * registered by their runtime type, and writes all of them out when the Revit ribbon unloads.
 * Typed lookups return the stored instance for a type. Property copying overwrites that stored
 * instance in place from another object of the same type.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;

namespace Geometry5
{
  public class PaneRegistry
  {
    private RevitApplication application;
    /// <summary>
    /// Keyed by concrete plugin type; only types stored by LoadSettings can be looked up.
    /// </summary>
    private System.Collections.Generic.Dictionary<System.Type, Configuration.IValidatable>  settingsByType = new System.Collections.Generic.Dictionary<System.Type, Configuration.IValidatable>();
    private System.Collections.Generic.Dictionary<System.Type, App.Contracts3.IConfigEntry>  providers = new System.Collections.Generic.Dictionary<System.Type, App.Contracts3.IConfigEntry>();
    internal PaneRegistry()
    {
      application =  RevitApplication.Current;
      // Load the settings of every plugin type.
      LoadSettings();
      // Save the settings when the ribbon is unloaded.
      Autodesk.Windows.RibbonControl ribbon = Autodesk.Windows.ComponentManager.Ribbon;
      // Saving is tied to the ribbon's Unloaded event, so settings are written only when it fires.
      ribbon.Unloaded += this.OnRibbonUnloaded;
    }

    public T GetPane<T>() where T : Configuration.IValidatable
    {
      Configuration.IValidatable  pane =  this.GetPane(typeof(T));
      if(pane is  T)
        return (T) pane;
      // A null entry, or one that is not a T, yields default(T).
      return default(T);
    }
    public void CreatePane<T>() where T : Configuration.IValidatable
    {
      // Needs a public parameterless constructor; the new object's default values are copied onto
      // the registered instance, so existing holders of that instance see the reset values.
      Configuration.IValidatable  pane =  Activator.CreateInstance(typeof(T)) as Configuration.IValidatable;
      CopyProperties(pane);
    }
    /// <summary>
    /// Copies every public property by reflection; read-only properties are skipped.
    /// </summary>
    public void CopyProperties<T>(T source) where T : Configuration.IValidatable
    {
      // Uses the runtime type, so a subclass passed as its base type still finds the subclass's
      // registered instance and copies all of its properties.
      Type object_type = source.GetType();
      Configuration.IValidatable  target =  this.GetPane(object_type);
      System.Reflection.PropertyInfo[] array = object_type.GetProperties();
      System.Reflection.PropertyInfo[]  array2 = array;
        for(int i = 0; i <  array2.Length;  i ++)
        {
          System.Reflection.PropertyInfo  propertyInfo = array2[i];
          if (!propertyInfo.CanWrite)
            continue;
          object  value = propertyInfo.GetValue(source);
            // Values are assigned as returned, so reference-typed property values end up shared
            // between source and target.
            propertyInfo.SetValue(target, value);
        }
    }
    internal bool RegisterProvider(App.Contracts3.IConfigEntry provider)
    {
      // A null provider gives a null type and returns false without logging.
      Type  type = provider?.GetType();
      if  (type != null)
      {
        // The first registration per type wins; later ones are logged and return false.
        if (!this.providers.ContainsKey(type))
        {
          this.providers[type] = provider;
          return true;
        }
        Diagnostics.Logger.Log(string.Format(Resources.StringTable.ProviderAlreadyRegisteredFormat(), type));
      }
      return false;
    }
    private Configuration.IValidatable GetPane(Type type)
    {
      if(!typeof(Configuration.IValidatable).IsAssignableFrom(type))
      {
        Autodesk.Revit.UI.TaskDialog.Show(Resources.StringTable.InvalidTypeTitle(), type?.FullName + Resources.StringTable.InvalidTypeMessage());
        return null;
      }
      // The indexer throws KeyNotFoundException for a valid type that LoadSettings did not store.
      return  this.settingsByType[type];
    }

    private void LoadSettings()
    {
      foreach (Type  defaultSettingsType in RibbonHelpers.GetPluginTypes( this.application.ControlledApplication))
      {
        Configuration.IValidatable  defaultSettings =  RevitUiExtensions.GetOrCreateCommandInstance(defaultSettingsType) as Configuration.IValidatable;
        // Types that produce null or a non-IValidatable instance are skipped.
        if(defaultSettings != null)
          this.settingsByType[defaultSettingsType] =  defaultSettings;
      }
    }

    private void SaveSettings(App.Contracts3.Command command)
    {
      string  text =  RibbonHelpers.GetTypeDataPath(command.GetType());
        // Each object is written as a one-item list to the path RibbonHelpers gives for its type.
        App.FileExtensions.FileUtils.WriteObjects(new System.Collections.Generic.List<object>(){command}, text, true, true);
    } 
    private void OnRibbonUnloaded(object sender, System.EventArgs args)
    {
      SaveAll();
    }
    private void SaveAll()
    {
      // Settings objects are saved before providers.
      foreach (App.Contracts3.Command  command in  settingsByType.Values)
      {
        this.SaveSettings(command);
      }
      foreach (App.Contracts3.Command  provider in  providers.Values)
      {
        this.SaveSettings(provider);
      }
    }    
  }
}
