/*
 * Two plain data entities: Document2 holds a list of Record items plus a Surface and an EntryList,
 * and each Record carries a single Curve3. Neither class contains logic beyond reading and writing
 * its backing fields.
 */
using System.Collections.Generic;
using App.Core;
using Charting.Filters;
using Contouring.Sampling;
using Geometry.Model;
using xb6ac13f9b7a28cc1;
using RecordContracts;

namespace Entities
{
    public class Document2 : EntityBase, RecordContracts.Shape, IGeometryItem, IValued
    {
        public virtual Surface Metadata
        {
            get
            {
                return metadata;
            }
            set
            {
                metadata = value;
            }
        }
        public virtual EntryList Caption
        {
            get
            {
                return caption;
            }
            set
            {
                caption = value;
            }
        }
        /// <summary>
        /// The setter keeps the caller's list reference rather than copying it, so later edits to
        /// that list show through this entity.
        /// </summary>
        public virtual List<Record> Records
        {
            get
            {
                return records;
            }
            set
            {
                records = value;
            }
        }
        /// <summary>
        /// Starts as an empty list, so Records can be read and appended to on a new instance until
        /// a caller assigns null.
        /// </summary>
        private List<Record> records = new List<Record>();

        /// <summary>
        /// Metadata and Caption have no initializer, so they hold their type's default value until
        /// set.
        /// </summary>
        private Surface metadata;

        private EntryList caption;
    }
    public class Record : EntityBase, IPinHolder, IResettable, IValued, xb6ac13f9b7a28cc1.IConvertible, RecordContracts.Shape, IGeometryItem
    {
        public virtual Curve3 Shape2
        {
            get
            {
                return shape2;
            }
            set
            {
                shape2 = value;
            }
        }

        private Curve3 shape2;
    }

}
