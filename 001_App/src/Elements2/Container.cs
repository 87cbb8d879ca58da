// The records of App.Models4 (Order, Record, Shipment,
// Tally, Batch, Document2, Measurement2) name Elements2.Container among their contracts; nothing
// reads a member of it, so it is a marker interface.
namespace Elements2
{
    public interface Container { }
}
