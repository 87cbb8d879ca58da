/*
 * Immutable name and value entry. The constructor sets every field once, and no property has a
 * setter.
 */
using App.Contracts3;
using Resources;

namespace Model.Groups {

    public class KeyValueItem : IDescribed, IRecord {

        public virtual string Name => this.name;
        /// <summary>
        /// This initializer is always overwritten, because the only constructor assigns the name
        /// argument. Name therefore holds whatever was passed, even null.
        /// </summary>
        private readonly string name = StringTable.Text010();

        public virtual object Value => this.value; 
        private readonly object value;

        public virtual string Path => this.path;
        private readonly string path;

        public virtual string Kind => this.kind;
        private readonly string kind;

        public virtual bool IsRequired => this.isRequired;
        private readonly bool isRequired;

        // The commands read the name as DbN or DbName and the kind (a storage type's name) as DbO.
        public virtual string DbN => Name;
        public virtual string DbName => Name;
        public virtual string DbO => Kind;

        public KeyValueItem(string name,
                            object value,
                            string path,
                            string kind,
                            bool isRequired) {

            this.name = name;
            this.value = value;
            this.path = path;
            this.kind = kind;
            this.isRequired = isRequired;
        }			
    }
}
