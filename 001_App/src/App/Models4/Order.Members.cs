namespace App.Models4
{
    public partial class Order
    {
        /// <summary>The order's load list: its Source (Contact) as an EntryList; null otherwise.
        /// Analysis CollectSegments reads it after checking the Source.</summary>
        public global::Models.EntryList Loads => Contact as global::Models.EntryList;
    }
}
