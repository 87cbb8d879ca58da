/*
 * Holds a list of path exclusion strings, starting empty rather than null.
 */
using System.Collections.Generic;
using ModelBases;

namespace App.FileModels
{
    public class PathFilter : SettingBases.gD, IEntity
    {
        private List<string> _exclusions = new List<string>();
        public List<string> Exclusions
        {
            get => _exclusions;
            set => _exclusions = value;
        }
    }
}
