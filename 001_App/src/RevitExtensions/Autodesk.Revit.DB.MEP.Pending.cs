using Autodesk.Revit.DB;
using DocumentRecord = Model.DocumentRecord;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Graph2;
using Core.Models;
using Diagnostics;
using Geometry;
using Geometry.Spline;
using Loading;
using Mapping;
using Model;
using Model.Offsets;
using Model.Ports;
using Options;
using Resources;
using Valuation;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// Does the reverse of the other methods: it builds a model record from a Revit family
        /// instance. The record is keyed by the element id in modelMap, and an existing record is
        /// returned first.
        /// </summary>
        public static DocumentRecord GetOrCreateFamilyInstanceModel(this FamilyInstance instance, ConfigRoot config = null, Dictionary<string, List<IEntity>> modelMap = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            // Unlike the other methods, there is no null check, so a null instance throws at this
            // point.
            DocumentRecord record = ElementExtensions.GetSingleElementByKey<DocumentRecord>(modelMap, instance.Id);
            if (record != null) return record;

            Curve2 geometry = ElementExtensions.GetCurveBasedGeometry(instance, config);

            AbstractTypeRule typeModel = ElementExtensions.GetOrCreateInstanceModel(instance, config, modelMap);

            record = ShapeFactory.Create(geometry, typeModel, ElementExtensions.GetFamilyAndTypeName(instance));

            PointTransforms.CopyIdentity(record, instance);
            PointTransforms.ApplyModelData(record, instance, config.Templates);
            PointTransforms.ApplyParameters(record, instance, config.Templates);
            PointTransforms.RegisterMapping(modelMap, instance.Id, record);
            return record;
        }
    }
}
