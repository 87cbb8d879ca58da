/*
 * Extends Collection with a list of IDescribable members; the list starts null, so callers must
 * assign it before reading or adding.
 */
using System.Collections.Generic;
using Containers;
using Core;
namespace App.Collections3;

    public class Group2 : Collection, IDescribable
    {
        private List<IDescribable> members;

        public virtual List<IDescribable> Members
        {
            get => this.members;
            set => this.members = value;
        }
    }
