using System.Reflection;
using App.Descriptors;
using Xunit;

/// <summary>The property descriptors are attributes read by reflection; their labels come from the string table.</summary>
public class Part007DescriptorTests
{
    private class Sample
    {
        [Ranged] public double Offset { get; set; }
    }

    [Fact]
    public void ADescriptorOnAPropertyReadsItsSettingsAndItsLabelPlaceholder()
    {
        var descriptor = typeof(Sample).GetProperty(nameof(Sample.Offset)).GetCustomAttribute<Descriptor>();

        Assert.IsType<Ranged>(descriptor);
        Assert.Equal(1, descriptor.Minimum);
        Assert.Equal(-2, descriptor.Offset);
        Assert.Equal(0, descriptor.Factor);
        // The label accessor is named as the descriptor calls it; its entry's text is not in the source.
        Assert.Equal("GetString5006", descriptor.Label);
    }
}
