namespace App.Models4
{
    public partial class Shipment
    {
        /// <summary>The shipment's load list: its Source (Contact, the sender) as an EntryList, as an
        /// order's; null otherwise. Analysis CollectSegments reads it once for a Source and once
        /// more for a Target.</summary>
        public global::Models.EntryList Loads => Sender as global::Models.EntryList;
    }
}
