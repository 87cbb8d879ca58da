using Numerics3; namespace App.Text.Labels { public class DisplayLabels : EntityBase { public virtual string Label { get => label; set => label = value; } private string label = string.Empty; } }
