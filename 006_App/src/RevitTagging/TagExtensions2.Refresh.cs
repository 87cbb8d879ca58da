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
        public static void RunRefreshCycle()
        {
            Fentetor.App.GateChecks.Start(StringTable.LazyString354(), 5);
            // Five steps of ten 500 ms sleeps block the calling thread for about 25 seconds in
            // all, between the opening and closing gate calls.
            for (int i = 0; i < 5; i++)
            {
                for (int j = 0; j < 10; j++)
                {
                    Thread.Sleep(500);
                }
            }
            Fentetor.App.GateChecks.Finish();
        }
        private static int defaultTagOffset = 13;
    }
}
