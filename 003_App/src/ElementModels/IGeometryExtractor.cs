/*
 * Extends IGeometrySource with a settable function that turns a Revit Element into a list of
 * solids.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using MeasurementModels;

namespace ElementModels
{
    public interface IGeometryExtractor : IGeometrySource
    {
        Func<Element, List<Solid>> SolidExtractor { get; set; }
    }
}
