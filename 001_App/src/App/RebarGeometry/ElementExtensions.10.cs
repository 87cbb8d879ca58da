using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;

namespace App.RebarGeometry 
{
  public static partial class ElementExtensions 
  {    

    public static App.Settings.SettingsBase ConvertDynamic( 
    this App.Settings.SettingsBase ay )
    {   
      // The dynamic cast picks the CopyToPlain overload by runtime type; any type without its own
      // overload falls back to the SettingsBase one, which returns the input unchanged.
      return CopyToPlain( ( dynamic )ay );
    }
    public static App.Settings.SettingsBase CopyToPlain( 
    this App.Settings.GeometrySettings ay )
    {
      return new App.Settings.NamedOptions (  )
      {
        Label = ay.Label,
        Detail = ay.Detail,
        Payload = new global::Configuration2.FlagOptions (  )
        { Render = ay.Payload.Render   },
      };
    }
    public static App.Settings.SettingsBase CopyToPlain( 
    this App.Settings.ElementSettings ay )
    {
      return new App.Settings.SettingsFilter (  )
      {
        Label = ay.Label,
        Detail = ay.Detail,
        Payload = new global::Configuration2.FlagOptions (  )
        { Render = ay.Payload.Render  },
      };
    }
    public static App.Settings.SettingsBase CopyToPlain( 
    this App.Settings.SettingsBase ay )
    => ay;
    public static System.Collections.Generic.List<Autodesk.Revit.DB.Element> CollectFilteredElements( 
    this Autodesk.Revit.DB.Document ay )
    {
      Autodesk.Revit.DB.ElementCategoryFilter az = 
      new Autodesk.Revit.DB.ElementCategoryFilter( Autodesk.Revit.DB.BuiltInCategory.OST_Rooms );
      Autodesk.Revit.DB.ElementCategoryFilter ba = 
      new Autodesk.Revit.DB.ElementCategoryFilter( Autodesk.Revit.DB.BuiltInCategory.OST_MEPSpaces );
      Autodesk.Revit.DB.LogicalOrFilter bb = 
      new Autodesk.Revit.DB.LogicalOrFilter( az , ba );
      Autodesk.Revit.DB.FilteredElementCollector bc = 
      new Autodesk.Revit.DB.FilteredElementCollector( ay ).WherePasses( bb );
      return bc . ToList ( );
    }
    public static System.Collections.Generic.List<Autodesk.Revit.DB.Phase> GetPhasesReversed( 
    this Autodesk.Revit.DB.Document ay )
    {
      System.Collections.Generic.List<Autodesk.Revit.DB.Phase> az = 
      new System.Collections.Generic.List<Autodesk.Revit.DB.Phase>(  );
      foreach(Autodesk.Revit.DB.Phase bb in ay.Phases )
      az.Add( bb );
      // Phases are reversed so the latest phase is tried first when looking for a containing room.
      az.Reverse(  );
      return az;
    }
    public static Autodesk.Revit.DB.ForgeTypeId GetMeasurableSpec( 
    this Autodesk.Revit.DB.ForgeTypeId ay )
    {
      if(ay == null )
      return null ;
      foreach( Autodesk.Revit.DB.ForgeTypeId bc in 
      Autodesk.Revit.DB.UnitUtils.GetAllMeasurableSpecs(  ) )
      {
        System.Collections.Generic.IList<Autodesk.Revit.DB.ForgeTypeId> bd = 
        Autodesk.Revit.DB.UnitUtils.GetValidUnits( bc );
        // The first measurable spec whose valid units include this unit is returned; an unknown
        // unit gives null.
        if(bd != null && bd . Contains ( ay ) == true )
        return bc;
      }
      return null;
    }
  }
}
