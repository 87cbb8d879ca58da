// Members of GeometryExtensions.12.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using Geometry;
using Diagram.Model;
using Analytics;
using App.Geometry;
using Diagnostics;
using Configuration2;
using Resources;

namespace Routing
{
    public static partial class GeometryExtensions
    {





        /// <summary>
        /// 收集启用的连接与网络对并并行处理
        /// </summary>
        public static void ScheduleNodePairs(this List<Network2> ba, List<Connection> bb, double bc)
        {
            GroupScaler bd = new GroupScaler();
            bd.Tolerance = bc;
            var be = new List<Network2[]>();
            foreach (Connection bh in bb)
            {
                if (bh == null)
                {
                    Logger.Error(StringTable.NullConnectionMessage());
                    continue;
                }
                // Connections without an end are skipped silently. Null entries are logged and
                // skipped.
                if (bh.End == null) continue;
                foreach (Network2 bm in ba)
                {
                    if (bm == null)
                    {
                        Logger.Error(StringTable.NullNetworkMessage());
                        continue;
                    }
                    // A pair is included when either member is enabled.
                    if (bh.IsEnabled || bm.IsEnabled)
                    {
                        // The connection is stored in a Network2 array.
                        be.Add(new Network2[] { bh, bm });
                    }
                }
            }
            if (!be.Any()) return;
            Action<List<Network2[]>> bf = bd.ScaleGroups;
            ParallelRunner.Instance.ProcessChunks(be, bf);
        }
    
}
}
