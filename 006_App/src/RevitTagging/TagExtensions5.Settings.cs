// Members of TagExtensions5 that the settings file and the setting cards use (leader handles of
// the tag type items, the JSON separators).
namespace RevitTagging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using App.Strings;
    using TagLayout = LayoutModel;

    public static partial class TagExtensions5
    {
        /// <summary>
        /// Reattaches the stored handle to every tag item whose name is in Offsets, covering rows,
        /// dimensions and leaders.
        /// </summary>
        public static void RestoreTagBindings(this SettingsModels.SettingsFile c)
        {
            SettingsModels.AlignConfig r = c.Catalog;

            foreach (SettingsModels.RowSettings g in r.Rows)
            {
                foreach (ScheduleModel.TagGroupItem h in KeyHelpers.ActiveViewAccessor.RequestFor(g.RowOptions
                    ).GetSearchOptions().GetTagItems())
                {
                    if (r.Offsets.TryGetValue(h.GetName(), out long i))
                    {
                        h.AttachLeaderHandle(i);
                    }
                }
            }

            foreach (SettingsModels.DimensionSettings j in r.Dimensions)
            {
                foreach (ScheduleModel.TagGroupItem k in KeyHelpers.ActiveViewAccessor.RequestFor(j.Dimension
                    ).GetSearchOptions().GetTagItems())
                {
                    if (r.Offsets.TryGetValue(k.GetName(), out long l))
                    {
                        k.AttachLeaderHandle(l);
                    }
                }
            }

            foreach (SettingsModels.AlignmentSettings m in r.Leaders)
            {
                foreach (ScheduleModel.TagGroupItem n in KeyHelpers.ActiveViewAccessor.RequestFor(m.LeaderStyle
                    ).GetSearchOptions().GetTagItems())
                {
                    if (r.Offsets.TryGetValue(n.GetName(), out long o))
                    {
                        n.AttachLeaderHandle(o);
                    }
                }
            }
        }

        public static void AttachLeaderHandle(this ScheduleModel.TagGroupItem c, long d)
        {
            c.GetAttachments().AddOrReplace(new TagData.TypeIdHolder(StringTable.LazyString68(),
                d, StringTable.LazyString68(), StringTable.LazyString68(), StringTable.LazyString68(), -1, StringTable.LazyString68(), -1, -1, StringTable.LazyString68()));
        }

        /// <summary>
        /// Saves each item's leader id by name and then clears all of its attachments. Items
        /// without an id lose their attachments and get no entry. Offsets is replaced, not merged.
        /// </summary>
        public static void CaptureLeaderIds(this SettingsModels.SettingsFile c)
        {
            Dictionary<string, long> d = new Dictionary<string, long>();

            foreach (RequestModel.RequestOptions f in c.CollectRequestOptions())
            {
                foreach (ScheduleModel.TagGroupItem h in f.GetTagItems())
                {
                    long i = h.ReadLeaderId();

                    // -1 is the "absent" value returned by ReadLeaderId.
                    if (i != -1)
                        d[h.GetName()] = i;

                    h.GetAttachments().Clear();
                }
            }

            c.Catalog.Offsets = d;
        }

        /// <summary>
        /// The layout elements come first, followed by rows, dimensions and leaders. Capture and
        /// restore both use this same list.
        /// </summary>
        private static List<RequestModel.RequestOptions> CollectRequestOptions(this SettingsModels.SettingsFile c)
        {
            List<RequestModel.RequestOptions> d = new List<RequestModel.RequestOptions>();

            foreach (TagLayout.FilterElement f in c.Catalog.Layout.GetFilters())
            {
                d.Add(KeyHelpers.ActiveViewAccessor.RequestFor(f).GetSearchOptions());
            }

            foreach (SettingsModels.RowSettings h in c.Catalog.Rows)
            {
                d.Add(KeyHelpers.ActiveViewAccessor.RequestFor(h.RowOptions).GetSearchOptions());
            }

            foreach (SettingsModels.DimensionSettings j in c.Catalog.Dimensions)
            {
                d.Add(KeyHelpers.ActiveViewAccessor.RequestFor(j.Dimension).GetSearchOptions());
            }

            foreach (SettingsModels.AlignmentSettings l in c.Catalog.Leaders)
            {
                d.Add(KeyHelpers.ActiveViewAccessor.RequestFor(l.LeaderStyle).GetSearchOptions());
            }

            return d;
        }

        public static long ReadLeaderId(this ScheduleModel.TagGroupItem c)
        {
            TagData.TypeIdHolder d = c.FindChild<TagData.TypeIdHolder>(null);

            if (d != null)
                return d.GetTypeIdValue();

            return -1;
        }

        public static void RestoreLeaderIds(this SettingsModels.SettingsFile c)
        {
            foreach (RequestModel.RequestOptions f in c.CollectRequestOptions())
            {
                foreach (ScheduleModel.TagGroupItem g in f.GetTagItems())
                {
                    if (c.Catalog.Offsets.TryGetValue(g.GetName(), out long h))
                        g.AttachLeaderHandle(h);
                }
            }
        }

        public static string NormalizeSeparators(this string c)
        {
            return c.Replace(StringTable.LazyString371(), StringTable.LazyString372());
        }

        /// <summary>
        /// Rebuilds the tag items from the selectors, adding only non-null selections where
        /// IsVisible is false. SortOrder is stored as the leader handle.
        /// </summary>
        public static void LoadTagTypeSelections(this RequestModel.RequestOptions c, App.ElementExport.TagConfigViewModel d)
        {
            c.GetTagItems().Clear();

            foreach (CategoryEditor.TagTypeSelector f in d.TagTypesViewModel.TagTypeSelectors)
            {
                App.ElementExport.TagFilterSettings g = f.SelectedTagType;
                ScheduleModel.CategoryKey h = TagExtensions4.ToTargetCode(f.SelectedLocation, d.TagKind);

                if (g != null && !g.IsVisible)
                {
                    ScheduleModel.TagGroupItem i = new ScheduleModel.TagGroupItem();
                    i.SetName(g.Name);
                    i.SetCategoryKey(h);
                    i.SetShowEndpoint(g.ShowEndpoint);

                    i.AttachLeaderHandle(g.SortOrder);
                    c.GetTagItems().Add(i);
                }
            }
        }

        private static void ApplyLayoutOptions(this TagLayout.FilterElement c, SettingsModels.AlignConfig d)
        {
            c.GetOptions().SetShowGuides(d.ShowGuides);
            c.GetOptions().SetKeepOrder(d.KeepOrder);
            // The pass count is fixed at 5 and does not depend on the config.
            c.GetOptions().SetPassCount(5);
            c.GetOptions().SetKeepSpacing(d.KeepSpacing);
        }

        /// <summary>
        /// Parses the JSON and replaces the value at a three-level path with an empty array. An
        /// earlier level that is missing throws.
        /// </summary>
        public static string AddEmptyJsonArrays(this string c)
        {
            Newtonsoft.Json.Linq.JObject d = Newtonsoft.Json.Linq.JObject.Parse(c);

            string e = StringTable.LazyString367();
            string f = StringTable.LazyString368();
            string g = StringTable.LazyString183();

            // The presence of a marker in the raw text decides whether the key names are hashed.
            bool h = c.Contains(StringTable.LazyString369());

            e = TagExtensions3.ToHashedName(e, h);
            f = TagExtensions3.ToHashedName(f, h);
            g = TagExtensions3.ToHashedName(g, h);

            d[e][f][g] = new Newtonsoft.Json.Linq.JArray();
            c = d.ToString();
            return c;
        }
    }
}
