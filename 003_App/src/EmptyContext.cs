using Numerics3; using Components; namespace App.Sessions { public class EmptyContext : ComponentBase, IValued { } }
