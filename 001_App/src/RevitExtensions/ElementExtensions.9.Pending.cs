// Members of ElementExtensions.9.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Models;
using Options;
using Reporting.Options;
using App.Contracts3;
using Mapping;
using Model.Ports;
using Model;
using Forces;
using Resources;
using Element = Autodesk.Revit.DB.Element;
using View = Autodesk.Revit.DB.View;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        public static List<Element> FilterRecognized(this List<Element> ba)
        {
            if (ba == null)
            {
                Logger.Error(StringTable.FilterRecognizedNullList());
                return null;
            }
            return ba.Where(bb => !bb.IsUnrecognized()).ToList();
        }

    }
}
