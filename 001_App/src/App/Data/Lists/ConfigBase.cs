namespace App.Data.Lists
{
    /// <summary>The configuration base of the lists, the same contract as Models5.ConfigBase.</summary>
    public interface ConfigBase : Models5.ConfigBase { }
}
