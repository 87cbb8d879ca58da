/*
 * Holds IFilled items with a double-to-double sample map, a source label, a direction and an
 * active flag.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Models3;
using App.Settings2;

namespace App.Profiles2
{
    public partial class PointSetOne : EntityBase, ISeriesHolder<IFilled>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Samples stays null until it is assigned, whereas Items is created empty at construction.
        /// </summary>
        [SettingProfile33]
        public virtual Dictionary<double, double> Samples { get; set; }

        public virtual Label2 Source { get; set; }

        public virtual EntityList<IFilled> Items { get; set; } = new EntityList<IFilled>();

        public virtual Direction Kind { get; set; } = Direction.Horizontal;

        public virtual bool IsActive { get; set; } = false;

        public PointSetOne()
        {
        }
    }
}
