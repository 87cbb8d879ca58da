// Member of Shipment that no file holds, written from its callers (Analysis CollectSegments reads a
// shipment's Loads once for a Source and once more for a Target; issue 5 job 3).
namespace App.Models4
{
    public partial class Shipment
    {
        /// <summary>The shipment's load list: its Source (Contact, the sender) as the EntryList it is,
        /// as an order's (guess; part 003's twin ToPathItems reads the same one value in both passes);
        /// null otherwise.</summary>
        public global::Models.EntryList Loads => Sender as global::Models.EntryList;
    }
}
