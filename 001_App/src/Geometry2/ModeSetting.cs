/*
 * Holds a single Lane value, Mode, starting at Lane.Default.
 */
using App.Contracts3;

namespace Geometry2
{
    public class ModeSetting : EntityBase
    {
        public virtual Lane Mode { get; set; } = Lane.Default;

        public ModeSetting()
        {
        }
    }
}
