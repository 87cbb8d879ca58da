/*
 * Measurement2 places a weight, 0.0 by default, at a Box position and tags it with a UnitKind
 * unit.
 */
using App.Charts;
using App.Contracts3;
using App.Settings2;
using Elements2;

namespace App.Models4
{
    public class Measurement2 : EntityBase, Container, IEntity, IRecord
    {
        public virtual Box Position { get; set; } = new Box();
         
        [SettingProfile05]
        public virtual double Weight { get; set; } = 0.0;

        public virtual UnitKind Unit { get; set; } = UnitKind.Default;

    }
}
