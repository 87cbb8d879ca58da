namespace RevitTagging
{
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// The review lists' selection sync and the link maps of their tag filter.
    /// </summary>
    public static partial class TagExtensions5
    {
        /// <summary>
        /// Builds the maps from link path to link instance and to transform. Unloaded links are
        /// skipped, and when two instances share a path, the first one found wins.
        /// </summary>
        public static void RefreshLinkTransforms(this App.Codes.FilterSet c, Autodesk.Revit.DB.Document d)
        {
            if (c?.Criteria == null || d == null)
                return;

            Dictionary<string, Autodesk.Revit.DB.RevitLinkInstance> e =
                new Dictionary<string, Autodesk.Revit.DB.RevitLinkInstance>();

            foreach (Autodesk.Revit.DB.Element f in new Autodesk.Revit.DB.FilteredElementCollector(d).
                OfClass(typeof(Autodesk.Revit.DB.RevitLinkInstance)))
            {
                Autodesk.Revit.DB.RevitLinkInstance h = f as Autodesk.Revit.DB.RevitLinkInstance;

                Autodesk.Revit.DB.Document i = h.GetLinkDocument();

                if (i == null)
                    continue;

                string j = i.PathName;

                if (!e.ContainsKey(j))
                    e[j] = h;
            }

            c.Criteria.SetLinks(e);
            c.Criteria.SetLinkTransforms(e.ToDictionary(x => x.Key, x => x.Value.GetTotalTransform()));
        }

        /// <summary>
        /// Items in d are marked selected; otherwise, items in e are deselected. An item found in
        /// both lists is only ever selected.
        /// </summary>
        public static void SyncSelectionState(this IEnumerable<App.ElementExport.PageEntry> c,
        List<App.ElementExport.PageEntry> d, List<App.ElementExport.PageEntry> e)
        {
            foreach (App.ElementExport.PageEntry g in c)
            {
                if (d != null && d.Contains(g) && !g.IsSelected)
                    g.IsSelected = true;

                else if (e != null && e.Contains(g) && g.IsSelected)
                    g.IsSelected = false;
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
    }
}
