using Numerics3; using Components;
 using System.Collections.Generic; namespace App.Sessions { public class IdentifierList : ComponentBase, IValued { private List<long> identifiers = new(); public virtual List<long> Identifiers { get => identifiers; set => identifiers = value; } } }
