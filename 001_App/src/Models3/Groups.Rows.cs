// The row sets' Items (Model.Rows.IRowSet) stand in the groups under their own names, and the
// insulation settings (pipe: TertiaryGroup, duct: RecordGroup) are row sets whose rows are the
// insulation layers the commands read.
using System.Collections.Generic;
using Model.Rows;

namespace Models3
{
    public interface InsulationSettingsBase : IRowSet { }

    public partial class PrimaryGroup
    {
        List<IPrefixed> IRowSet.Items { get => PrimaryItems; set => PrimaryItems = value; }
    }

    public partial class SecondaryGroup
    {
        List<IPrefixed> IRowSet.Items { get => SecondaryItems; set => SecondaryItems = value; }
    }

    public partial class TertiaryGroup
    {
        List<IPrefixed> IRowSet.Items { get => TertiaryItems; set => TertiaryItems = value; }
    }

    public partial class RecordGroup
    {
        List<IPrefixed> IRowSet.Items { get => RecordItems; set => RecordItems = value; }
    }
}
