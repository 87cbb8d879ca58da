/*
 * Two attributes each keep their constructor argument in a readonly field and expose it through a
 * virtual read-only property.
 */
namespace Annotations2 {
    /// <summary>
    /// The params array is stored as passed and is not copied.
    /// </summary>
    public class DisciplinesAttribute : System.Attribute, App.Contracts3.IDescribed, App.Contracts3.IRecord { private readonly string[] disciplines; public virtual string[] Disciplines { get => disciplines; } public DisciplinesAttribute(params string[] disciplines) => this.disciplines = disciplines; }
    public class LabelAttribute : System.Attribute, App.Contracts3.IDescribed, App.Contracts3.IRecord { private readonly string value; public virtual string Value { get => value; } public LabelAttribute(string value) => this.value = value; }
}
