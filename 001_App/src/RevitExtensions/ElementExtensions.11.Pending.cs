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

    }
}
