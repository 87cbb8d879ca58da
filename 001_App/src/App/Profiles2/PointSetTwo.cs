/*
 * Holds IFilled entries with Vector3 bounds, a reference label, a direction and a visibility flag.
 */
using App.Contracts3;
using App.Models3;
using App.Settings2;
using Geometry;

namespace App.Profiles2
{
    public partial class PointSetTwo : EntityBase, ISeriesHolder<IFilled>, IEntity, IRecord, IDirected
    {
        /// <summary>
        /// Set through the parameterless Vector3 constructor, while Entries starts as an empty list
        /// and Reference stays null.
        /// </summary>
        [SettingProfile24]
        public virtual Vector3 Bounds { get; set; } = new Vector3();

        public virtual Label2 Reference { get; set; }

        public virtual EntityList<IFilled> Entries { get; set; } = new EntityList<IFilled>();

        public virtual Direction Category { get; set; } = Direction.Horizontal;

        public virtual bool IsVisible { get; set; } = false;

        public PointSetTwo()
        {
        }
    }
}
