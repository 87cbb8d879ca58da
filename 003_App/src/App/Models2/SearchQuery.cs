/*
 * Collects search criteria: a name, category, owner, location, version and a list of tags. Each is
 * a field behind a virtual property, with no validation.
 */
using System.Collections.Generic;

namespace App.Models2
{
    public class SearchQuery : App.Core.EntityBase
    {
        /// <summary>
        /// Name2 and each of the other string criteria start null.
        /// </summary>
        private string name;
        private string category;
        private string owner;
        private string location;
        private string _version;
        /// <summary>
        /// Unlike the list fields in the other models, tags has no initializer and starts null.
        /// Code reading Tags2 therefore has to handle null before adding to it.
        /// </summary>
        private List<string> tags;

        public virtual string Name2
        {
            get => name;
            set => name = value;
        }


        public virtual string Category
        {
            get => category;
            set => category = value;
        }

        public virtual string Owner
        {
            get => owner;
            set => owner = value;
        }

        public virtual string Location
        {
            get => location;
            set => location = value;
        }

        public virtual string Version
        {
            get => _version;
            set => _version = value;
        }

        public virtual List<string> Tags2
        {
            get => tags;
            set => tags = value;
        }
    }
}
