using Numerics3; using Components; using System.Collections.Generic;
 namespace App.Sessions { public class TagList : ComponentBase, IValued { private List<string> tags = new(); public virtual List<string> Tags { get => tags; set => tags = value; } } }
