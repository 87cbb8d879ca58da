/*
 * Declares three link entity types with the same interfaces. Only ReferenceLink carries data: a
 * settable Filter reference that starts null.
 */
using App.Core;
using Charts.Layout;

namespace Operations
{
    public class PlainLink : EntityBase, IDatum, IResettable, IValued
    {
        
    }
    public class ReferenceLink : EntityBase, IDatum, IResettable, IValued
    {
        public virtual Filter Reference
        {
            get => reference;
            set => reference = value;
        }
        private Filter reference;
    }
    public class DefaultLink : EntityBase, IDatum, IResettable, IValued
    {
    }
}
