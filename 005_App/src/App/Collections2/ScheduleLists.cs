/*
 * Holds six separate lists of element bundles, one per rule kind, all created empty at
 * construction so callers can append without null checks.
 */
using System.Collections.Generic;
using Projects;

namespace App.Collections2;

public class ScheduleLists
{
    public List<ElementBundle> VisibilityRules { get; set; } = new List<ElementBundle>();
    public List<ElementBundle> PatternRules { get; set; } = new List<ElementBundle>();
    public List<ElementBundle> TagRules { get; set; } = new List<ElementBundle>();
    public List<ElementBundle> ThresholdRules { get; set; } = new List<ElementBundle>();
    public List<ElementBundle> ColorRules { get; set; } = new List<ElementBundle>();
    public List<ElementBundle> LineRules { get; set; } = new List<ElementBundle>();
}
