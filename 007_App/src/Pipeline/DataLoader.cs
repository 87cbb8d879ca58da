/*
 * Runs the loader's per-category work on a Layer in parallel and returns the resolved results.
 * Each entry point starts its tasks with a shared minimum of 0.0008 and the layer's cameras, and
 * waits for all of them. It then applies every row and bank, and finally copies the resolved
 * entries of the shared Taxonomies dictionary into a new one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using App.Resources;
using Model;

namespace Pipeline
{
    public static partial class DataLoader
    {
        public static async Task<Dictionary<GraphItem, ResultValue>> Run(Layer param)
        {
            Logger.Log(StringTable.LoaderEntry());
            // Discards any results left in Taxonomies from earlier calls before the tasks start.
            Taxonomies = new ConcurrentDictionary<GraphItem, ResultValue>();

            var MinSD = 0.0008;

            var points = param.Cameras;

            // Cast throws InvalidCastException here, while the list is built, if any sprite or
            // light is not a GraphItem.
            var ints = param.Sprites.Cast<GraphItem>().ToList();

            var floors = param.Lights.Cast<GraphItem>().ToList();

            var tasks = new List<Task>
            {
                Task.Run(() => TaxonomizeIntersections(param, MinSD, points, ints)),
                Task.Run(() => TaxonomizeFloors(param, MinSD, points, floors)),
            };

            var workset = RuntimeHost.Services.ServiceLocator.Settings.Mode;

            // In Selected and SelectedAll modes, roofs are processed from the whole layer. In any
            // other mode, a separate roof layer is built only when some batch is a roof, and with
            // no roof batch no roof task runs.
            if (workset == LoadMode.Selected || workset == LoadMode.SelectedAll)
            {
                tasks.Add(Task.Run(() => TaxonomizeRoofs(param, MinSD, points)));
            }
            else if (param.Batches.Any(i => i.IsRoof))
            {
                var roofs = ToRoofLayer(param);

                tasks.Add(Task.Run(() => TaxonomizeRoofs(roofs, MinSD, points)));
            }
            // All tasks finish before rows and banks are applied; if any task throws, WhenAll
            // rethrows and the apply and filter steps are skipped.
            await Task.WhenAll(tasks).ConfigureAwait(false);

            param.Rows.ForEach(i => i.Apply());
            param.Banks.ForEach(i => i.Apply());

            // Only resolved entries are copied, into a new dictionary that later loader calls do
            // not alter.
            var res = Taxonomies.Where(i => i.Value.IsResolved).ToDictionary(i => i.Key, i => i.Value);
            return res;
        }

        /// <summary>
        /// Unlike Run, Export does not reset Taxonomies, so its result also includes resolved
        /// entries still held from an earlier Run or Export.
        /// </summary>
        public static async Task<Dictionary<GraphItem, ResultValue>> Export(Layer param)
        {
            Logger.Log(StringTable.LoaderEntry());

            var MinSD = 0.0008;

            var points = param.Cameras;

            var floors = param.Lights.Cast<GraphItem>().ToList();

            // Cameras go to the tasks both as they are and cast to GraphItem, so every camera must
            // be a GraphItem or building this list throws.
            var pointItems = points.Cast<GraphItem>().ToList();

            var tasks = new List<Task>
            {
                Task.Run(() => ExportPoints(param, MinSD, points)),
                Task.Run(() => ExportFloors(param, MinSD, points, floors)),
                Task.Run(() => ExportPointItems(param, MinSD, pointItems)),
            };
            await Task.WhenAll(tasks).ConfigureAwait(false);

            param.Rows.ForEach(i => i.Apply());
            param.Banks.ForEach(i => i.Apply());

            var res = Taxonomies.Where(i => i.Value.IsResolved).ToDictionary(i => i.Key, i => i.Value);
            return res;
        }
    }
}
