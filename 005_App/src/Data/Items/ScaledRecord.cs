using Core;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class ScaledRecord : RecordBase, ExportItem, IProperties, IDescribable
{
}
