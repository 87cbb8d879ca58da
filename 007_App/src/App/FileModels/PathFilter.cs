using System.Collections.Generic;
using x6a2cd1f8a574f009;

namespace App.FileModels
{
    /// <summary>
    /// Holds the list of exclusion entries, starting empty.
    /// </summary>
    public class PathFilter : x54890d86a5d5e708.gD, IEntity
    {
        private List<string> _exclusions = new List<string>();
        public List<string> Exclusions
        {
            get => _exclusions;
            set => _exclusions = value;
        }
    }
}
