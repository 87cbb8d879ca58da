namespace SectionAnalysis
{
    public static partial class SectionProperties2
    {
    }
}
