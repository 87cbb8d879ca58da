/*
 * Holds a list of DataRecord entries along with a double-to-double lookup, an owner label, a
 * grouping key, a direction and a selection flag.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Models3;
using App.Settings2;

namespace App.Profiles2
{
    public partial class PointSetFour : EntityBase, ISeriesHolder<DataRecord>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Has no initializer, so Lookup is null until it is assigned.
        /// </summary>
        [SettingProfile33]
        public virtual Dictionary<double, double> Lookup { get; set; }

        public virtual GroupKey Grouping { get; set; }

        public virtual Label2 Owner { get; set; }

        public virtual EntityList<DataRecord> Records { get; set; } = new EntityList<DataRecord>();

        /// <summary>
        /// Defaults to Vertical, while the other point sets start Horizontal.
        /// </summary>
        public virtual Direction Status { get; set; } = Direction.Vertical;

        public virtual bool IsSelected { get; set; } = false;

        public PointSetFour()
        {
        }
    }
}
