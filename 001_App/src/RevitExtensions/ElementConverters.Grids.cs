// GetOrCreateGrid: a grid record into a host grid.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using App.Geometry;
using Mapping;
using static System.Math;

namespace RevitExtensions;

public static partial class ElementConverters
{
   //grids
   public static Autodesk.Revit.DB.Element GetOrCreateGrid(this App.Configuration.SettingEntry entry,
                                                           Document                 doc,
                                                           Options.ConfigRoot       options                 = null,
                                                           Dictionary<Guid, List<long>> elementMap = null)
   {
      // An element already mapped to this entry's UniqueId is returned unchanged, without renaming
      // it or setting its parameters again.
      Autodesk.Revit.DB.Element grid = elementMap.GetSingleElementByGuid<Grid>(doc, entry.UniqueId);
      if (grid != null)
         return grid;
      
      options = options.EnsureRoot();
      
      // Closed targets are logged and give no grid.
      if (entry.Target.IsClosedLoop(1E-6))
      {
         Diagnostics.Logger.RecordError(Resources.StringTable.My() + entry.UniqueId.ToString());
         return null;
      }
      
      var loop = entry.Target.ExpandInstrument().ToList();
      if (loop.Count == 0) return null;
      // A single piece makes a plain grid, which takes only a Line or an Arc; any other curve type
      // is logged and gives null.
      if (loop.Count == 1)
      {
         var crv = entry.Target.EdgeToCurve();
              if (crv is            Line l)     grid = Grid.Create(doc, l);
         else if (crv is            Arc  a)     grid = Grid.Create(doc, a);
         else
         {
            Diagnostics.Logger.RecordError(Resources.StringTable.MZ() + entry.UniqueId.ToString());
            return null;
         }
      }
      else
      {
         // For several pieces every piece must be a Line or an Arc, and the loop must lie in one
         // plane, which GetPlane checks; otherwise the failure is logged and null returned.
         var curveLoop = new CurveLoop();
         foreach (var crv in loop)
         {
            var c = crv.EdgeToCurve();
            if (c is Line || c is Arc)
            {
               curveLoop.Append(c);
            }
            else
            {
               Diagnostics.Logger.RecordError(Resources.StringTable.MZ() + entry.UniqueId.ToString());
               return null;
            }
         }

         Plane p;
         try
         {
            p = curveLoop.GetPlane();
         }
         catch
         {
            Diagnostics.Logger.RecordError(Resources.StringTable.Mz() + entry.UniqueId.ToString());
            return null;
         }

         SketchPlane sP       = SketchPlane.Create(doc, p);
         ElementId   gridType = doc.GetDefaultElementTypeId(ElementTypeGroup.GridType);
         ElementId   gridId   = MultiSegmentGrid.Create(doc, gridType, curveLoop, sP.Id);
         grid = doc.GetElement(gridId);
      }

      FamilyLoaderExtensions.ReportMissingElement(grid, entry);
      if (grid == null) return null;
      
      // A failed rename is logged, and the grid is still kept and registered.
      try
      {
         grid.Name = entry.Description;
      }
      catch
      {
         Diagnostics.Logger.RecordWarning(string.Format(Resources.StringTable.mA(), entry.Description, grid.Name, entry.UniqueId));
      }
      //finally the params and the element map
      grid.ExchangeParameters((App.Contracts3.IEntity)entry, options);
      elementMap.CacheEntity((App.Contracts3.IEntity)entry, grid);
      return grid;

   }
}
