/*
 * Holds a primary and a secondary vector, each starting as a new default vector so neither starts
 * null.
 */
using App.Contracts3;
using App.Settings2;
using Geometry;

namespace Transforms
{
    public class PivotPair : EntityBase, Presentation.IDescribed, IRecord
    {
        [SettingProfile05]
        public virtual Vector3 Primary { get; set; } = new Vector3();
        [SettingProfile05]
        public virtual Vector3 Secondary { get; set; } = new Vector3();
    }
}
