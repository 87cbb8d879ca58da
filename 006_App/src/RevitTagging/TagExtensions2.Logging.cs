/*
 * Passes a string message to the gate-check log only when a flag on the primary registry's catalog
 * is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Autodesk.Revit.DB;
using App.ElementExport;
using App.Strings;
using GeometryModel;
using ItemOperations;
using ScheduleModel;
using Sessions;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {

        public static void LogIfEnabled(this string message)
        {
            // The flag is read on every call; when it is false, the message is dropped without
            // being stored.
            if (ModelRegistry.Instance.Primary.Catalog.x3ea970e38402dda6)
                Fentetor.App.GateChecks.Log(message);
        }
    }
}
