using Numerics3; using Components;
 namespace App.Sessions { public class ClientHandle : ComponentBase, IValued { } }
