// Member of Order that no file holds, written from its callers (Analysis CollectSegments reads an
// order's Loads after checking its Source; issue 5 job 3).
namespace App.Models4
{
    public partial class Order
    {
        /// <summary>The order's load list: its Source (Contact) as the EntryList it is, the one
        /// ConvertedValue an order holds and the only ConvertedValue kind there is (guess); null
        /// otherwise.</summary>
        public global::Models.EntryList Loads => Contact as global::Models.EntryList;
    }
}
