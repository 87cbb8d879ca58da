/*
 * Holds a column count and a row count; both start at 0 until set.
 */
using System.Xml.Serialization;

namespace Model
{
    public class Grid : IEntity
    {
        public virtual int Columns { get; set; }
        public virtual int Rows { get; set; }

    }
}
