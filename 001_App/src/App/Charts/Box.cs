/*
 * Box holds four double edge coordinates, each starting at 0.0, so a new Box is a zero-size
 * rectangle at the origin.
 */
using App.Contracts2;
using App.Contracts3;
using App.Settings2;
using Elements2;

namespace App.Charts
{
    public class Box : EntityBase, IMeasurable, Container, IEntity, IRecord
    {
        public virtual double Left { get; set; } = 0.0;

        public virtual double Top { get; set; } = 0.0;


        [SettingProfile05]
        public virtual double Right { get; set; } = 0.0;

        public virtual double Bottom { get; set; } = 0.0;
    }
}
