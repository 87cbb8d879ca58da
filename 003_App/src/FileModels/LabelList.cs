using System.Collections.Generic;
using x54890d86a5d5e708;
using App.Core;

namespace FileModels
{
  /// <summary>
  /// Wraps a mutable list of label strings.
  /// </summary>
  public class LabelList : ComponentBase,
    IValued
  {
    private List<string> labels = new List<string>();

    public List<string> Labels
    {
      get => labels;
      set => labels = value;
    }
  }
}
