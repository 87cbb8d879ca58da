using System.Collections.Generic;

namespace App.Models2
{
    /// <summary>
    /// Search criteria record. Every field starts null, including the tag list, so readers must
    /// handle a missing list as well as an empty one.
    /// </summary>
    public class SearchQuery : App.Core.EntityBase
    {
        private string _object;
        private string _result;
        private string result;
        private string _stackTrace;
        private string _version;
        private List<string> _stackTrace1;

        public virtual string Name2
        {
            get => _object;
            set => _object = value;
        }


        /// <summary>
        /// Each property reads and writes its own backing field, so setting one never changes
        /// another.
        /// </summary>
        public virtual string Category
        {
            get => _result;
            set => _result = value;
        }

        public virtual string Owner
        {
            get => result;
            set => result = value;
        }

        public virtual string Location
        {
            get => _stackTrace;
            set => _stackTrace = value;
        }

        public virtual string Version
        {
            get => _version;
            set => _version = value;
        }

        /// <summary>
        /// The list is stored by reference; changes made through the caller's list show up here
        /// too.
        /// </summary>
        public virtual List<string> Tags2
        {
            get => _stackTrace1;
            set => _stackTrace1 = value;
        }
    }
}
