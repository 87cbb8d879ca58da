/*
 * Declares four styling enumerations numbered from zero, and ITaggable, which joins three base
 * contracts with a settable list of string tags.
 */
using System.Collections.Generic;

namespace Annotations;

public enum MarkerType
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5
}
public enum LineStyle
{
	Value0,
	Value1,
	Value2,
	Value3
}
public enum FillMode
{
	Value0,
	Value1
}
public enum CapStyle
{
	Value0,
	Value1,
	Value2,
	Value3,
	Value4,
	Value5,
	Value6
}
public interface ITaggable : DataModel.IParameterSet, DataModel.ElementCriterion, Core.IDescribable
{
	List<string> Tags { get; set; }
}
