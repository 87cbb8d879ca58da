using System.Collections.Generic;
using System.Linq;

namespace App.Codes
{
    public partial class ElementGroup
    {
        /// <summary>
        /// The group's rows as their grouped elements (read by the review's leader directions and tag
        /// lookup): per row, the elements of its items that are members of a group.
        /// </summary>
        public List<List<ScheduleModel.GroupedElement>> GetGroups() =>
            Rows.Select(row => row.Select(item => item.GetCenter()).OfType<ScheduleModel.GroupedElement>().ToList()).ToList();
    }
}
