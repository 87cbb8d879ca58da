/*
 * Creates a config provider factory, registers it on the text service builder through AddBuilder,
 * and returns that factory.
 */
using System.Resources;
using App.Text;
using App.TextFactories;
using NodeExtensions;
using ProviderFactories;

namespace App.TextSetup
{
	public static class TextServiceBuilderExtensions
	{
		public static IProviderFactory AddConfigProvider(this TextServiceBuilder builder)
		{
			ConfigProviderFactory factory = new ConfigProviderFactory();
			NodeBaseExtensions.AddBuilder(builder, factory);
            return factory;
        }
    }
}
