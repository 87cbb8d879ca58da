// The contract of a record a tree walk visits (TreeModel/RecordEntry.cs); no member is read.
namespace TreeModel
{
    public interface IVisitable { }
}
