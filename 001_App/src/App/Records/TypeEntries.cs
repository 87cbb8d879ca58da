/*
 * Entity grouping IRecord entries under one target Type.
 */
using App.Contracts3;

namespace App.Records {
using System;
using System.Collections.Generic;
    
    public class TypeEntries : EntityBase {

        public virtual Type TargetType
        {
            get { return this.targetType; }
            set { this.targetType = value; }
        }
        private Type targetType;

        public virtual List<IRecord> Entries
        {
            get { return this.entries; }
            set { this.entries = value; }
        }
        /// <summary>
        /// TargetType starts null and Entries starts as an empty list. The setter replaces the
        /// whole list, not its contents.
        /// </summary>
        private List<IRecord> entries = new List<IRecord>();
    }
}
