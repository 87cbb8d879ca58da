/*
 * A TextItem with nothing added, inheriting its fields and its name mapping.
 */
using MongoDB.Bson;

namespace Models2
{
    public class BasicEntry : TextItem, INameSource, BaseField, App.Contracts3.IRecord
    {
    }
}
