/*
 * Holds a settable list of IRecord values, so one list can mix ItemModel, LinkedRecord and
 * RecordBundle entries. The list starts empty.
 */
using System.Collections.Generic;
using App.Wrappers;
using Geometry.Model;
using App.Core;
using App.Models4;

namespace App.Records
{
    public class RecordList : EntityBase
    {
        private List<IRecord> items = new List<IRecord>();


        public virtual List<IRecord> Items
        {
            get => items;
            set => items = value;
        }
    }
}
