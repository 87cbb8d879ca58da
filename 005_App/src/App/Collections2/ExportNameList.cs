using System.Collections.Generic;
using App.Strings;

namespace App.Collections2;

public partial class ExportNameList
{
    /// <summary>
    /// Runs once before first use, so Keywords holds exactly one string-table entry.
    /// </summary>
    static ExportNameList()
    {
        Keywords = new List<string> { StringTable.WQ() };
    }
}
