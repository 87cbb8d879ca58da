using Core;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class ExtendedRecord : RecordBase, ExportItem, IProperties, IDescribable
{
}
