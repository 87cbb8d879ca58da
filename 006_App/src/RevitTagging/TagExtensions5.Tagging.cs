namespace RevitTagging
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using App.Strings;

    /// <summary>
    /// The leader and group steps of a tagging run over views.
    /// </summary>
    public static partial class TagExtensions5
    {
        /// <summary>
        /// For each multi-host tag, adds the references of every host except the one it already
        /// tags. All tags change inside one transaction, and a tag is skipped when no references
        /// remain to add.
        /// </summary>
        public static void AddLeaderReferencesToTags(this List<ScheduleModel.TagElement> c)
        {
            Autodesk.Revit.DB.Document d = Fentetor.App.cFe.Document;
            Autodesk.Revit.DB.Transform m = null;
            using (Autodesk.Revit.DB.Transaction e = new Autodesk.Revit.DB.Transaction(d, StringTable.LazyString365()))
            {
                e.Start();

                foreach (ScheduleModel.TagElement g in c)
                {
                    ScheduleModel.ItemRecord h = g as ScheduleModel.ItemRecord;

                    // Only item records with two or more hosts are candidates, and detached ones
                    // are excluded.
                    if (h == null || h.GetCenters().Count < 2 || h.GetKind() == ScheduleModel.TagKind.Detached)
                        continue;

                    Autodesk.Revit.DB.IndependentTag i = d.GetElement(TagExtensions3.GetLinkedElementId(g)) as Autodesk.Revit.DB.IndependentTag;

                    // The transform m is shared across all iterations and passed by ref, so any
                    // value it gets carries into later tags.
                    long j = ElementHelpers.CurveProvider.GetIdValue(KeyHelpers.ActiveViewAccessor.GetTaggedHost(i, ref m).Id);

                    List<Autodesk.Revit.DB.Reference> k = new List<Autodesk.Revit.DB.Reference>();

                    foreach (ScheduleModel.CenterBase o in h.GetCenters())
                    {
                        ElementModel.ElementKey z = KeyHelpers.ActiveViewAccessor.GetElementKey(o);
                        // This excludes the host the tag already references, so that reference is
                        // never added a second time.
                        if (z.GetElementIdValue() == j)
                            continue;

                        Autodesk.Revit.DB.Document p = d;
                        Autodesk.Revit.DB.RevitLinkInstance r = null;

                        // A link id of -1 means the host lives in the active document. Any other
                        // value means it lives in a linked model, and the reference must go
                        // through that link instance.
                        if (z.GetLinkIdValue() != -1L)
                        {
                            r = d.GetElement(ElementHelpers.VectorConverter.ToElementId(z.GetLinkIdValue())) as Autodesk.Revit.DB.RevitLinkInstance;
                            p = r.GetLinkDocument();
                        }

                        // An unloaded link returns no document, so its host is skipped instead of
                        // failing on GetElement.
                        if (p == null)
                            continue;

                        Autodesk.Revit.DB.Element f = p.GetElement(ElementHelpers.VectorConverter.ToElementId(z.GetElementIdValue()));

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
                    ElementModel.ElementKey i = KeyHelpers.ActiveViewAccessor.GetKey(g.GetElements()[h], d);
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

                    int j = i.GetClashes().GetElementClashes().Count +
                    i.GetClashes().GetTagClashes().Count +
                    i.GetClashes().GetAnnotationClashes().Count;


                    if (j > d)
                    {
                        g.Remove(i);
                    }
                }
            }
        }

        /// <summary>
        /// Maps each element key to its collection's filter, then flattens the leader groups in
        /// every row using that map.
        /// </summary>
        public static void ApplyLeaderGroupStyle(this App.Codes.ElementGroup c, Fentetor.Data.LeaderGroupStyle d,
            List<ElementModel.ElementCollection> e, ElementModel.ClashSettings f, List<ElementModel.ElementKey> g)
        {
            Dictionary<ElementModel.ElementKey, LayoutModel.FilterElement> h = new Dictionary<ElementModel.ElementKey, LayoutModel.FilterElement>();


            foreach (ElementModel.ElementCollection j in e)
            {
                foreach (Autodesk.Revit.DB.Element l in j.GetElements())
                {
                    h[KeyHelpers.ActiveViewAccessor.GetKey(l, f)] = j.GetFilter();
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
            Dictionary<ElementModel.ElementKey, LayoutModel.FilterElement> e, ElementModel.ClashSettings f,
            List<ElementModel.ElementKey> g)
        {
            List<ScheduleModel.TagElement> i = new List<ScheduleModel.TagElement>();

            foreach (ScheduleModel.TagElement k in c)
            {
                if (!ItemOperations.Geometry.IsInView(k, f.GetContext()))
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
                    i.AddRange(k.GetMembers().Where(x => q.Contains(KeyHelpers.ActiveViewAccessor.GetKey(x))));
                    continue;
                }

                // -1 marks "no filter found" and leads to the Z-coordinate ordering.
                double s = -1;

                // The first host's key selects the filter. The group is assumed to have at least
                // one host and at least one member.
                ElementModel.ElementKey t = KeyHelpers.ActiveViewAccessor.GetElementKey(n.GetCenters().First());

                if (e.TryGetValue(t, out LayoutModel.FilterElement u))
                    s = KeyHelpers.ActiveViewAccessor.RequestFor(u).GetSearchOptions().GetAngle();

                ScheduleModel.TagElement v = k.GetMembers().First();

                // At a 90-degree search angle, the member with the lowest head elevation is
                // chosen. Otherwise the member with the lowest Z coordinate is chosen.
                if (s == 90)
                    v = k.GetMembers().OrderBy(x => CurveHelpers.CurveMeasures.Elevation(x.GetPlacement(
                        ).GetHeadPosition())).First();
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
                c.GetLinks().Add(new App.Codes.ElementLink { TargetId = d });
            }
            else
            {
                e.TargetId = d;
            }

        }

        /// <summary>
        /// Finds the leader segments and applies them inside a transaction. That transaction is
        /// always rolled back, both on cancel and after the work is done.
        /// </summary>
        public static void ArrangeTagLeaders(this List<ElementModel.ElementCollection> c, KeyHelpers.TagPlacement d,
            ElementModel.ClashSettings e, SettingsModels.LayoutRules f)
        {
            Autodesk.Revit.DB.Document g = e.GetDocument();
            List<ElementModel.ElementCollection> h = d.GetTargets();
            List<ElementModel.ElementKey> i = h.SelectMany(  x => x.GetElements().Select(y => KeyHelpers.ActiveViewAccessor.GetKey(y, e))).ToList();

            List<ElementModel.ElementKey> j = d.GetObstacles().SelectMany(x => x.GetElements()).
                Select(x => KeyHelpers.ActiveViewAccessor.GetKey(x, e)).ToList();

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

                Dictionary<Autodesk.Revit.DB.ElementId, ElementModel.TagRecord> q = KeyHelpers.ActiveViewAccessor.GetTagRecords(
                    m.ToList(), e, o, n, null);

                KeyHelpers.ClashHelpers.ApplySegments(c, l, g, e, q);

                k.RollBack();
            }
        }

        private static List<List<ElementModel.LeaderSegment>> FindLeaderSegments(this List<ElementModel.ElementCollection> c, List<ElementModel.ElementKey> d,
            List<ElementModel.ElementKey> e, ElementModel.ClashSettings f, SettingsModels.LayoutRules g)
        {
            List<List<ElementModel.LeaderSegment>> h = new List<List<ElementModel.LeaderSegment>>();

            // A cancel reported during progress stops the loop early, and the segments found so
            // far are returned.
            Fentetor.App.GateChecks.Log(StringTable.LazyString374());

            for (int j = 0; j < c.Count; j++)
            {
                if (Fentetor.App.GateChecks.ShouldAbort(StringTable.LazyString374(), j, c.Count))
                {
                    break;
                }

                ElementModel.ElementCollection k = c[j];
                LayoutModel.FilterElement l = k.GetFilter();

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
                    ElementModel.ElementKey i = KeyHelpers.ActiveViewAccessor.GetKey(h, d.Criteria);

                    if (d.Overrides.TryGetValue(i, out ScheduleModel.ScaleSource j))
                    {
                        f.GetScaleSources().Add(j);
                    }
                    else
                        f.GetScaleSources().Add(null);
                }
            }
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
    }
}
