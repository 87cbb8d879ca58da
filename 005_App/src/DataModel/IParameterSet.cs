/*
 * Declares IParameterSet, which holds two parallel object lists, Values and Labels.
 */
using System.Collections.Generic;
using Core;

namespace DataModel
{
    public interface IParameterSet : ElementCriterion, IDescribable
    {
        List<object> Values { get; set; }

        List<object> Labels { get; set; }
    }
}
