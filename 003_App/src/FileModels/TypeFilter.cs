/*
 * Holds a root FileEntry plus lists of allowed types, excluded types and keywords; each list
 * starts empty and can be replaced as a whole.
 */
using System;
using System.Collections.Generic;
using SettingBases;
using App.Core;

namespace FileModels
{
  public class TypeFilter : iV,
    ComponentBase,
    IValued
  {
    private List<Type> allowedTypes = new List<Type>();
    private List<string> keywords = new List<string>();
    private List<Type> excludedTypes = new List<Type>();

    /// <summary>
    /// Root has no initializer, so it stays null until it is assigned.
    /// </summary>
    public virtual FileEntry Root { get; set; }

    public virtual List<Type> AllowedTypes
    {
      get => allowedTypes;
      set => allowedTypes = value;
    }

    public virtual List<string> Keywords
    {
      get => keywords;
      set => keywords = value;
    }

    public virtual List<Type> ExcludedTypes
    {
      get => excludedTypes;
      set => excludedTypes = value;
    }

  }
}
