/*
 * Declares one call that returns the configuration as an ICultureScope.
 */
using App.Cultures;

namespace Configuration;

public interface IConfigProvider
{
	ICultureScope GetConfiguration();
}
