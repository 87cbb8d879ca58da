/*
 * Declares an IProperties object that also exposes a settable string Label.
 */
using Core;

namespace Labels;

public interface ILabeled : IProperties, IDescribable
{
	string Label { get; set; }
}
