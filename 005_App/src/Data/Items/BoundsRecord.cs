using Core;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class BoundsRecord : RecordBase, ExportItem, IProperties, IDescribable
{
}
