/*
 * Entity linking a Type to a list of alias strings.
 */
using App.Contracts3;

namespace App.Records {
using System;
using System.Collections.Generic;

public class TypeBinding : EntityBase {

        public virtual Type ElementType
        {
            get { return this.elementType; }
            set { this.elementType = value; }
        }
        /// <summary>
        /// ElementType has no initializer and is null until set. Aliases starts as an empty list
        /// that callers can add to or replace.
        /// </summary>
        private Type elementType;

        public virtual List<string> Aliases
        {
            get { return this.aliases; }
            set { this.aliases = value; }
        }
        private List<string> aliases = new List<string>();
    }
}
