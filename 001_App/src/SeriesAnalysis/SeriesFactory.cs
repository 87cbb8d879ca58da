/*
 * Builds SeriesRecord, TrackData and TrackGroup values from single numbers, named record members,
 * vectors and lists of values. ToSeries with a record reads the member by name through
 * Cloner.GetValue and turns it into samples, logging and returning null when the value cannot be
 * made numeric. The ToSample overloads wrap the given lists as they are, while ToDataset copies
 * the entries with CloneSeries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resources;
using Diagnostics;
using Geometry;
using App.Contracts3;
using App.Tracks;

namespace SeriesAnalysis
{
    public static class SeriesFactory
    {
        public static SeriesRecord ToSeries(double value, string name = "")
        {
            return new SeriesRecord() {Samples = new List<double>() {value}, SeriesName = name};
        }

        public static SeriesRecord ToSeries(IRecord record, string name)
        {
            if (record == null || name == null)
            {
                Logger.Log(StringTable.NullRecordMessage());

                return null;
            }

            // The name is both the member looked up and the name of the resulting series.
            var value = Cloner.GetValue(record, name);

            if (value is double)
            {
                return ToSeries((double)value, name);
            }
            else if (value is IConvertible)
            {
                try
                {
                    return ToSeries(Convert.ToDouble(value), name);
                }
                catch (FormatException)
                {
                    Logger.Log(StringTable.UnsupportedValueMessage());
                    return null;
                }
            }
            else if (value is System.Collections.IEnumerable && !(value is string))
            {
                var samples = new List<double>();

                // One item that is not IConvertible, a null item included, discards the whole
                // series and returns null; an empty collection gives a series with no samples.
                foreach (var item in value as System.Collections.IEnumerable)
                {
                    if (item is IConvertible)
                    {
                        samples.Add(Convert.ToDouble(item));
                    }
                    else
                    {
                        Logger.Log(StringTable.UnsupportedValueMessage());
                        return null;
                    }
                }

                return new SeriesRecord() {Samples = samples, SeriesName = name};
            }
            else
            {
                Logger.Log(StringTable.UnsupportedValueMessage());
                return null;
            }
        }

        public static TrackData ToSample(List<double> values, string name = "")
        {
            // The list is stored by reference, not copied, so later changes to values show up in
            // the sample.
            return new TrackData() {Entries2 = new List<SeriesRecord>() {new SeriesRecord() {Samples = values, SeriesName = name}}};
        }

        public static TrackData ToSample(List<SeriesRecord> series)
        {
            return new TrackData() {Entries2 = series};
        }

        public static TrackData ToSample(List<List<double>> valueLists)
        {
            if (valueLists == null)
                return null;
            // Each inner list becomes one series with no name set, again sharing the list; a null
            // outer list gives null.
            return new TrackData() {Entries2 = valueLists.Select(values => new SeriesRecord() {Samples = values}).ToList()};
        }

        public static TrackData ToSample(Vector3D vector)
        {
            if (vector == null)
                return null;

            return new TrackData()
            {
                Entries2 = new List<SeriesRecord>
                {
                    new SeriesRecord()
                    {
                        // Components go in X, Y, Z order under one fixed series name.
                        Samples = new[] {vector.X, vector.Y, vector.Z}.ToList(),
                        SeriesName = StringTable.VectorSeriesName()
                    }
                }
            };
        }

        public static TrackGroup ToDataset(IEntryList entryList)
        {
            if (entryList == null)
                return null;

            //初始化
            var group = new TrackGroup();
            group.Extras2 = new List<SeriesRecord>();

            // Nodes get copies of the entries, so the group and the entry list share no sample
            // lists; null Entries leaves Nodes null.
            group.Nodes = SeriesExtensions.CloneSeries(entryList.Entries);

            return group;
        }
    }
}
