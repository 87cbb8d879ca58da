using Core;
using static App.Strings.StringTable;
namespace Data.Items;
public partial class LabelledRecord : RecordBase, ExportItem, IProperties, IDescribable
{
}
