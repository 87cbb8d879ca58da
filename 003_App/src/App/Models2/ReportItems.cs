/*
 * Keeps an ordered ChangeItem list of items that starts empty. The getter returns this same list,
 * so edits made through Items change this object.
 */
using System.Collections.Generic;

namespace App.Models2
{
    public class ReportItems : App.Core.EntityBase, hO, App.Core.IValued
    {
        private List<ChangeItem> _items = new List<ChangeItem>();

        public List<ChangeItem> Items
        {
            get => _items;
            set => _items = value;
        }
    }
}
