/*
 * Copies series lists and tags entities with an index. AttachIndex stores the index as the
 * Priority of a PrioritizedItem on the object Cloner.DeepClone returns, and GetIndex in
 * StatsExtensions looks for that item.
 */
using System.Collections.Generic;
using Resources;
using Diagnostics;
using App.Contracts3;
using Geometry;
using App.Tracks;
using System.Runtime.CompilerServices;

namespace SeriesAnalysis
{
    public static class SeriesExtensions
    {
        public static List<SeriesRecord> CloneSeries(this List<SeriesRecord> series)
        {
            if (series == null)
                return null;

            var copies = new List<SeriesRecord>();

            // Each new record gets a fresh List<double> holding the same values, so changing the
            // copy's samples leaves the source untouched; a null entry throws here.
            for (var index = 0; index < series.Count; ++index)
            {
                var copy = new SeriesRecord() {SeriesName = series[index].SeriesName, Samples = new List<double>(series[index].Samples)};
                copies.Add(copy);
            }

            return copies;
        }
        
        public static TEntity AttachIndex<TEntity>(this TEntity entity, int index) where TEntity : IEntity
        {
            if (entity == null) return default;

            var clone = Cloner.DeepClone<TEntity>(entity);
            clone.Origin.AddOrReplace(new PrioritizedItem() { Priority = index });

            return clone;
        }
        
        public static TRecord AttachIndexIfContainer<TRecord>(this TRecord record, int index) where TRecord : IRecord
        {
            if (record == null) return default;

            // Only records that are also IEntity get cloned and tagged, and the casts through
            // object let the result return as TRecord; other records come back as the same
            // instance.
            if (record is IEntity)
                return (TRecord)(object)AttachIndex((IEntity)(object)record, index);

            return record;
        }
    }
}
