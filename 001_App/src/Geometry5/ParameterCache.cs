/*
 * Keeps, for each method, the argument values it was last called with. Revit elements, categories
 * and worksets, alone or in sequences, are replaced by their ids before storing. The table is
 * static, so every ParameterCache instance shares the same entries, keyed by the name
 * RevitExtensions2.GetMethodFullName builds for the method.
 */
using System;
using System.Linq;
using System.Windows.Input;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using Autodesk.Revit.DB.ExternalService;
using Autodesk.Revit.UI.Events;
using System.Collections.Generic;

namespace Geometry5
{
  /// <summary>
  /// Caches the argument values last used for each method, keeping only the ids
  /// of elements, categories and worksets.
  /// </summary>
  public class ParameterCache
  {
    /// <summary>
    /// The outer key is the method's full name; the inner key is the argument name.
    /// </summary>
    private static System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>  cache =  new System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, object>>(); 
    internal ParameterCache()
    {
    }
    public System.Collections.Generic.Dictionary<string, object> GetCachedValues(System.Reflection.MethodInfo  method)
    {
      string  text = RevitHelpers.RevitExtensions2.GetMethodFullName(method);
        // Returns the stored dictionary itself, so a caller's edits change the cache; a method
        // never cached yields null.
        if(cache.ContainsKey(text))
          return  cache[text];
      return null;
    }
    public void  CacheValues(System.Reflection.MethodInfo method, System.Collections.Generic.Dictionary<string, object> values)
    {
      // A new dictionary is built, leaving the caller's values unchanged.
      System.Collections.Generic.Dictionary<string, object> d = new System.Collections.Generic.Dictionary<string, object>();
      foreach (KeyValuePair<string, object> current in values)
      {
        // A null value gives a null type, and IsAssignableFrom(null) is false, so null falls
        // through to the last branch and is stored as null.
        Type object_type = (current.Value != null) ? current.Value.GetType() : null;
        if (typeof(Element).IsAssignableFrom(object_type))
        {
          d[current.Key] = ((Element)current.Value).Id;
        }
        else if (typeof(IEnumerable<Element>).IsAssignableFrom(object_type))
        {
          // Generic covariance lets List<Wall> match IEnumerable<Element>, so a list of three
          // walls is stored as a List<ElementId> of three ids.
          d[current.Key] = ((IEnumerable<Element>)current.Value).Select((Element element) => element.Id).ToList<ElementId>();
        }
        else if (typeof(Category).IsAssignableFrom(object_type))
        {
          d[current.Key] = ((Category)current.Value).Id;
        }
        else if (typeof(IEnumerable<Category>).IsAssignableFrom(object_type))
        {
          d[current.Key] = ((IEnumerable<Category>)current.Value).Select((Category category) => category.Id).ToList<ElementId>();
        }
        else if (typeof(Workset).IsAssignableFrom(object_type))
        {
          d[current.Key] = ((Workset)current.Value).Id;
        }
        else if (typeof(IEnumerable<Workset>).IsAssignableFrom(object_type))
        {
          // Workset ids stay WorksetId, while elements and categories become ElementId.
          d[current.Key] = ((IEnumerable<Workset>)current.Value).Select((Workset workset) => workset.Id).ToList<WorksetId>();
        }
        else
        {
          // All other values, such as numbers and strings, are stored unchanged.
          d[current.Key] = current.Value;
        }
      }
      // Replaces any earlier entry for the same method.
      cache[RevitHelpers.RevitExtensions2.GetMethodFullName(method)] = d;  
    }
  }
}
