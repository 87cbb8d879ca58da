using Numerics3; using Components; namespace App.Sessions { public class ConnectionHandle : ComponentBase, IValued { } }
