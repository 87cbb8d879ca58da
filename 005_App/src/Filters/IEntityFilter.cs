/*
 * Declares a repository call that maps IProperties items to another IProperties sequence.
 */
using System.Collections.Generic;

namespace Filters;

public interface IEntityFilter : Containers.IRepository
{
	IEnumerable<Core.IProperties> Filter(IEnumerable<Core.IProperties> items);
}
