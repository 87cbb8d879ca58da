/*
 * Builds Revit element filters for duct and pipe networks, and registers an extensible-storage
 * schema on a document. Both filter methods always include the straight-segment class filter, and
 * each true flag adds one category filter, so the caller gets one OR filter that matches any
 * enabled part of the network. CreateSchema opens its own transaction, so it needs no other
 * transaction to be open on the document.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using static App.Strings.StringTable;

namespace FireProtection.Placement
{
    public static class ElementFilterFactory
    {
        /// <summary>
        /// With all three flags false the result still matches plain ducts, so the OR list is never
        /// empty; for example, (true, false, true) matches ducts, duct fittings and flex ducts.
        /// </summary>
        public static LogicalOrFilter CreateDuctFilter(bool ductFittingsVisibility,
             bool ductAccessoriesVisibility,
             bool flexDuctVisibility)
        {
            ElementClassFilter ductsFilter = new ElementClassFilter(typeof(Duct));
            ElementCategoryFilter ductFittingFilter = new ElementCategoryFilter(BuiltInCategory.OST_DuctFitting);
            ElementCategoryFilter ductAccessoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_DuctAccessory);
            ElementCategoryFilter flexDuctFilter = new ElementCategoryFilter(BuiltInCategory.OST_FlexDuctCurves);

            IList<ElementFilter> mechanicalSystemFilters = new List<ElementFilter>();

            // Ducts are matched by class and the optional parts by category, and this first entry
            // is added whatever the flags are.
            mechanicalSystemFilters.Add(ductsFilter);
            if (ductFittingsVisibility)
                mechanicalSystemFilters.Add(ductFittingFilter);
            if (ductAccessoriesVisibility)
                mechanicalSystemFilters.Add(ductAccessoryFilter);
            if (flexDuctVisibility)
                mechanicalSystemFilters.Add(flexDuctFilter);

            LogicalOrFilter mechanicalNetworkFilter = new LogicalOrFilter(mechanicalSystemFilters);

            return mechanicalNetworkFilter;
        }

        /// <summary>
        /// Works the same way as CreateDuctFilter: pipes are matched by class, then fittings,
        /// accessories and flex pipes by category when their flags are set.
        /// </summary>
        public static LogicalOrFilter CreatePipeFilter(bool pipeFittingsVisibility,
            bool pipeAccessoriesVisibility,
            bool flexPipeVisibility)
        {
            ElementClassFilter pipesFilter = new ElementClassFilter(typeof(Pipe));
            ElementCategoryFilter pipeFittingFilter = new ElementCategoryFilter(BuiltInCategory.OST_PipeFitting);
            ElementCategoryFilter pipeAccessoryFilter = new ElementCategoryFilter(BuiltInCategory.OST_PipeAccessory);
            ElementCategoryFilter flexPipeEilter = new ElementCategoryFilter(BuiltInCategory.OST_FlexPipeCurves);

            IList<ElementFilter> pipingSystemFilters = new List<ElementFilter>();

            pipingSystemFilters.Add(pipesFilter);
            if (pipeFittingsVisibility)
                pipingSystemFilters.Add(pipeFittingFilter);
            if (pipeAccessoriesVisibility)
                pipingSystemFilters.Add(pipeAccessoryFilter);
            if (flexPipeVisibility)
                pipingSystemFilters.Add(flexPipeEilter);

            LogicalOrFilter pipingNetworkFilter = new LogicalOrFilter(pipingSystemFilters);

            return pipingNetworkFilter;
        }

        /// <summary>
        /// Defines one boolean flag field and one XYZ array field, and returns the finished Schema
        /// after the transaction commits.
        /// </summary>
        public static Schema CreateSchema(this Document doc, Guid guid)
        {
            using (Transaction transaction = new Transaction(doc, SchemaTransactionName()))
            {
                transaction.Start();

                SchemaBuilder schemaBuilder = new SchemaBuilder(guid);

                // With Vendor access, only add-ins that use the vendor id set below can read or
                // write entities of this schema.
                schemaBuilder.SetReadAccessLevel(AccessLevel.Vendor);
                schemaBuilder.SetWriteAccessLevel(AccessLevel.Vendor);

                schemaBuilder.SetVendorId(Text344());
                schemaBuilder.SetSchemaName(SchemaName());

                FieldBuilder fieldBulder = schemaBuilder.AddSimpleField(FlagFieldName(), typeof(bool));
                fieldBulder.SetDocumentation(FlagFieldDocumentation());

                FieldBuilder arrayXyzBuilder = schemaBuilder.AddArrayField(PointsFieldName(), typeof(XYZ));
                arrayXyzBuilder.SetDocumentation(PointsFieldDocumentation());
                // XYZ fields carry a unit spec, and this marks the stored coordinates as lengths.
                arrayXyzBuilder.SetLengthSpec();
                Schema schema = schemaBuilder.Finish();

                transaction.Commit();

                return schema;
            }
        }
    }
}
