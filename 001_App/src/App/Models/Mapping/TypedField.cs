/*
 * Records a field's Type, null by default, and its Position, starting at 0.
 */
using System;
using App.Contracts3;

namespace App.Models.Mapping
{
    public class TypedField : EntityBase
    {
        public virtual Type Kind { get; set; } = null;
        public virtual int Position { get; set; } = 0;
    }
}
