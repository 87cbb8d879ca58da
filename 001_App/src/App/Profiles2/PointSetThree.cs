/*
 * Keeps IFilled values alongside a double total, a primary label, a direction and a lock flag.
 */
using App.Contracts3;
using App.Models3;
using App.Settings2;

namespace App.Profiles2
{
    public partial class PointSetThree : EntityBase, ISeriesHolder<IFilled>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Starts at 0. In the other point sets this slot holds a map or a vector, but here it is a
        /// single double.
        /// </summary>
        [SettingProfile33]
        public virtual double Total { get; set; } = 0d;

        public virtual Label2 Primary { get; set; }

        public virtual EntityList<IFilled> Values { get; set; } = new EntityList<IFilled>();

        public virtual Direction Mode { get; set; } = Direction.Horizontal;

        public virtual bool IsLocked { get; set; } = false;

        public PointSetThree()
        {
        }
    }
}
