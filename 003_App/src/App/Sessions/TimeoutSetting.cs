using Numerics3; using Components;
 namespace App.Sessions { public class TimeoutSetting : ComponentBase, IValued { private long seconds = -1L; public virtual long Seconds { get => seconds; set => seconds = value; } } }
