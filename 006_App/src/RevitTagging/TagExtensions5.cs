namespace RevitTagging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using App.Strings;
    using CoreExtensions;

    public static partial class TagExtensions5
    {
        /// <summary>
        /// For each multi-host tag, adds the references of every host except the one it already
        /// tags. All tags change inside one transaction, and a tag is skipped when no references
        /// remain to add.
        /// </summary>
        public static void AddLeaderReferencesToTags(this List<ScheduleModel.TagElement> c)
        {
            Autodesk.Revit.DB.Document d = Fentetor.App.CommandContext.ActiveDocument;
            Autodesk.Revit.DB.Transform m = null;
            using (Autodesk.Revit.DB.Transaction e = new Autodesk.Revit.DB.Transaction(d, StringTable.LazyString365()))
            {
                e.Start();

                foreach (ScheduleModel.TagElement g in c)
                {
                    ScheduleModel.ItemRecord h = g as ScheduleModel.ItemRecord;

                    // Only item records with two or more hosts are candidates, and detached ones
                    // are excluded.
                    if (h == null || h.GetHosts().Count < 2 || h.GetKind() == ScheduleModel.TagKind.Detached)
                        continue;

                    Autodesk.Revit.DB.IndependentTag i = d.GetElement(TagExtensions3.GetLinkedElementId(g)) as Autodesk.Revit.DB.IndependentTag;

                    // The transform m is shared across all iterations and passed by ref, so any
                    // value it gets carries into later tags.
                    long j = ElementHelpers.CurveProvider.IdValue(KeyHelpers.ActiveViewAccessor.GetTaggedHost(i, ref m).Id);

                    List<Autodesk.Revit.DB.Reference> k = new List<Autodesk.Revit.DB.Reference>();

                    foreach (ScheduleModel.CenterBase o in h.GetHosts())
                    {
                        ElementModel.ElementKey z = KeyHelpers.ActiveViewAccessor.ToKey(o);
                        // This excludes the host the tag already references, so that reference is
                        // never added a second time.
                        if (z.GetElementId() == j)
                            continue;

                        Autodesk.Revit.DB.Document p = d;
                        Autodesk.Revit.DB.RevitLinkInstance r = null;

                        // A link id of -1 means the host lives in the active document. Any other
                        // value means it lives in a linked model, and the reference must go
                        // through that link instance.
                        if (z.GetLinkId() != -1L)
                        {
                            r = d.GetElement(ElementHelpers.VectorConverter.ToElementId(z.GetLinkId())) as Autodesk.Revit.DB.RevitLinkInstance;
                            p = r.GetLinkDocument();
                        }

                        // An unloaded link returns no document, so its host is skipped instead of
                        // failing on GetElement.
                        if (p == null)
                            continue;

                        Autodesk.Revit.DB.Element f = p.GetElement(ElementHelpers.VectorConverter.ToElementId(z.GetElementId()));

                        Autodesk.Revit.DB.Reference q = new Autodesk.Revit.DB.Reference(f);

                        if (r == null)
                            k.Add(q);
                        else
                        {
                            // Elements from a linked document need a link reference before the
                            // host tag can accept them.
                            k.Add(q.CreateLinkReference(r));
                        }
                    }

                    if (!k.Any())
                        continue;

                    i.AddReferences(k);

                    // Elbows are merged only when the record's placement has an elbow.
                    if (((ScheduleModel.TagElement)h).GetPlacement().GetElbow() != null)
                    {
                        i.MergeElbows = true;
                    }
                }
                e.Commit();
            }
        }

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

                SettingsModels.TagEntry j = g.Entries.FirstOrDefault(x => x.Placement.EnumKey == Fentetor.Data.EnumParameter.TagNestedComponents);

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
                    FirstOrDefault(x => x.Placement.TextKey == Fentetor.Data.TextParameter.MinLength)?.TagText;

                double z;
                if (o != null && double.TryParse(o, out z))
                {
                    n.SetMinLength(TagExtensions4.ProjectUnitsToMillimeters(z));
                }

                string p = k.Entries.FirstOrDefault(x => x.Placement.TextKey
                    == Fentetor.Data.TextParameter.AvoidDuplicatedTagsWithin)?.TagText;

                double q;
                if (p != null && double.TryParse(p, out q))
                {
                    m.SetDuplicateDistance(TagExtensions4.ProjectUnitsToMillimeters(q));
                }

                // When no AngleInView entry exists, s is null and TryParse leaves t at the enum's
                // default value. The orientation is then only set if that default is one of the
                // angles tested below.
                string s = k.Entries.FirstOrDefault(x => x.Placement.EnumKey==Fentetor.Data.EnumParameter.AngleInView)?.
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

        private static void ApplyLayoutOptions(this TagLayout.FilterElement c, SettingsModels.AlignConfig d)
        {
            c.GetOptions().SetShowGuides(d.ShowGuides);
            c.GetOptions().SetKeepOrder(d.KeepOrder);
            // The pass count is fixed at 5 and does not depend on the config.
            c.GetOptions().SetPassCount(5);
            c.GetOptions().SetKeepSpacing(d.KeepSpacing);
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
        /// Records a scale source for each element key. The elements and scale sources of a
        /// collection are paired by index, so both lists must have the same length. A later
        /// duplicate key overwrites an earlier one.
        /// </summary>
        public static void MapLeaderEntries(this App.Codes.FilterSet c, ElementModel.ClashSettings d, List<ElementModel.ElementCollection> e)
        {
            foreach (ElementModel.ElementCollection g in e)
            {
                for (int h = 0; h < g.GetElements().Count; h++)
                {
                    ElementModel.ElementKey i = KeyHelpers.ActiveViewAccessor.ToKey(g.GetElements()[h], d);
                    c.Overrides[i] = g.GetScaleSources()[h];
                }
            }
        }

        /// <summary>
        /// Removes tags whose total clash count exceeds d. When e is true, tags that have members
        /// are kept whatever their count.
        /// </summary>
        public static void RemoveOversizedGroups(this App.Codes.ElementGroup c, int d, bool e)
        {
            foreach (List<ScheduleModel.TagElement> g in c.Rows)
            {
                // The loop iterates backwards so that removing the current item does not shift
                // unvisited indices.
                for (int h = g.Count - 1; h >= 0; --h)
                {
                    ScheduleModel.TagElement i = g[h];

                    if (e && i.GetMembers().Any())
                        continue;

                    int j = i.GetClashes().ElementClashes().Count +
                    i.GetClashes().TagClashes().Count +
                    i.GetClashes().TextClashes().Count;


                    if (j > d)
                    {
                        g.Remove(i);
                    }
                }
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
            ElementModel.ElementKey[] j = d.Select(x => KeyHelpers.ActiveViewAccessor.ToKey(TagExtensions4.GetTaggedElement(x), e.Criteria)).ToArray();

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
        /// Maps each element key to its collection's filter, then flattens the leader groups in
        /// every row using that map.
        /// </summary>
        public static void ApplyLeaderGroupStyle(this App.Codes.ElementGroup c, Fentetor.Data.LeaderGroupStyle d,
            List<ElementModel.ElementCollection> e, ElementModel.ClashSettings f, List<ElementModel.ElementKey> g)
        {
            Dictionary<ElementModel.ElementKey, TagLayout.FilterElement> h = new Dictionary<ElementModel.ElementKey, TagLayout.FilterElement>();


            foreach (ElementModel.ElementCollection j in e)
            {
                foreach (Autodesk.Revit.DB.Element l in j.GetElements())
                {
                    h[KeyHelpers.ActiveViewAccessor.ToKey(l, f)] = j.GetFilter();
                }
            }

            for (int m = 0; m < c.Rows.Count; m++)
            {
                c.Rows[m] = c.Rows[m].FlattenLeaderGroups(d, h, f, g);
            }
        }

        /// <summary>
        /// Keeps only tags in view. Tags with a primary are kept as they are. Groups are expanded
        /// into their members unless the style is Multileader; in that case, only one
        /// representative member is kept, or the members matching g.
        /// </summary>
        public static List<ScheduleModel.TagElement> FlattenLeaderGroups(this List<ScheduleModel.TagElement> c, Fentetor.Data.LeaderGroupStyle d,
            Dictionary<ElementModel.ElementKey, TagLayout.FilterElement> e, ElementModel.ClashSettings f,
            List<ElementModel.ElementKey> g)
        {
            List<ScheduleModel.TagElement> i = new List<ScheduleModel.TagElement>();

            foreach (ScheduleModel.TagElement k in c)
            {
                if (!ItemOperations.Geometry.IsInView(k, f.GetTransformContext()))
                    continue;

                if (k.GetPrimary() != null)
                {
                    i.Add(k);
                    continue;
                }

                ScheduleModel.ItemRecord n = k as ScheduleModel.ItemRecord;

                if (n == null)
                {
                    i.AddRange(k.GetMembers());
                    continue;
                }

                if (d != Fentetor.Data.LeaderGroupStyle.Multileader)
                {
                    i.AddRange(k.GetMembers());
                    continue;
                }

                // A non-null g overrides representative picking and keeps only the members whose
                // key is listed.
                if (g != null)
                {
                    List<ElementModel.ElementKey> q = g;
                    i.AddRange(k.GetMembers().Where(x => q.Contains(TagExtensions3.GetElementKey(x))));
                    continue;
                }

                // -1 marks "no filter found" and leads to the Z-coordinate ordering.
                double s = -1;

                // The first host's key selects the filter. The group is assumed to have at least
                // one host and at least one member.
                ElementModel.ElementKey t = KeyHelpers.ActiveViewAccessor.ToKey(n.GetHosts().First());

                if (e.TryGetValue(t, out TagLayout.FilterElement u))
                    s = KeyHelpers.ActiveViewAccessor.RequestFor(u).GetSearchOptions().GetAngle();

                ScheduleModel.TagElement v = k.GetMembers().First();

                // At a 90-degree search angle, the member with the lowest head elevation is
                // chosen. Otherwise the member with the lowest Z coordinate is chosen.
                if (s == 90)
                    v = k.GetMembers().OrderBy(x => CurveHelpers.CurveMeasures.Elevation(x.GetPlacement(
                        ).GetHead())).First();
                else
                    v = k.GetMembers().OrderBy(x => ItemOperations.Geometry.Coordinate(x,
                    ScheduleModel.PointAxis.Z)).First();

                i.Add(v);
            }

            return i;
        }

        /// <summary>
        /// Points the existing ElementLink attachment at d, or adds a new one when none exists.
        /// </summary>
        public static void SetAttachedElementId(this ScheduleModel.TagElement c, ElementId d)
        {
            App.Codes.ElementLink e = c.FindChild<App.Codes.ElementLink>(null);

            if (e == null)
            {
                c.GetAttachments().Add(new App.Codes.ElementLink { TargetId = d });
            }
            else
            {
                e.TargetId = d;
            }

        }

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

            foreach (TagLayout.FilterElement f in c.Catalog.Layout.GetElements())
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
                return d.GetTypeId();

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

        /// <summary>
        /// Strips every reference except the primary one from multi-host tags, inside one
        /// transaction. Returns the ids of the tags it processed, including those that had nothing
        /// to remove.
        /// </summary>
        public static List<Autodesk.Revit.DB.ElementId> RemoveTagReferences(this List<ScheduleModel.TagElement> c)
        {
            Autodesk.Revit.DB.Document d = Fentetor.App.CommandContext.ActiveDocument;
            List<Autodesk.Revit.DB.ElementId> e = new List<Autodesk.Revit.DB.ElementId>();

            using (Autodesk.Revit.DB.Transaction f = new Autodesk.Revit.DB.Transaction(d, StringTable.LazyString370()))
            {
                f.Start();

                foreach (ScheduleModel.TagElement h in c)
                {
                    ScheduleModel.ItemRecord i = h as ScheduleModel.ItemRecord;

                    if (i == null || i.GetHosts().Count < 2)
                        continue;

                    Autodesk.Revit.DB.IndependentTag j = d.GetElement(TagExtensions3.GetLinkedElementId(h)) as Autodesk.Revit.DB.IndependentTag;

                    Autodesk.Revit.DB.ElementId k = ElementHelpers.VectorConverter.ToElementId(KeyHelpers.ActiveViewAccessor.ToKey(
                        h.GetPrimary()).GetElementId());

                    List<Autodesk.Revit.DB.Reference> l = new List<Autodesk.Revit.DB.Reference>();

                    foreach (Autodesk.Revit.DB.Reference o in j.GetTaggedReferences())
                    {
                        if (o.ElementId != k)
                            l.Add(o);
                    }

                    if (l.Any())
                        j.RemoveReferences(l);

                    e.Add(j.Id);
                }
                f.Commit();
            }

            return e;
        }

        public static string NormalizeSeparators(this string c)
        {
            return c.Replace(StringTable.LazyString371(), StringTable.LazyString372());
        }

        /// <summary>
        /// Finds the leader segments and applies them inside a transaction. That transaction is
        /// always rolled back, both on cancel and after the work is done.
        /// </summary>
        public static void ArrangeTagLeaders(this List<ElementModel.ElementCollection> c, KeyHelpers.TagPlacement d,
            ElementModel.ClashSettings e, TagLayout.LayoutRules f)
        {
            Autodesk.Revit.DB.Document g = e.GetDocument();
            List<ElementModel.ElementCollection> h = d.GetTargets();
            List<ElementModel.ElementKey> i = h.SelectMany(  x => x.GetElements().Select(y => KeyHelpers.ActiveViewAccessor.ToKey(y, e))).ToList();

            List<ElementModel.ElementKey> j = d.GetObstacles().SelectMany(x => x.GetElements()).
                Select(x => KeyHelpers.ActiveViewAccessor.ToKey(x, e)).ToList();

            using (Autodesk.Revit.DB.Transaction k = new Autodesk.Revit.DB.Transaction(g, StringTable.LazyString373()))
            {
                k.Start();

                // Warnings are suppressed before segment search so the work is not interrupted by
                // warning dialogs.
                KeyHelpers.ClashHelpers.SuppressWarnings(k);

                List<List<ElementModel.LeaderSegment>> l = c.FindLeaderSegments(j, i, e, f);

                if (Fentetor.App.GateChecks.IsCancelled())
                {
                    k.RollBack();
                    return;
                }

                HashSet<Autodesk.Revit.DB.ElementId> m = new HashSet<Autodesk.Revit.DB.ElementId>();
                Dictionary<Autodesk.Revit.DB.ElementId, double> n = new Dictionary<Autodesk.Revit.DB.ElementId, double>();
                Dictionary<Autodesk.Revit.DB.ElementId, double> o = new Dictionary<Autodesk.Revit.DB.ElementId, double>();

                foreach (ElementModel.LeaderSegment p in l.SelectMany(x => x))
                {
                    foreach (ElementModel.SegmentHandle s in p.GetHandles())
                    {
                        Autodesk.Revit.DB.ElementId r = s.GetElement().Id;
                        m.Add(r);

                        // Only moved handles get start and end values. Every handle's element is
                        // still passed on for record building.
                        if (s.IsMoved())
                        {
                            n[r] = p.GetStart();
                            o[r] = p.GetEnd();
                        }
                    }
                }

                Dictionary<Autodesk.Revit.DB.ElementId, ElementModel.TagRecord> q = KeyHelpers.ActiveViewAccessor.BuildTagRecords(
                    m.ToList(), e, o, n, null);

                KeyHelpers.ClashHelpers.ApplySegments(c, l, g, e, q);

                k.RollBack();
            }
        }

        private static List<List<ElementModel.LeaderSegment>> FindLeaderSegments(this List<ElementModel.ElementCollection> c, List<ElementModel.ElementKey> d,
            List<ElementModel.ElementKey> e, ElementModel.ClashSettings f, TagLayout.LayoutRules g)
        {
            List<List<ElementModel.LeaderSegment>> h = new List<List<ElementModel.LeaderSegment>>();

            // A cancel reported during progress stops the loop early, and the segments found so
            // far are returned.
            Fentetor.App.GateChecks.BeginProgress(StringTable.LazyString374());

            for (int j = 0; j < c.Count; j++)
            {
                if (Fentetor.App.GateChecks.ReportProgress(StringTable.LazyString374(), j, c.Count))
                {
                    break;
                }

                ElementModel.ElementCollection k = c[j];
                TagLayout.FilterElement l = k.GetFilter();

                List<ElementModel.LeaderSegment> m = KeyHelpers.ClashHelpers.FindSegments(f.GetDocument(), k.GetElements(),
                    d, e, f, l, g);

                if (m != null)
                    h.Add(m);
            }

            return h;
        }

        /// <summary>
        /// Appends one scale source per element, using null when no override exists, so the list
        /// stays aligned by index with the elements.
        /// </summary>
        public static void AssignLeaderOffsets(this List<ElementModel.ElementCollection> c, App.Codes.FilterSet d)
        {
            foreach (ElementModel.ElementCollection f in c)
            {
                foreach (Autodesk.Revit.DB.Element h in f.GetElements())
                {
                    ElementModel.ElementKey i = KeyHelpers.ActiveViewAccessor.ToKey(h, d.Criteria);

                    if (d.Overrides.TryGetValue(i, out ScheduleModel.ScaleSource j))
                    {
                        f.GetScaleSources().Add(j);
                    }
                    else
                        f.GetScaleSources().Add(null);
                }
            }
        }

        /// <summary>
        /// Rotates the list left by d positions in place; a negative d rotates right. An empty list
        /// throws DivideByZeroException here.
        /// </summary>
        public static void RotateItems<A>(this List<A> c, int d)
        {
            // e is the whole number of turns. For d = 7 and Count = 3, e = 2 and d becomes 1, so
            // the list [a,b,c] ends as [b,c,a].
            int e = d / c.Count;

            // Integer division truncates toward zero, so a negative d needs one turn less to leave
            // d in 0..Count-1. For d = -1 and Count = 3, e becomes -1 and d becomes 2, so the list
            // [a,b,c] ends as [c,a,b].
            if (d < 0)
                e -= 1;

            // For d = -3 and Count = 3, the result is d = 3. GetRange(0, 3) then copies the whole
            // list and the removal restores it, so the net effect is no rotation.
            d -= e * c.Count;

            // The head is appended before it is removed, so at no point does the list lose
            // elements.
            List<A> f = c.GetRange(0, d);
            c.AddRange(f);
            c.RemoveRange(0, d);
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

            if (c.Criteria.GetTransformContext() != null && e != null && e.IsValidObject)
                c.Criteria.GetTransformContext().SetView(e);

            c.Appearance.SetRoomTags(c.Appearance.GetRoomTags().Where(x => x.IsValidObject).ToList());
            c.Appearance.SetSpaceTags(c.Appearance.GetSpaceTags().Where(x => x.IsValidObject).ToList());
            c.Appearance.SetTextNotes(c.Appearance.GetTextNotes().Where(x => x.IsValidObject).ToList());
            c.Appearance.SetTags(c.Appearance.GetTags().Where(x => x.IsValidObject).ToList());
        }


        public static void ZoomToView(this Autodesk.Revit.DB.Document c,
      Autodesk.Revit.DB.View d)
        {
            Autodesk.Revit.UI.UIDocument e = new UIDocument(c);

            foreach (UIView g in e.GetOpenUIViews())
            {
                if (g.ViewId == d.Id)
                {
                    g.ZoomToFit();
                    // After fitting the whole view, the view is zoomed by a factor of 0.05.
                    g.Zoom(0.05);
                    break;
                }
            }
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
                    i.SetCategory(h);
                    i.SetShowEndpoint(g.ShowEndpoint);

                    i.AttachLeaderHandle(g.SortOrder);
                    c.GetTagItems().Add(i);
                }
            }
        }
    }
}
