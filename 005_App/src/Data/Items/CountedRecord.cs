using Core;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class CountedRecord : RecordBase, ExportItem, IProperties, IDescribable
{
}
