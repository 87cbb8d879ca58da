/*
 * A resource dictionary filled from its XAML by InitializeComponent, with one shared instance
 * built when the type is first used.
 */
using System.Windows;

namespace Fentetor.Lib.Styles;

public partial class ResourceCollector : ResourceDictionary
{
    private static readonly ResourceCollector _instance = new ResourceCollector();
    public static ResourceCollector Instance => _instance;

    public ResourceCollector()
    {
        InitializeComponent();
    }
}
