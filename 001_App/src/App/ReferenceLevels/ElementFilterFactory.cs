using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Resources;

namespace App.ReferenceLevels
{
    /// <summary>
    /// Filters always include the straight run class; the flags only widen the match to extra
    /// categories, so all false still matches ducts or pipes.
    /// </summary>
    public static class ElementFilterFactory
    {
        /// <summary>
        /// Each true flag adds one category to the OR, for example fittings and flex ducts gives
        /// three filters.
        /// </summary>
        public static LogicalOrFilter CreateDuctOrFilter(bool ductfittings, bool ductaccessories, bool flexducts)
        {
            // Create a class filter for Duct elements
            ElementClassFilter ductFilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.Mechanical.Duct));

            ElementCategoryFilter ductFittingsFilter = new ElementCategoryFilter(BuiltInCategory.OST_DuctFitting);
            ElementCategoryFilter ductAccessoriesFilter = new ElementCategoryFilter(BuiltInCategory.OST_DuctAccessory);
            ElementCategoryFilter flexDuctFilter = new ElementCategoryFilter(BuiltInCategory.OST_FlexDuctCurves);

            // Combine the duct class filter with the other category filters using a logical OR
            IList<ElementFilter> filters = new List<ElementFilter>();
            filters.Add(ductFilter);
            if (ductfittings) filters.Add(ductFittingsFilter);
            if (ductaccessories) filters.Add(ductAccessoriesFilter);
            if (flexducts) filters.Add(flexDuctFilter);

            // The list is never empty because the duct class filter is added first, which a
            // logical OR filter needs.
            LogicalOrFilter combinedFilter = new LogicalOrFilter(filters);

            return combinedFilter;
        }

        /// <summary>
        /// Same shape as the duct filter, using pipe class and plumbing categories.
        /// </summary>
        public static LogicalOrFilter CreatePipeOrFilter(bool pipefittings, bool pipeaccessories, bool flexpipes)
        {
            // Create a class filter for Pipe elements
            ElementClassFilter pipeFilter = new ElementClassFilter(typeof(Autodesk.Revit.DB.Plumbing.Pipe));

            ElementCategoryFilter pipeFittingsFilter = new ElementCategoryFilter(BuiltInCategory.OST_PipeFitting);
            ElementCategoryFilter pipeAccessoriesFilter = new ElementCategoryFilter(BuiltInCategory.OST_PipeAccessory);
            ElementCategoryFilter flexPipeFilter = new ElementCategoryFilter(BuiltInCategory.OST_FlexPipeCurves);

            // Combine the pipe class filter with the other category filters using a logical OR
            IList<ElementFilter> filters = new List<ElementFilter>();
            filters.Add(pipeFilter);
            if (pipefittings) filters.Add(pipeFittingsFilter);
            if (pipeaccessories) filters.Add(pipeAccessoriesFilter);
            if (flexpipes) filters.Add(flexPipeFilter);

            // The list always holds the pipe class filter, so the OR never receives an empty list.
            LogicalOrFilter combinedFilter = new LogicalOrFilter(filters);

            return combinedFilter;
        }

        /// <summary>
        /// Builds and registers the schema inside its own transaction, so it must not be called
        /// while another transaction is open on the document.
        /// </summary>
        public static Autodesk.Revit.DB.ExtensibleStorage.Schema CreateSchema(this Document doc, Guid schemaGuid)
        {
            // A schema with the same GUID can only be registered once per session, so callers
            // should look it up first.
            using (Transaction transaction = new Transaction(doc, StringTable.TransCreateSchema()))
            {
                transaction.Start();
                // Create a new schema builder
                Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder schemaBuilder = new Autodesk.Revit.DB.ExtensibleStorage.SchemaBuilder(schemaGuid);
                // Set read access level to vendor
                schemaBuilder.SetReadAccessLevel(Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Vendor);
                // Set write access level to vendor
                schemaBuilder.SetWriteAccessLevel(Autodesk.Revit.DB.ExtensibleStorage.AccessLevel.Vendor);
                // Set the vendor ID
                schemaBuilder.SetVendorId(StringTable.Text340());
                // Set the schema name
                schemaBuilder.SetSchemaName(StringTable.SchemaName());
                // Set the first true/false field
                Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder fieldBuilderTorF = schemaBuilder.AddSimpleField(StringTable.FieldTorFName(), typeof(bool));
                fieldBuilderTorF.SetDocumentation(StringTable.FieldTorFDoc()); // Set the documentation for the field
                // Set the second geometry-set of points field
                Autodesk.Revit.DB.ExtensibleStorage.FieldBuilder fieldBuilderXYZ = schemaBuilder.AddArrayField(StringTable.FieldXYZName(), typeof(XYZ)); // Include xyz with units
                fieldBuilderXYZ.SetDocumentation(StringTable.FieldXYZDoc()); // Set the documentation for the field
                // Point values stored in this field must be written and read with a length unit.
                fieldBuilderXYZ.SetLengthSpec(); // Set the unit type for the field

                // Finish building the schema
                Autodesk.Revit.DB.ExtensibleStorage.Schema schema = schemaBuilder.Finish();
                transaction.Commit();
                // Returned after commit, so the schema stays registered even if the caller fails
                // later.
                return schema;
            }
        }
    }
}
