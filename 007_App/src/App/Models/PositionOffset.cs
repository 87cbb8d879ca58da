/*
 * Holds X and Y offsets, both settable and both zero until assigned.
 */
using ModelBases;

namespace App.Models
{
    public class PositionOffset : IConfigurable, IEntity
    {
        public virtual double OffsetX { get; set; } = 0;

        public virtual double OffsetY { get; set; } = 0;

        public PositionOffset ()
        {
        }
    }
}
