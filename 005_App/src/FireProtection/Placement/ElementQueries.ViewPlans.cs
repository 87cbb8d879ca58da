/*
 * Two Document extensions support placement views. CreateMissingViewPlans indexes existing plan
 * views by a key made of phase id, a separator string and level id, then creates a plan for each
 * phase and level pair that has none, inside one transaction. It returns the completed map and
 * reports only the newly created view ids through the out list. BuildOverrideSettings turns room
 * display settings into solid-fill colour overrides keyed by Density, adding an entry only where
 * the matching display flag is on. The two methods share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using Autodesk.Revit.DB;
using CollectionModels;
using Modes;
using RevitExtensions;
// ReSharper disable All

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        private static Dictionary<string, ViewPlan> CreateMissingViewPlans(this Document document, out List<ElementId> createdIds)
        {
            // The out list is set before any work, so callers always receive a list; it holds only
            // views made here, never ones that already existed.
            createdIds = new List<ElementId>();
            Dictionary<string, ViewPlan> viewPlans = new Dictionary<string, ViewPlan>();

            // Plans are grouped by the element id in their phase parameter; a plan without that
            // parameter gives a null key, and that group is skipped below.
            var byPhase = new FilteredElementCollector(document).OfClass(typeof(ViewPlan)).GroupBy(view => view

                .get_Parameter(BuiltInParameter.VIEW_PHASE)?.AsElementId());
            foreach (var phaseGroup in byPhase)
            {
                ElementId phaseId = phaseGroup.Key;

                if (phaseId == null)
                {
                    continue;
                }

                // Casting is needed because the collector yields Element; plans whose GenLevel is
                // null are left out.
                var byLevel = phaseGroup.Where(view => ((ViewPlan)view).GenLevel != null).GroupBy(view =>
                    ((ViewPlan)view).GenLevel.Id);
                foreach (var levelGroup in byLevel)
                {
                    string key = $"{phaseGroup.Key}{StringTable.Text216()}{levelGroup.Key}";

                    // When several plans share a phase and level, only the first in collector
                    // order is kept.
                    Element first = levelGroup.FirstOrDefault();

                    if (first != null)
                    {
                        viewPlans[key] = first as ViewPlan;
                    }
                }
            }

            // All creations happen under one transaction, which ViewPlan.Create requires, and all
            // new plans are committed together.
            using (Transaction transaction = new Transaction(document, StringTable.vc()))
            {
                transaction.Start();
                // Every phase is paired with every level, so after this loop the map has an entry
                // for each pair.
                foreach (Phase phase in document.Phases)
                {
                    foreach (Level level in new FilteredElementCollector(document).OfClass(typeof(Level)))
                    {
                        string key = $"{phase.Id}{StringTable.Text216()}{level.Id}";

                        if (viewPlans.ContainsKey(key))
                        {
                            continue;
                        }

                        // New plans reuse the type of whichever view is active.
                        ViewPlan viewPlan = ViewPlan.Create(document, document.ActiveView.GetTypeId(), level.Id);

                        // The phase is set so the new plan matches the key it is stored under.
                        viewPlan.get_Parameter(BuiltInParameter.VIEW_PHASE).Set(phase.Id);

                        viewPlans[key] = viewPlan;

                        createdIds.Add(viewPlan.Id);
                    }
                }

                transaction.Commit();
            }

            return viewPlans;
        }
        
        private static Dictionary<Density, OverrideGraphicSettings> BuildOverrideSettings(this Document document,
            RoomDisplaySettings settings)
        {
            Dictionary<Density, OverrideGraphicSettings> overrides = new Dictionary<Density, OverrideGraphicSettings>();

            // Density values with no case, or whose flag is off, leave color null and get no
            // entry, so callers must expect missing keys.
            foreach (Density density in Enum.GetValues(typeof(Density)))
            {
                Color color = null;

                switch (density)
                {
                    // Value0 and Value5 share the legend flag and highlight colour, and Value3 and
                    // Value10 share the totals flag and text colour.
                    case Density.Value0:
                    case Density.Value5:

                        if (settings.ShowLegend)
                        {
                            color = ElementBuilders.ToHostColor(settings.HighlightColor);
                        }

                        break;
                    case Density.Value1:
                        if (settings.ShowGrid)
                        {
                            color = ElementBuilders.ToHostColor(settings.FillColor);
                        }

                        break;
                    case Density.Value2:
                        if (settings.ShowHeaders)
                        {
                            color = ElementBuilders.ToHostColor(settings.HatchColor);
                        }

                        break;
                    case Density.Value6:
                        if (settings.ShowHidden)
                        {
                            color = ElementBuilders.ToHostColor(settings.PatternColor);
                        }

                        break;
                    case Density.Value3:
                    case Density.Value10:
                        if (settings.ShowTotals)
                        {
                            color = ElementBuilders.ToHostColor(settings.TextColor);
                        }

                        break;

                    case Density.Value4:
                        if (settings.ShowSubtotals)
                        {
                            color = ElementBuilders.ToHostColor(settings.LineColor);
                        }

                        break;
                    case Density.Value11:
                        if (settings.ShowSymbols)
                        {
                            color = ElementBuilders.ToHostColor(settings.WarningColor);
                        }

                        break;
                }

                if (color == null)
                {
                    continue;
                }

                OverrideGraphicSettings graphicSettings = new OverrideGraphicSettings();

                graphicSettings.SetSurfaceForegroundPatternColor(color);

                // A solid fill pattern makes the colour cover the whole surface.
                graphicSettings.SetSurfaceForegroundPatternId(ElementExtensions.GetSolidFillPattern(document).Id);

                overrides.Add(density, graphicSettings);
            }

            // If only ShowGrid is on, the result holds just Value1.
            return overrides;
        }
    }
}
