using Numerics3; namespace App.Core.Models { public class DefaultPolicy : EntityBase, AttributeInfo, IValued { } }
