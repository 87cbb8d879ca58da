using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using RevitToolsCore;
using AssemblyHooks;

using App.Scheduling;
using ScheduleModels;
using Modes;
using Alignment = Modes.Alignment;
using App.Owners;

using App.Options;
using ElementFiltering;

using App.Strings;
using App.Queries;
using CollectionModels;
using PageEditorViewModel = PaneViewModels.MainViewModel;
using RevitExtensions;
using RoomData;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Electrical;
using System.Linq.Expressions;

using Autodesk.Revit.UI;

using Autodesk.Revit.ApplicationServices;
using System.Windows.Media.Media3D;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        /// <summary>
        /// Tries to set the level parameters of this element such that it is located on the input
        /// level. Returns true if successful, and false otherwise. The changes are made within a
        /// subtransaction, which is rolled back if the element does not keep its location.
        /// </summary>
        private static Boolean TryAssignLevel(this Element w, Level x)
        {
            Document dc = w.Document;
            XYZ uv = GetCurveMidPoint(w, Alignment.Value1);
            List<Level> levs = GetElementLevels(w);

            Boolean dualPara = ElementExtensions2.FindHostLevelParameter(w) != null && ElementExtensions2.FindFamilyLevelParameter(w) != null;

            using (SubTransaction st = new SubTransaction(dc))
            {
                st.Start();
                if (dualPara)
                {
                    Parameter nLPi1 = ElementExtensions2.FindHostLevelParameter(w);
                    Parameter nPPi2 = FindSecondaryParameter(w);
                    Parameter oLPi1 = ElementExtensions2.FindFamilyLevelParameter(w);
                    Parameter oPPi2 = FindTertiaryParameter(w);
                    Level bot = levs.ElementAtOrDefault(0);
                    Level top = levs.ElementAtOrDefault(1);

                    // When the element already has a bottom level that is not the empty id, its
                    // host level parameter is dropped so only the other parameter gets rewritten
                    // below.
                    if (NoElementId != null && bot != null && !bot.Id.Equals(NoElementId))
                    {
                        nLPi1 = null;
                    }
                    // The same rule applies to the top level: a top level already set to a real id
                    // leaves the family level parameter untouched.
                    if (NoElementId != null && top != null && !top.Id.Equals(NoElementId))
                    {
                        oLPi1 = null;
                    }

                    // Walls are committed straight away, without the location check. The top
                    // parameter pair is only rewritten when the wall has a second associated
                    // level.
                    if (w is Wall)
                    {
                        SetLevelParameters(nLPi1, nPPi2, x);
                        if (top != null) SetLevelParameters(oLPi1, oPPi2, x);
                        st.Commit();
                        return true;
                    }

                    // First try: set only the level ids. If the element moves as a result, roll
                    // back and retry with SetLevelParameters, which also offsets the elevation
                    // parameter to keep the element in place.
                    nLPi1?.Set(x.Id);
                    oLPi1?.Set(x.Id);

                    if (!IsAtLocation(w, uv))
                    {
                        st.RollBack();
                        // A subtransaction can be restarted after a rollback, so the retry runs in
                        // the same using block, starting from the state before the first attempt.
                        st.Start();
                        SetLevelParameters(nLPi1, nPPi2, x);
                        SetLevelParameters(oLPi1, oPPi2, x);
                    }
                }
                else
                {
                    Parameter nLP = ElementExtensions2.FindLevelParameter(w) ?? ElementExtensions2.FindHostLevelParameter(w);
                    Parameter nPP = FindPrimaryParameter(w);
                    // Groups are committed straight away, like walls, using the offset-preserving
                    // setter without any location check.
                    if (w is Group)
                    {
                        SetLevelParameters(nLP, nPP, x);
                        st.Commit();
                        return true;
                    }

                    nLP?.Set(x.Id);
                    if (!IsAtLocation(w, uv))
                    {
                        st.RollBack();
                        st.Start();
                        SetLevelParameters(nLP, nPP, x);
                    }
                }

                // The final check covers both branches. If even the offset-preserving attempt
                // moved the element, everything is rolled back and the method returns false.
                if (IsAtLocation(w, uv))
                {
                    st.Commit();
                    return true;
                }

                st.RollBack();
            }
            return false;
        }


        //------------      

        private static Boolean IsAtLocation(this Element w, XYZ x)
        {
            // Regenerate first so the reference point reflects the level edits made in the open
            // subtransaction, not the geometry from before them.
            w.Document.Regenerate();
            XYZ py = GetCurveMidPoint(w, Alignment.Value1);
            // Two points count as the same location only when they are closer than 0.000001 in
            // internal units. Any leftover drift after regeneration therefore makes the level
            // change count as failed.
            return py != null && py.DistanceTo(x) < 0.000001;
        }


        private static void SetLevelParameters(Parameter nLP, Parameter nPP, Level level)
        {
            if (nLP == null) return;

            Document dc = level.Document;
            // Read the old level before Set overwrites the parameter. The offset arithmetic below
            // depends on its elevation.
            Level fl = dc.GetElement(nLP.AsElementId()) as Level;

            nLP.Set(level.Id);
            if (nPP == null) return;

            // The offset is raised by the elevation drop between the old and new level, so the
            // absolute height stays fixed. For example, moving from a level at 10 to one at 0
            // turns an offset of 2 into 12.
            double sh = fl.Elevation - level.Elevation + nPP.AsDouble();
            nPP.Set(sh);
        }


        //------------      

        private static SheetRecord CreateElementRecord(this Element w, ScheduleGroup x, String y)
        {
            SheetRecord z = new SheetRecord();
            z.SheetId = w?.Id;
            z.Code = w?.Category?.Name;
            z.Revision = w?.Name;
            z.Status = x;
            z.Remark = y;
            return z;
        }


        /// <summary>
        /// Returns a dictionary mapping the ElementIds of the input elements to the total volume
        /// of their solids.
        /// </summary>
        private static Dictionary<ElementId, Double> GetVolumesById(this List<Element> r)
        {
            Dictionary<ElementId, Double> a = new Dictionary<ElementId, Double>();
            foreach (Element e in r) a.Add(e.Id,
                RevitExtensions.ElementExtensions.GetSolids(e, new Autodesk.Revit.DB.Options(), null).Sum(q => q.Volume));
            return a;
        }

        /// <summary>
        /// Compares the current volume of each record's element with its volume in the input map,
        /// and marks the record with a volume issue when the difference exceeds the display tolerance.
        /// </summary>
        private static void ValidateVolumes(this Document d, List<SheetRecord> s, Dictionary<ElementId, Double> m)
        {
            ForgeTypeId ut = ElementExtensions2.GetUnitTypeForSpec(SpecTypeId.Volume, d);
            Double pr = UnitHelper.GetDisplayTolerance(SpecTypeId.Volume, d);

            String pLabel = ElementExtensions2.GetUnitLabel(ut, true);
            foreach (SheetRecord sr in s)
            {
                // Every record's SheetId must be a key in the map, or the indexer throws. The map
                // has to be built from the same elements before any changes are made.
                Double bV = m[sr.SheetId];

                Element e = d.GetElement(sr.SheetId);
                Double rV = RevitExtensions.ElementExtensions.GetSolids(e, new Autodesk.Revit.DB.Options(), null).Sum(q => q.Volume);

                Double dv = Math.Abs(rV - bV);

                // The difference is converted to display units and rounded to the display
                // tolerance before comparing. Drift smaller than what the user can see is never
                // reported.
                dv = Cloner.RoundTo(UnitUtils.ConvertFromInternalUnits(dv, ut), pr);

                if (dv > pr)
                {
                    sr.Status = ScheduleGroup.Value4;
                    sr.Remark = sr.Remark +
                        $"{Environment.NewLine}Δ = {dv}{Environment.NewLine}∂ ≤ {pLabel}";
                }
            }
        }


        /// <summary>
        /// Creates the view model named by this string from the loaded plug-in assembly and shows it
        /// in a window.
        /// </summary>
        public static void RunPlugin(this String w, CommandArgs x)
        {
            String ns = "DeepObserve";
            // The assembly is picked by a name fragment that includes the Revit version, so only
            // the plug-in build for the running version matches.
            String fv = $"{ns}{StringTable.Text3()}{CommandCatalog.GetConstant(KnownValues.ConstantGroup.RevitVersion)}";
            Assembly a = Cloner.GetLoadedAssemblies().FirstOrDefault(q => q.FullName.Contains(fv));
            Type ty = a.GetTypes().FirstOrDefault(q => q.Name == w);

            // The found type needs a constructor that takes a single CommandArgs, and it must
            // derive from PageEditorViewModel, or h ends up null.
            PageEditorViewModel h = Activator.CreateInstance(ty, new object[] { x }) as PageEditorViewModel;
            Geometry5.RevitUiExtensions.ShowDialogWindow(StringTable.SpaceCheckModule(), StringTable.SpaceCheckWindow(), new object[] { h });
        }
    }
}
