/*
 * Coordinates2 holds latitude, longitude and altitude as doubles, each marked SettingProfile05 and
 * 0.0 by default, plus a UnitRole precision that starts at UnitRole.Default.
 */
using App.Contracts3;
using App.Models4;
using App.Settings2;

namespace App.Coordinates
{
    public class Coordinates2 : EntityBase
    {
        [SettingProfile05]
        public virtual double Latitude { get; set; } = 0.0;

        [SettingProfile05]
        public virtual double Longitude { get; set; } = 0.0;

        [SettingProfile05]
        public virtual double Altitude { get; set; } = 0.0;

        public virtual UnitRole Precision { get; set; } = UnitRole.Default;
    }
}
