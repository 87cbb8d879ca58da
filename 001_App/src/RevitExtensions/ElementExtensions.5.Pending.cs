// Members of ElementExtensions.5.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Diagnostics;
using Mapping;
using Models5;
using Options;
using Preferences;
using Resources;
using Shared.Codes;
using Document = Autodesk.Revit.DB.Document;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static IEnumerable<ElementId> GetElementIds(this NoteProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetFilteredElementIds(document, node, mode, config, scope);


        public static IEnumerable<ElementId> GetElementIds(this ResourceHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementIdsByRule(document, node, mode, config, scope);
    }
}
