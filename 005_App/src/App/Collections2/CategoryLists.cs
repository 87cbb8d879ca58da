/*
 * Groups three lists, each initialised empty so callers can add without null checks.
 */
using System.Collections.Generic;
using Materials;

namespace App.Collections2;

public class CategoryLists
{
    public List<Schedule> ArchivedSchedules { get; set; } = [];

    public List<Entry> Families { get; set; } = [];

    public List<Schedule> ActiveSchedules { get; set; } = [];
}
