/*
 * Container node that holds dimensioned children, such as element nodes or placements, plus a
 * weight that defaults to zero.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Settings2;

namespace Drawing
{
    public partial class GroupNode : EntityBase, IContainerNode, IEntity, IRecord
    {
        public virtual List<IDimensioned> Children { get; set; } = new List<IDimensioned>();
        [SettingProfile05]
        public virtual double Weight { get; set; } = 0;
    }
}
