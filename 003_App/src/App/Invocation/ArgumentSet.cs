/*
 * Holds one call's arguments as two read-only lists, positional and named. Each list is built from
 * a copy of the caller's sequence, so later changes to that sequence do not show here.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace App.Invocation
{
    public class ArgumentSet : App.Core.EntityBase, App.Core.IAmount, App.Core.IValued
    {
        private System.Collections.ObjectModel.ReadOnlyCollection<object> _positional;
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<object> Positional
        {
            get => _positional;
            set => _positional = value;
        }
        private System.Collections.ObjectModel.ReadOnlyCollection<object> _named;
        public virtual System.Collections.ObjectModel.ReadOnlyCollection<object> Named
        {
            get => _named;
            set => _named = value;
        }

        public ArgumentSet(IEnumerable<object> positional, IEnumerable<object> named)
        {
            // A null sequence becomes an empty list, so Positional and Named are non-null after
            // construction. ToList takes the snapshot that the ReadOnlyCollection wraps.
            Positional = new ReadOnlyCollection<object>(positional == null ? new List<object>() : positional.ToList());
            Named = new ReadOnlyCollection<object>(named == null ? new List<object>() : named.ToList());
        }
    }
}
