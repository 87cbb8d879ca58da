/*
 * Keeps exclude, override and include rule bundles in separate lists, each created empty at
 * construction.
 */
using System.Collections.Generic;
using Projects;

namespace App.Collections2
{    
    public class FilterLists
    {
        public List<ElementBundle> ExcludeRules { get; set; } = new List<ElementBundle>();
        public List<ElementBundle> OverrideRules { get; set; } = new List<ElementBundle>();
        public List<ElementBundle> IncludeRules { get; set; } = new List<ElementBundle>();
    }
}
