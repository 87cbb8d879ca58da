// Members of ElementExtensions.11.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Diagnostics;
using Mapping;
using Model.Groups;
using Options;
using Records;
using Resources;
using Shared.Codes;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static CurtainGrid GetHostCurtainGrid(this FamilyInstance instance)
        {
            // The curtain grid is the first grid on the host whose panel ids contain this
            // instance; null when the host is not a HostObject, has no grids or none holds the
            // instance.
            if (instance?.Host is HostObject host &&
                GetCurtainGrids(host) is List<CurtainGrid> grids)
                return grids.FirstOrDefault(grid =>
                    Enumerable.Where(grid.GetPanelIdsSafe(), id => id == instance.Id).Any());

            return null;
        }

        public static IdentityRecord GetHostReference(this FamilyInstance famInst)
        {
            var father = famInst?.Host;

            if (father == null)
                return null;

            // Внутренний элемент относительно которого проводим все операции Если это линка, то указываем путь
            string rl = StringTable.Text010();
            // Id Revit внутреннего элемента относительно которого проводим все операции
            long id = -1;

            // For a host in a linked model, the link type name is stored together with the element
            // id taken from the host face reference. The id stays -1 when the instance has no host
            // face.
            if (father is RevitLinkInstance)
            {
                rl = (famInst.Document.GetElement(father.GetTypeId()) as RevitLinkType)?.Name;

                var ref_ = famInst.HostFace?.CreateReferenceInLink();


                if (ref_ != null)
                    id = GetIntegerId(ref_.ElementId);
                else
                {
                    Logger.Warning(StringTable.MissingHostFaceReferenceText());
                }
            }
            else
            {
                id = GetIntegerId(father.Id);

                if (father.Document.IsLinked)
                {
                    if (father.Document.IsDetached)
                    {
                        Logger.Warning(StringTable.DetachedDocumentText());
                    }

                    // A host in a linked document is stored as the document title followed by the
                    // link-name separator.
                    rl = father.Document.Title + StringTable.LinkNameSeparator();
                }
            }

            return new IdentityRecord(id, rl);
        }

        /// <summary>
        /// Code1 returns every insert. Code2 and unlisted codes return null. Codes 3 to 5 return
        /// null for ceilings and hosts with curtain grids, or for hosts with no bounding box;
        /// otherwise they return only the family instances whose boxes intersect the host's box.
        /// </summary>
        public static IList<ElementId> GetInsertIds(this HostObject collector,
            CodeB side)
        {
            switch (side)
            {
                case CodeB.Code1:
                    return collector.FindInserts(true, true, true, true);
                case CodeB.Code2:
                    return null;
                case CodeB.Code3:
                case CodeB.Code4:
                case CodeB.Code5:
                    if (collector is Ceiling || GetHostedCurtainGrids(collector).Count != 0)
                        return null;

                    var bb = collector.get_BoundingBox(null);

                    if (bb == null)
                        return null;

                    var vv = collector.FindInserts(true, true, true, true);


                    List<Element> all_elements = new List<Element>();

                    if (vv.Count != 0)
                    {
                        BoundingBoxIntersectsFilter bbintfilter =
                            new BoundingBoxIntersectsFilter(new Outline(bb.Min, bb.Max));

                        all_elements =
                            new FilteredElementCollector(collector.Document, vv)
                                .WherePasses(bbintfilter)
                                .ToList();
                    }

                    return all_elements.Where(e => e is FamilyInstance)
                        .Select(e => e.Id)
                        .ToList();
            }

            return null;
        }
    }
}
