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

    }
}
