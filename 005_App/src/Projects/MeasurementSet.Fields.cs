// The list behind Items (the constructor fills it).
using System.Collections.Generic;

namespace Projects
{
    public partial class MeasurementSet
    {
        private List<ElementSelection> items;
    }
}
