/*
 * Extends Collection with an untyped object list exposed read-write; the list is null until a
 * caller assigns one.
 */
using System.Collections.Generic;
using Containers;
using Core;
namespace App.Collections3;

    public class ObjectBag : Collection, IDescribable
    {
        private List<object> items;

        public virtual List<object> Items
        {
            get => this.items;
            set => this.items = value;
        }
    }
