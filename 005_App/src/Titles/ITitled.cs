/*
 * Declares an IDescribable object that also exposes a settable string Title.
 */
using Core;

namespace Titles;

public interface ITitled : IDescribable
{
	string Title { get; set; }
}
