// The keywords of the failures the preprocessor handles (filled by the static constructor from the
// string table).
using System.Collections.Generic;

namespace App.Collections2;

public partial class ExportNameList
{
    public static List<string> Keywords;
}
