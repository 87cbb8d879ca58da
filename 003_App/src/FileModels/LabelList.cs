/*
 * Holds a replaceable list of label strings that starts empty rather than null.
 */
using System.Collections.Generic;
using SettingBases;
using App.Core;

namespace FileModels
{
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
