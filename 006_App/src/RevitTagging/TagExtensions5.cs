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


    }
}
