/*
 * SchemaField is a named field with a tolerance. SchemaNode groups fields by name, has a root
 * field and an Element2 map. ObjectList is an INode over a plain object list.
 */
using System.Collections.Generic;
using Contouring.Text;
using Numerics3;

namespace App.Model
{
    public class SchemaField : IValued
    {
        public virtual string Name
        {
            get => _name;
            set => _name = value; 
        }
        /// <summary>
        /// Starts from the string table value rather than null.
        /// </summary>
        private string _name = StringTable.GetString1();

        public virtual object Tolerance
        {
            get => _tolerance;
            set => _tolerance = value;
        }
        /// <summary>
        /// Typed as object, so the default is a boxed double and readers must unbox it as double; a
        /// setter can store a value of any type.
        /// </summary>
        private object _tolerance = 0.000001;
    }

    public class SchemaNode : INode, IValued
    {
        public virtual Dictionary<string, SchemaField>
            Properties
        {
            get => _properties;
            set => _properties = value;
        }
        /// <summary>
        /// Starts as an empty dictionary, so lookups need no null check unless the setter replaces
        /// it with null.
        /// </summary>
        private Dictionary<string, SchemaField>
            _properties = new Dictionary<string, SchemaField>();

        public virtual SchemaField Root
        {
            get => _root;
            set => _root = value;
        }
        private SchemaField _root;

        public virtual Dictionary<string, Element2>
            Fields
        {
            get => _fields;
            set => _fields = value; 
        }
        private Dictionary<string, Element2>
            _fields = new Dictionary<string, Element2>();
    }

    public class ObjectList : INode, IValued
    {
        public virtual List<object>
            Items
        {
            get => _items;
            set => _items = value;
        }
        /// <summary>
        /// Starts empty, so Items can be appended to at once.
        /// </summary>
        private List<object>
            _items = new List<object>();
    }
}
