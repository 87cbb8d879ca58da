// The list the records keep their entries in, the contracts they implement, their mode and category
// and the source of a linked record; the entries themselves (Record, Note) are in the imported
// namespace RecordTypes. Nothing reads a member of them.
using System.Collections.Generic;

namespace RecordModels
{
    /// <summary>A record's entries.</summary>
    public class RecordList<T> : List<T> { }

    public interface IStore<T> { }

    public interface IValued { }

    public interface INamed { }

    public enum RecordMode { Default }

    public enum ItemCategory { Default }

    public class RecordSource { }
}

namespace RecordTypes
{
    public class Record { }

    public class Note { }
}
