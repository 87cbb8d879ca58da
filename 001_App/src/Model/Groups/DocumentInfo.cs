/*
 * Entity holding a document's descriptive fields: name, author, version and notes strings, a tag
 * list, and draft and archived flags.
 */
using App.Contracts3;
using Resources;

namespace Model.Groups {
using System.Collections.Generic;
    
    public class DocumentInfo : EntityBase {

        public virtual string Name9
        {
            get { return this.name; }
            set { this.name = value; }
        }
        private string name = StringTable.Text010();

        public virtual string Author
        {
            get { return this.author; }
            set { this.author = value; }
        }
        private string author = StringTable.Text010();

        public virtual string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
        private string version = StringTable.Text010();

        public virtual bool IsDraft
        {
            get { return this.isDraft; }
            set { this.isDraft = value; }
        }
        /// <summary>
        /// A new instance is a draft: IsDraft starts true, while IsArchived starts false.
        /// </summary>
        private bool isDraft = true;

        public virtual List<string> Tags10
        {
            get { return this.tags; }
            set { this.tags = value; }
        }
        /// <summary>
        /// Unlike the name, author and version strings, the tag list has no initializer and stays
        /// null until Tags10 is assigned. Set it before adding tags.
        /// </summary>
        private List<string> tags;

        public virtual bool IsArchived
        {
            get { return this.isArchived; }
            set { this.isArchived = value; }
        }
        private bool isArchived;

        public virtual string Notes
        {
            get { return this.notes; }
            set { this.notes = value; }
        }
        /// <summary>
        /// Notes also starts null. Name9, Author and Version start with the value
        /// StringTable.Text010 returns.
        /// </summary>
        private string notes;
    }

}
