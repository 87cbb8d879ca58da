/*
 * Record pairing a group string with a set of names. IRecord sees them as Code and Tags3, which
 * read and write Group and Names.
 */
using App.Contracts3;
using Resources;

namespace App.Records {
    using System.Collections.Generic;
    
    public class NamedTagSet : EntityBase, IRecord, IEntity, App.Contracts3.IRecord {
        string IRecord.Code { get => Group; set => Group = value; }
        HashSet<string> IRecord.Tags3 { get => Names; set => Names = value; }


        public virtual string Group
        {
            get { return this.group; }
            set { this.group = value; }
        }
        private string group = StringTable.Text010();

        public virtual HashSet<string> Names
        {
            get { return this.names; }
            set { this.names = value; }
        }
        /// <summary>
        /// Names starts as an empty set. The setter stores the given set itself, so later changes
        /// the caller makes to that set show here.
        /// </summary>
        private HashSet<string> names = new HashSet<string>();
    }

}
