/*
 * Declares one step that takes a sequence of entities and returns another.
 */
using System.Collections.Generic;
using App.Contracts3;
using App.Binding;

namespace Filters3
{
	public interface IStreamFilter : IBindingBase
	{
		IEnumerable<IEntity> Process(IEnumerable<IEntity> items);
	}
}
