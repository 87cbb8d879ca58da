/*
 * Extends Collection with a list of arbitrary objects and an on/off flag; the list is null until
 * assigned, while the flag starts as true.
 */
using System.Collections.Generic;
using Containers;
using Core;
namespace App.Collections3;

    public class Flagged : Collection, IDescribable
    {
        private List<object> entries;
        private bool isEnabled = true;

        public virtual List<object> Entries
        {
            get => this.entries;
            set => this.entries = value;
        }

        public virtual bool IsEnabled
        {
            get => this.isEnabled;
            set => this.isEnabled = value;
        }
    }
