// TagExtensions5.ApplyTagSettings (with ApplySearchDefaults), BuildTagSelection and
// ApplyViewTagFilters: the settings and view filters TagDialogHandler applies. ApplyLayoutOptions
// is in TagExtensions5.Settings.cs (its TagLayout is LayoutModel).
namespace RevitTagging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using App.Strings;
    using TagLayout = SettingsModels;

    public static partial class TagExtensions5
    {
        /// <summary>
        /// Copies saved settings into each row, dimension and leader layout. Shared layout options
        /// and search defaults are applied first, and the per-entry overrides are applied after
        /// them.
        /// </summary>
        public static void ApplyTagSettings(this SettingsModels.SettingsFile c)
        {
            SettingsModels.AlignConfig r = c.Catalog;

            foreach (SettingsModels.RowSettings g in r.Rows)
            {
                TagLayout.RowLayout h = g.RowOptions;
                h.ApplyLayoutOptions(r);
                RequestModel.TagRequest i = h.GetRequest();
                i.ApplySearchDefaults(g);
                // Nested components are excluded by default. The TagNestedComponents entry below
                // can switch this off when present.
                h.SetMergeRows(false);
                h.GetOptions().SetExcludeNested(true);

                SettingsModels.TagEntry j = g.Entries.FirstOrDefault(x => x.Placement.MyEnum == Fentetor.Data.EnumParameter.TagNestedComponents);

                if (j != null)
                    h.GetOptions().SetExcludeNested(j.TagText == Fentetor.Data.TagNestedComponents.No.ToString());
            }

            foreach (SettingsModels.DimensionSettings k in r.Dimensions)
            {
                TagLayout.DimensionFormat m = k.Dimension;
                m.ApplyLayoutOptions(r);
                RequestModel.DimensionRequest n = m.GetRequest();
                n.ApplySearchDefaults(k);

                n.SetAlignToDimension(true);
                n.SetPlaceInside(false);

                // A missing or unparseable MinLength entry leaves the minimum length as
                // ApplySearchDefaults left it. The same holds for the duplicate distance below.
                string o = k.Entries.
                    FirstOrDefault(x => x.Placement.TextParameter == Fentetor.Data.TextParameter.MinLength)?.TagText;

                double z;
                if (o != null && double.TryParse(o, out z))
                {
                    n.SetMinLength(TagExtensions4.ProjectUnitsToMillimeters(z));
                }

                string p = k.Entries.FirstOrDefault(x => x.Placement.TextParameter
                    == Fentetor.Data.TextParameter.AvoidDuplicatedTagsWithin)?.TagText;

                double q;
                if (p != null && double.TryParse(p, out q))
                {
                    m.SetDuplicateTolerance(TagExtensions4.ProjectUnitsToMillimeters(q));
                }

                // When no AngleInView entry exists, s is null and TryParse leaves t at the enum's
                // default value. The orientation is then only set if that default is one of the
                // angles tested below.
                string s = k.Entries.FirstOrDefault(x => x.Placement.MyEnum==Fentetor.Data.EnumParameter.AngleInView)?.
                    TagText.Replace(StringTable.LazyString366(), StringTable.LazyString68());

                Fentetor.Data.AngleInView t;
                Enum.TryParse(s, out t);

                // Opposite angles share an orientation: 0/180 map to 1 and 90/270 map to 2. Any
                // other value leaves the orientation unchanged.
                if (t == Fentetor.Data.AngleInView.At0Degree || t == Fentetor.Data.AngleInView.At180Degrees)
                {
                    m.GetOptions().SetOrientation(1);
                }
                else if (t == Fentetor.Data.AngleInView.At90Degrees || t == Fentetor.Data.AngleInView.At270Degrees)
                {
                    m.GetOptions().SetOrientation(2);
                }
            }

            foreach (SettingsModels.AlignmentSettings u in r.Leaders)
            {
                TagLayout.LeaderStyleOptions v = u.LeaderStyle;
                v.ApplyLayoutOptions(r);
                v.GetRequest().ApplySearchDefaults(u);
            }
        }

        /// <summary>
        /// Sets the base search options. When domain markers are detected, a wider profile
        /// overrides the base values; it also sets the max shift, angle, overlap and crossing
        /// limits, which the base profile leaves untouched.
        /// </summary>
        private static void ApplySearchDefaults(this RequestModel.TagRequest c, SettingsModels.TagSetBase d)
        {
            c.GetSearchOptions().SetSearchStep(200);
            c.GetSearchOptions().SetSearchRange(100);
            c.GetSearchOptions().SetStrictMode(false);
            // NaN is stored as the maximum leader length in the base profile.
            c.GetSearchOptions().SetMaxLeaderLength(double.NaN);

            if (TagExtensions3.HasDomainMarkers(TagExtensions3.GetDomainName()))
            {
                c.GetSearchOptions().SetSearchStep(600);
                c.GetSearchOptions().SetSearchRange(1000);
                c.GetSearchOptions().SetStrictMode(false);
                c.GetSearchOptions().SetMaxLeaderLength(1000);
                c.GetSearchOptions().SetMaxShift(1000);
                c.GetSearchOptions().SetMaxAngle(90);
                c.GetSearchOptions().SetAllowOverlap(false);
                c.GetSearchOptions().SetAllowCrossing(false);
            }
        }

        /// <summary>
        /// Returns a new collection without the given elements, their tagged hosts and their
        /// records. A null d filters out nothing.
        /// </summary>
        public static ElementModel.TagCollections BuildTagSelection(this ElementModel.TagCollections c,
            List<Autodesk.Revit.DB.Element> d, App.Codes.FilterSet e)
        {
            // f holds the ids of the chosen elements themselves. g holds the ids of the elements
            // they tag.
            List<ElementId> f = d == null ? new List<ElementId>() : d.Select(x => x.Id).ToList();

            if (d == null)
                d = new List<Autodesk.Revit.DB.Element>();

            List<ElementId> g = d.Select(x => TagExtensions4.GetTaggedElement(x).Id).ToList();

            foreach (Autodesk.Revit.DB.Element h in d)
            {
                if (h is IndependentTag i)
                {
                    g.AddRange(TagExtensions4.GetTaggedElements(i).Select(x => x.Id));
                }
                else
                {
                    g.Add(TagExtensions4.GetTaggedElement(h).Id);
                }
            }

            // Records are dropped when any of their keys matches a key of a chosen element's
            // tagged host.
            ElementModel.ElementKey[] j = d.Select(x => KeyHelpers.ActiveViewAccessor.GetKey(TagExtensions4.GetTaggedElement(x), e.Criteria)).ToArray();

            List<Autodesk.Revit.DB.ElementId> k = c.GetElementIds().
                Where(x => !g.Contains(x)).ToList();

            List<Autodesk.Revit.DB.Architecture.RoomTag> l = c.GetRoomTags().
                Where(x => !f.Contains(x.Id)).ToList();

            List<Autodesk.Revit.DB.Mechanical.SpaceTag> m = c.GetSpaceTags().
                Where(x => !f.Contains(x.Id)).ToList();

            List<Autodesk.Revit.DB.TextNote> n = c.GetTextNotes().
                Where(x => !f.Contains(x.Id)).ToList();

            List<Autodesk.Revit.DB.IndependentTag> o = c.GetTags().
                Where(x => !f.Contains(x.Id)).ToList();

            List<ElementModel.TagRecord> p = c.GetRecords().
                Where(x => !j.Intersect(x.GetKeys()).Any()).ToList();

            ElementModel.TagCollections q = new ElementModel.TagCollections();
            q.SetRoomTags(l);
            q.SetElementIds(k);
            q.SetSpaceTags(m);
            q.SetTextNotes(n);
            q.SetTags(o);
            q.SetRecords(p);

            return q;
        }

        /// <summary>
        /// Refreshes the link maps, binds the active view, and removes appearance items whose
        /// elements are no longer valid.
        /// </summary>
        public static void ApplyViewTagFilters(this App.Codes.FilterSet c)
        {
            Autodesk.Revit.DB.Document d = c.Criteria.GetDocument();

            RefreshLinkTransforms(c, d);

            Autodesk.Revit.DB.View e = KeyHelpers.ActiveViewAccessor.GetActiveView(d);

            if (c.Criteria.GetContext() != null && e != null && e.IsValidObject)
                c.Criteria.GetContext().SetView(e);

            c.Appearance.SetRoomTags(c.Appearance.GetRoomTags().Where(x => x.IsValidObject).ToList());
            c.Appearance.SetSpaceTags(c.Appearance.GetSpaceTags().Where(x => x.IsValidObject).ToList());
            c.Appearance.SetTextNotes(c.Appearance.GetTextNotes().Where(x => x.IsValidObject).ToList());
            c.Appearance.SetTags(c.Appearance.GetTags().Where(x => x.IsValidObject).ToList());
        }
    }
}
