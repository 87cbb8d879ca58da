/*
 * Defines data holders and attributes. DataBundle groups a title with string, BSON-document and
 * StringMap dictionaries. ModelRegistry keeps static dictionaries keyed by string, one of them
 * holding DataBundle objects, and its static constructor registers attributed methods with
 * BsonTypeResolution.TraceNaming once, before any of its members is first used. The Annotations
 * namespace adds class and method attributes, an exception that carries only a message, and a
 * Record entry type. Callers share state by reading the registry's dictionaries directly, so all
 * of them see the same instances unless a setter replaces one.
 */
using System;
using System.Collections.Generic;
using App.Core;

namespace DataStores
{
    /// <summary>
    /// Holds only state. Each dictionary starts empty rather than null, so callers can add to it
    /// right away without creating it first.
    /// </summary>
    public class DataBundle
    {
        /// <summary>
        /// The title starts from a value in the shared string table, not from null.
        /// </summary>
        private string title = Contouring.Text.StringTable.GetString1();
        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }
        /// <summary>
        /// Every setter here replaces the whole dictionary reference and does no copying. Code that
        /// kept the old instance goes on editing a dictionary the bundle no longer holds.
        /// </summary>
        private Dictionary<string, string> aliases = new Dictionary<string, string>();
        public Dictionary<string, string> Aliases
        {
            get
            {
                return aliases;
            }
            set
            {
                aliases = value;
            }
        }
        private Dictionary<string, string> tags = new Dictionary<string, string>();
        public Dictionary<string, string> Tags
        {
            get
            {
                return tags;
            }
            set
            {
                tags = value;
            }
        }
        private Dictionary<string, string> labels = new Dictionary<string, string>();
        public Dictionary<string, string> Labels
        {
            get
            {
                return labels;
            }
            set
            {
                labels = value;
            }
        }
        private Dictionary<string, string> notes = new Dictionary<string, string>();
        public Dictionary<string, string> Notes
        {
            get
            {
                return notes;
            }
            set
            {
                notes = value;
            }
        }
        /// <summary>
        /// BsonDocument comes from the MongoDB driver. Documents and Metadata map string keys to
        /// whole BSON documents instead of flat strings.
        /// </summary>
        private Dictionary<string, MongoDB.Bson.BsonDocument> documents = new Dictionary<string, MongoDB.Bson.BsonDocument>();

        public Dictionary<string, MongoDB.Bson.BsonDocument> Documents
        {
            get
            {
                return documents;
            }
            set
            {
                documents = value;
            }
        }
        private Dictionary<string, MongoDB.Bson.BsonDocument> metadata = new Dictionary<string, MongoDB.Bson.BsonDocument>();
        public Dictionary<string, MongoDB.Bson.BsonDocument> Metadata
        {
            get
            {
                return metadata;
            }
            set
            {
                metadata = value;
            }
        }
        /// <summary>
        /// Entries and Cache use the same StringMap value type but are separate dictionaries.
        /// Writing to one leaves the other unchanged.
        /// </summary>
        private Dictionary<string, StringMap> entries = new Dictionary<string, StringMap>();
        public Dictionary<string, StringMap> Entries
        {
            get
            {
                return entries;
            }
            set
            {
                entries = value;
            }
        }
        private Dictionary<string, StringMap> cache = new Dictionary<string, StringMap>();
        public Dictionary<string, StringMap> Cache
        {
            get
            {
                return cache;
            }
            set
            {
                cache = value;
            }
        }

