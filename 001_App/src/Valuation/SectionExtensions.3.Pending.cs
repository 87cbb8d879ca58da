using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using Geometry;
using App.Geometry;
using App.Contracts3;
using Records4;
using Forces;
using Models;
using Measurement.Aggregation;
using App.Graph2;
using Geometry.Sections;
using Loading;
using Diffing;
using Diagnostics;
using Resources;
namespace Valuation
{
    public static partial class SectionExtensions
    {
        public static Component GetShape(this EntryGroup k)
        {
            List<Component> l = new List<Component>();
            Component m = k.Parent.GetShape();
            if(m != (Component)null){
                l.Add(m);
            }else{
                // A group whose parent shape is missing still builds a collection from its
                // children.
                Logger.Warning(StringTable.GroupParentMissingText());
            }
            List<Curve2> n = k.Children.Select<LedgerEntry, Curve2>(DelegateCache.Instance.GetSectionFromItem).ToList();
            foreach(Curve2 o in n)
            {
                // Null child sections are skipped with a warning, so the collection may hold fewer
                // members than Children.
                if(o != (Curve2)null){
                    l.Add((Component)o);
                }else{
                    Logger.Warning(StringTable.GroupChildMissingText());
                }
            }
            return GeometryFactory.CreateCollection(l);
        }
}
}
