// Written from its caller (TreeModel/RecordEntry.cs): the contract of a record a tree walk visits; no
// member is read.
namespace TreeModel
{
    public interface IVisitable { }
}
