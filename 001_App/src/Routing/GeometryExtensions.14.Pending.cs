// Members of GeometryExtensions.14.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using App.Contracts3;
using App.Geometry;
using Configuration2;
using Diagram.Model;
using Geometry;
using Microsoft.CSharp.RuntimeBinder;
using Resources;
using Curve2 = Diagram.Model.Curve2;
using Element2 = Diagram.Model.Element2;

namespace Routing
{
    public static partial class GeometryExtensions
    {

        public static List<CellList> RemoveEmptyRoutes(this List<CellList> ls)
        {
            var re_ls = new List<CellList>();
            foreach (var l in ls)
            {
                // Unlike the PathSet overload, a list that ends up empty is still returned, so the
                // output count matches the input.
                var r = l.Cells.Where(j => !j.Node.IsLinked).ToList();
                re_ls.Add(new CellList { Cells = r, Target = l.Target });
            }
            return re_ls;
        }

        public static List<PathSet> RemoveEmptyRoutes(this List<PathSet> ls)
        {
            var re_ls = new List<PathSet>();
            foreach (var l in ls)
            {
                var r = l.Curves.Where(j => !j.Owner.IsLinked).ToList();
                // Sets with no unlinked curves are skipped, so the output may be shorter than the
                // input.
                if (!r.Any()) continue;
                re_ls.Add(new PathSet { Curves = r, Target = l.Target });
            }
            return re_ls;
        }

}
}
