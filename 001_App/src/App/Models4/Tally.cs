/*
 * Tally stores a list of ints, empty for each new instance until values are added.
 */
using System.Collections.Generic;
using App.Contracts3;
using Elements2;

namespace App.Models4
{
    public class Tally : EntityBase, Container, IEntity, IRecord
    {
        public virtual List<int> Values { get; set; } = new List<int>();

    }
}
