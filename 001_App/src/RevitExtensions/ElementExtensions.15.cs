using System.Linq;
using System.Collections.Generic;
using System;
using static System.Math;
using Autodesk.Revit.DB;
using App.Geometry;
using App.Models4;
using App.Records;
using Diagnostics;
using Geometry;
using Options;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// Null or empty records, a null parameter, or a blank definition name all give null.
        /// Otherwise the first matching record is returned.
        /// </summary>
        public static IRecord FindByParameterName(this IEnumerable<IRecord> records, Parameter parameter) { var context = new ParameterContext { Parameter = parameter }; return records != null && context.Parameter != null && !string.IsNullOrWhiteSpace(context.Parameter.Definition.Name) ?
        records.FirstOrDefault(context.HasParameterName) : null; }

    }
}
