/*
 * Record pairing a category string with a tag set. IRecord sees them as Code and Tags3, so it has
 * the same layout as NamedTagSet under other names.
 */
using App.Contracts3;
using Resources;

namespace App.Records {
    using System.Collections.Generic;
    
    public class TagSet : EntityBase, IRecord, IEntity, App.Contracts3.IRecord {
        string IRecord.Code { get => Category; set => Category = value; }
        HashSet<string> IRecord.Tags3 { get => Tags4; set => Tags4 = value; }


        public virtual string Category
        {
            get { return this.category; }
            set { this.category = value; }
        }
        private string category = StringTable.Text010();

        public virtual HashSet<string> Tags4
        {
            get { return this.tags; }
            set { this.tags = value; }
        }
        /// <summary>
        /// Tags4 starts as an empty set, so adding a tag twice keeps one copy. Category starts with
        /// the value StringTable.Text010 returns.
        /// </summary>
        private HashSet<string> tags = new HashSet<string>();

    }

}
