/*
 * A TextListItem with nothing added, sharing its entries, header and name mapping.
 */
using MongoDB.Bson;

namespace Models2
{
    public class ListEntry : TextListItem, INameSource, BaseField, App.Contracts3.IRecord
    {
    }
}
