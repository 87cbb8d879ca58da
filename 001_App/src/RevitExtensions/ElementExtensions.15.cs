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
using LineSegment = Geometry.LineSegment; // the host stand-in has a LineSegment too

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

        public static UnitCode? ToCategoryKind(this BuiltInCategory category) => category switch { BuiltInCategory.OST_Ceilings => (UnitCode?)UnitCode.Ceiling, BuiltInCategory.OST_Roofs => UnitCode.Roof,
        BuiltInCategory.OST_Floors => UnitCode.Floor, BuiltInCategory.OST_Walls => UnitCode.Wall, _ => null, };
        /// <summary>
        /// A null category gives null, and so do categories other than ceilings, roofs, floors and
        /// walls.
        /// </summary>
        public static UnitCode? ToCategoryKind(this Category category) => category == null ? null : ToCategoryKind((BuiltInCategory)(int)GetIntegerId(category.Id));
    }
}
