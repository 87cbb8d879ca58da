/*
 * Describes a search by a root file node, a list of names and two lists of System.Type values. All
 * three lists start empty, not null, while Root starts null.
 */
using System;
using System.Collections.Generic;
using ModelBases;

namespace App.FileModels
{
    public class SearchSpec : Iz, SettingBases.gD, IEntity
    {
        private FileNode _root;
        public virtual FileNode Root
        {
            get => _root;
            set => _root = value;
        }

        /// <summary>
        /// Types and ExtraTypes are kept as separate lists; nothing here merges them.
        /// </summary>
        private List<Type> _types = new List<Type>();
        public virtual List<Type> Types
        {
            get => _types;
            set => _types = value;
        }

        private List<string> _names = new List<string>();
        public virtual List<string> Names
        {
            get => _names;
            set => _names = value;
        }

        private List<Type> _extraTypes = new List<Type>();
        public virtual List<Type> ExtraTypes
        {
            get => _extraTypes;
            set => _extraTypes = value;
        }
    }
}
