/*
 * Removes extra references from multi-reference tags in one transaction and returns the ids of the
 * tags it processed. For each item record with two or more centers, only the tag's reference to
 * the primary element is kept.
 */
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

        public static List<Autodesk.Revit.DB.ElementId> RemoveTagReferences(this List<ScheduleModel.TagElement> c)
        {
            Autodesk.Revit.DB.Document d = Fentetor.App.cFe.Document;
            List<Autodesk.Revit.DB.ElementId> e = new List<Autodesk.Revit.DB.ElementId>();

            using (Autodesk.Revit.DB.Transaction f = new Autodesk.Revit.DB.Transaction(d, StringTable.LazyString370()))
            {
                f.Start();

                foreach (ScheduleModel.TagElement h in c)
                {
                    ScheduleModel.ItemRecord i = h as ScheduleModel.ItemRecord;

                    // Entries that are not item records, or have fewer than two centers, are
                    // skipped and left out of the result.
                    if (i == null || i.GetCenters().Count < 2)
                        continue;

                    Autodesk.Revit.DB.IndependentTag j = d.GetElement(TagExtensions3.GetLinkedElementId(h)) as Autodesk.Revit.DB.IndependentTag;

                    Autodesk.Revit.DB.ElementId k = ElementHelpers.VectorConverter.ToElementId(KeyHelpers.ActiveViewAccessor.GetElementKey(
                        h.GetPrimary()).GetElementIdValue());

                    List<Autodesk.Revit.DB.Reference> l = new List<Autodesk.Revit.DB.Reference>();

                    foreach (Autodesk.Revit.DB.Reference o in j.GetTaggedReferences())
                    {
                        if (o.ElementId != k)
                            l.Add(o);
                    }

                    // Removal runs only when other references exist, but the tag id is added
                    // either way.
                    if (l.Any())
                        j.RemoveReferences(l);

                    e.Add(j.Id);
                }
                // A single commit after the loop applies every change as one undoable step.
                f.Commit();
            }

            return e;
        }


    }
}
