/*
 * Holds room and level lists, both initialised empty at construction.
 */
using System.Collections.Generic;
using Materials;

namespace App.Collections2;

public class ViewLists
{
    public List<Hint> Rooms { get; set; } = [];

    public List<Level2> Levels { get; set; } = [];
}
