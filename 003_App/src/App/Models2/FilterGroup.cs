/*
 * Holds an editable list of FilterItem entries on a ConfigDocument.
 */
using System.Collections.Generic;

namespace App.Models2
{
    public class FilterGroup : App.Core.ConfigDocument, App.Core.IValued
    {

        /// <summary>
        /// Starts as an empty list, so Groups is non-null until a caller assigns null. The getter
        /// returns this same list, so adding or removing through it changes this object.
        /// </summary>
        private List<FilterItem> results = new List<FilterItem>();

        public virtual List<FilterItem> Groups
        {
            get => results;
            set => results = value;
        }
    }
}
