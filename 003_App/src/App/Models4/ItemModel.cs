/*
 * Holds a mutable record that pairs a PositionWrapper header with a Polyline detail; both start as
 * new instances and can be replaced through the setters.
 */
using App.Wrappers;
using Geometry.Model;
using App.Records;
using App.Core;

namespace App.Models4
{
    public class ItemModel : EntityBase, IRecord, IValued
    {
        private PositionWrapper header = new PositionWrapper();


        private Polyline detail = new Polyline();


        public virtual PositionWrapper Header
        {
            get => header;
            set => header = value;
        }


        public virtual Polyline Detail
        {
            get => detail;
            set => detail = value;
        }
    }
}