        private Dictionary<string, string> options = new Dictionary<string, string>();
        public Dictionary<string, string> Options
        {
            get
            {
                return options;
            }
            set
            {
                options = value;
            }
        }
        private Dictionary<string, string> defaults = new Dictionary<string, string>();
        public Dictionary<string, string> Defaults
        {
            get
            {
                return defaults;
            }
            set
            {
                defaults = value;
            }
        }
    }
    /// <summary>
    /// Static, so one set of dictionaries exists per application domain and is shared by every
    /// caller in the assembly, since the properties are internal.
    /// </summary>
    public static class ModelRegistry
    {
        /// <summary>
        /// GroupEntries and GroupIndex both map a group key to an inner dictionary of StringMap
        /// values. Callers must create the inner dictionary for a new key before adding to it.
        /// </summary>
        private static Dictionary<string, Dictionary<string, StringMap>> groupEntries = new Dictionary<string, Dictionary<string, StringMap>>();
        internal static Dictionary<string, Dictionary<string, StringMap>> GroupEntries
        {
            get
            {
                return groupEntries;
            }
            set
            {
                groupEntries = value;
            }
        }
        private static Dictionary<string, Dictionary<string, StringMap>> groupIndex = new Dictionary<string, Dictionary<string, StringMap>>();
        internal static Dictionary<string, Dictionary<string, StringMap>> GroupIndex
        {
            get
            {
                return groupIndex;
            }
            set
            {
                groupIndex = value;
            }
        }
        /// <summary>
        /// Registry of DataBundle objects by string key. Swapping the dictionary through the setter
        /// affects every later reader.
        /// </summary>
        private static Dictionary<string, DataBundle> dataBundles = new Dictionary<string, DataBundle>();
        internal static Dictionary<string, DataBundle> DataBundles
        {
            get
            {
                return dataBundles;
            }
            set
            {
                dataBundles = value;
            }
        }
        /// <summary>
        /// The runtime calls a static constructor once, before the first access to any static
        /// member. The field initializers above run before this body, so the dictionaries already
        /// exist when registration happens.
        /// </summary>
        static ModelRegistry()
        {
            BsonTypeResolution.TraceNaming.RegisterAttributedMethods(Contouring.Text.StringTable.GetString1());
        }
    }
}


namespace Annotations
{
    /// <summary>
    /// Allowed only on classes and at most once per class, so reflection finds at most one
    /// width/height pair per type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class DimensionsAttribute : Attribute, IAmount, IValued
    {
        private int width;
        public virtual int Width
        {
            get
            {
                return width;
            }
            private set
            {
                width = value;
            }
        }
        private int height;
        public virtual int Height
        {
            get
            {
                return height;
            }
            private set
            {
                height = value;
            }
        }

        /// <summary>
        /// The first argument becomes Width and the second Height. The private setters mean the
        /// values can't change after construction.
        /// </summary>
        public DimensionsAttribute(int a, int b)
        {
            this.Width = a;
            this.Height = b;
        }
    }

    /// <summary>
    /// Same pattern as DimensionsAttribute, but the first constructor argument is Rows and the
    /// second is Columns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class GridAttribute : Attribute, IAmount, IValued
    {
        private int rows;
        public virtual int Rows
        {
            get
            {
                return rows;
            }
            private set
            {
                rows = value;
            }
        }
        private int columns;
        public virtual int Columns
        {
            get
            {
                return columns;
            }
            private set
            {
                columns = value;
            }
        }

        public GridAttribute(int a, int b)
        {
            this.Rows = a;
            this.Columns = b;
        }
    }
    /// <summary>
    /// Unlike the class attributes, this one can appear several times on one method, so readers
    /// must expect more than one label per method.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class LabelAttribute : Attribute, IAmount, IValued
    {
        private string label = Contouring.Text.StringTable.GetString1();
        public virtual string Label
        {
            get
            {
                return label;
            }
            private set
            {
                label = value;
            }
        }
        /// <summary>
        /// Replaces the string-table default with the given label. A null argument is stored as
        /// null.
        /// </summary>
        public LabelAttribute(string a) => this.Label = a;
    }
    /// <summary>
    /// Adds no members of its own. The message goes straight to Exception's constructor.
    /// </summary>
    public class ValidationException : Exception, IAmount, IValued
    {
        public ValidationException(string a) : base(a)
        {
        }
    }

    /// <summary>
    /// Overrides the Data property inherited from Records.RecordEntry and adds four text fields,
    /// each starting from the string table's value.
    /// </summary>
    public class Record : Records.RecordEntry
    {
        private string heading = Contouring.Text.StringTable.GetString1();
        public virtual string Heading
        {
            get
            {
                return heading;
            }
            set
            {
                heading = value;
            }
        }
        private string subtitle = Contouring.Text.StringTable.GetString1();
        public virtual string Subtitle
        {
            get
            {
                return subtitle;
            }
            set
            {
                subtitle = value;
            }
        }
        private string summary = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// The property is named Summary2 but reads and writes the summary field.
        /// </summary>
        public virtual string Summary2
        {
            get
            {
                return summary;
            }
            set
            {
                summary = value;
            }
        }
        private string footer = Contouring.Text.StringTable.GetString1();
        public virtual string Footer
        {
            get
            {
                return footer;
            }
            set
            {
                footer = value;
            }
        }
        /// <summary>
        /// A new Record starts with MessageKind.Standard until Data is set.
        /// </summary>
        private Records.MessageKind data = Records.MessageKind.Standard;
        public override Records.MessageKind Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
            }
        }
    }
}
