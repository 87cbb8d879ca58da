/*
 * Frame2 pairs a Box for its bounds with a Timestamp, and each instance gets its own new Box and
 * Timestamp.
 */
using App.Contracts3;

namespace App.Charts
{ 
    public class Frame2 : EntityBase
    {
        public virtual Box Bounds { get; set; } = new Box();

        public virtual Timestamp Stamp { get; set; } = new Timestamp();
    }
}
