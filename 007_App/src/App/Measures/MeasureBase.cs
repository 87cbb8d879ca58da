namespace App.Measures
{
    /// <summary>Base of the measures; Measure&lt;A&gt; holds its own amount.</summary>
    public abstract class MeasureBase : ModelBase { }
}
