/*
 * ParameterOption extends ParameterOptionBase with one settable INode Definition, null until
 * assigned.
 */
using App.Model;
using Numerics3;

namespace App.Parameters2
{
    public class ParameterOption : ParameterOptionBase, IParameterOption, IValued
    {
		public virtual INode Definition
		{
			get => _definition;
			set => _definition = value;
		}
		private INode _definition;
	}
}
