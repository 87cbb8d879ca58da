/*
 * Holds a settable list of ItemModel entries; the list starts empty rather than null, and the
 * setter replaces the whole list.
 */
using System.Collections.Generic;
using App.Wrappers;
using Geometry.Model;
using App.Records;
using App.Core;

namespace App.Models4
{
    public class ModelList : EntityBase
    {
        private List<ItemModel> models = new List<ItemModel>();


        public virtual List<ItemModel> Models
        {
            get => models;
            set => models = value;
        }
    }
}
