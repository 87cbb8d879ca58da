/*
 * Gathers sheets, titleblocks, legends and viewports in four lists, each starting empty rather
 * than null.
 */
using System.Collections.Generic;
using Materials;

namespace App.Collections2;

public class SheetLists
{
    public List<CurveInfo> Sheets { get; set; } = [];

    public List<Titleblock> Titleblocks { get; set; } = [];

    public List<Legend> Legends { get; set; } = [];

    public List<ElementNode> Viewports { get; set; } = [];
}
