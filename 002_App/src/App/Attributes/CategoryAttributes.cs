using System;

namespace App.Attributes
{
    /// <summary>The kind of a host category ("Annotation", "Model", "Analytical" or "Internal").</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CategoryTypeAttribute : Attribute
    {
        public CategoryTypeAttribute(string type) { Type = type; }

        public string Type { get; }
    }

    /// <summary>The disciplines a host category belongs to.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DisciplinesAttribute : Attribute
    {
        public DisciplinesAttribute(string[] disciplines) { Disciplines = disciplines; }

        public string[] Disciplines { get; }
    }
}
