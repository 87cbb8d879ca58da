// Members of ElementConverters.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Mechanical;

namespace RevitExtensions
{
    public static partial class ElementConverters
    {
        /// <summary>
        /// This converts a family instance into a single order with geometry from its hosting
        /// constraint group. It gives null when there is no such geometry.
        /// </summary>
        public static App.Models4.Order ExportFamilyInstance(this Autodesk.Revit.DB.FamilyInstance instance, Options.ConfigRoot config = null, Dictionary<string, List<App.Contracts3.IEntity>> cache = null)
        {
            // EnsureRoot supplies a config when none is passed, so config.Templates can be read
            // below without a null check.
            config = Mapping.ModelExtensions.EnsureRoot(config);
            App.Models4.Order order = ElementExtensions.GetSingleElementByKey<App.Models4.Order>(cache, instance.Id);
            App.Models4.Order result;
            if(order != null)
            {
                result = order;
            }
            else
            {
                Geometry.ConstraintGroup group = ElementExtensions.FindHostedPart(instance, null, config) as Geometry.ConstraintGroup;
                Geometry.Curve2 parentCurve = group != null ? group.Parent : null;
                // Without a hosting constraint group that has a parent curve there is no geometry,
                // so null is returned. Nothing is cached, so the instance is looked at again on
                // the next call.
                bool flag = parentCurve == null;
                if (flag)
                {
                    result = null;
                }
                else
                {
                    order = new App.Models4.Order
                    {
                        Lines = Analysis.GeometryExtensions.ExpandToRecords(parentCurve),
                        Description = ElementExtensions.GetFamilyAndTypeName(instance)
                    };
                    App.Profiles.TextFields textFields = new App.Profiles.TextFields
                    {
                        Code = ElementExtensions.GetIntegerId(instance.Id).ToString(),
                        Tag = ElementExtensions.GetFamilyAndTypeName(instance)
                    };
                    PointTransforms.WriteParameters(textFields, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(textFields, instance, config.Templates);
                    order.Collection.Add(textFields);
                    App.Profiles.MatrixValues matrixValues = new App.Profiles.MatrixValues();
                    PointTransforms.WriteParameters(matrixValues, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(matrixValues, instance, config.Templates);
                    order.Collection.Add(matrixValues);
                    App.Profiles.FlagSet flagSet = new App.Profiles.FlagSet();
                    PointTransforms.WriteParameters(flagSet, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(flagSet, instance, config.Templates);
                    order.Collection.Add(flagSet);
                    App.Profiles.WeightPair weightPair = new App.Profiles.WeightPair();
                    PointTransforms.WriteParameters(weightPair, instance.Symbol, config.Templates);
                    PointTransforms.WriteParameters(weightPair, instance, config.Templates);
                    order.Collection.Add(weightPair);
                    // Categories that ToCategoryKind does not map fall back to Generic, so
                    // Priority is always set.
                    App.Models4.UnitCode? category = ElementExtensions.ToCategoryKind(instance.Category);
                    bool flag2 = category != null;
                    if (flag2)
                    {
                        order.Priority = category.Value;
                    }
                    else
                    {
                        order.Priority = App.Models4.UnitCode.Generic;
                    }
                    PointTransforms.WriteElementInfo(order, instance);
                    PointTransforms.WriteEntityFields(order, instance, config.Templates);
                    PointTransforms.WriteParameters(order, instance, config.Templates);
                    // The single order is cached under the instance id, which makes a later call
                    // return it from the first lookup.
                    PointTransforms.AddToCache(cache, instance.Id, order);
                    result = order;
                }
            }
            return result;
        }

    }
}
