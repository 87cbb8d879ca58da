/*
 * Plain data holders for a market and schedule model. MarketQuote and MarketPillar each hold a
 * curve segment, a leg and two numbers, and both implement INode, so either can be placed in a
 * NodeList's Children. ScheduleRecord pairs a schedule item with a term vector typed as
 * IVectorLike, which every class in the Coefficients namespace implements, so any of those
 * fixed-size number sets can serve as its Terms. None of the types validates input or computes
 * anything.
 */
using System.Collections.Generic;
using App.Descriptors;
using Models2;
using ShapeModels;
using ModelBases;
using xc784731f958ef073;
using xdd93ef9b37ce4bb4;
namespace Models2
{
	
	/// <summary>
	/// Mutable holder whose setters store values as given. Volatility and Spread are its only
	/// members marked with LevelLabelDescriptor; Quote and Curve are not.
	/// </summary>
	public class MarketQuote : ModelBase, INode, ElementFilterItem, IEntity
	{
		#region Input
		CurveSegment quote;
		/// <summary>
		/// Virtual with a plain backing field, so a subclass can override it to validate or react
		/// to changes. The base setter accepts null.
		/// </summary>
		public virtual CurveSegment Quote { get => quote; set => quote = value; }
		
		double volatility;
		[LevelLabelDescriptor]
		public virtual double Volatility { get => volatility; set => volatility = value; }
		
		Leg curve;
		public virtual Leg Curve { get => curve; set => curve = value; }
		
		double spread;
		[LevelLabelDescriptor]
		public virtual double Spread { get => spread; set => spread = value; }

		#endregion
	}

	/// <summary>
	/// Terms is typed as the interface, not a concrete class, so a three-value set and a six-value
	/// set are equally valid here. Code reading it must check the runtime type to know how many
	/// values exist.
	/// </summary>
	public class ScheduleRecord : ModelBase
	{
		#region Input
		
		ScheduleItem schedule;
		public virtual ScheduleItem Schedule { get => schedule; set => schedule = value; }
		
		IVectorLike terms;
		public virtual IVectorLike Terms { get => terms; set => terms = value; }

		#endregion
	}

	/// <summary>
	/// Unlike the other types in this namespace, it does not derive from ModelBase, so it does not
	/// get whatever ModelBase supplies.
	/// </summary>
	public class NodeList : IConfigurable, IEntity
	{
		#region Output

		/// <summary>
		/// Starts as an empty list, so a new NodeList never has a null Children. The setter swaps
		/// the whole list, so a caller still holding the old list will not see items added
		/// afterwards.
		/// </summary>
		List<INode> children = new List<INode>();
		public virtual List<INode> Children { get => children; set => children = value; }

		#endregion
	}

	/// <summary>
	/// Has the same members and attributes as MarketQuote but is a separate type. Code that needs
	/// to handle both must go through the interfaces they share.
	/// </summary>
	public class MarketPillar : ModelBase, INode, ElementFilterItem, IEntity
	{
		#region Input
		CurveSegment quote;
		public virtual CurveSegment Quote { get => quote; set => quote = value; }
		
		double volatility;
		[LevelLabelDescriptor]
		public virtual double Volatility { get => volatility; set => volatility = value; }
		
		Leg curve;
		public virtual Leg Curve { get => curve; set => curve = value; }
		
		double spread;
		[LevelLabelDescriptor]
		public virtual double Spread { get => spread; set => spread = value; }

		#endregion
	}

}
namespace Coefficients
{
	
	/// <summary>
	/// Immutable: the readonly fields are set only in the constructor, and the properties have
	/// getters only. A changed value means building a new instance.
	/// </summary>
	public class ThreeValueParams : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		/// <summary>
		/// Tuple assignment maps arguments by position. For example, new ThreeValueParams(0.1, 0.2,
		/// 0.3) gives First 0.1, Second 0.2 and Third 0.3, so swapping two arguments silently swaps
		/// the values.
		/// </summary>
		public ThreeValueParams(double first, double second, double third) => (this.first, this.second, this.third) = (first, second, third);
	}

	public class FourValueParams : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		readonly double fourth;
		[LevelLabelDescriptor]
		public virtual double Fourth { get => fourth; }
		/// <summary>
		/// Assigns all four readonly fields at once, in the order of the arguments.
		/// </summary>
		public FourValueParams(double first, double second, double third, double fourth) => (this.first, this.second, this.third, this.fourth) = (first, second, third, fourth);
	}

	/// <summary>
	/// FiveValueParams, FiveValueSet and FiveValueSetB have identical members but are distinct
	/// types. A type check for one does not match the others.
	/// </summary>
	public class FiveValueParams : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		readonly double fourth;
		[LevelLabelDescriptor]
		public virtual double Fourth { get => fourth; }
		
		readonly double fifth;
		[LevelLabelDescriptor]
		public virtual double Fifth { get => fifth; }
		/// <summary>
		/// The arguments map in order to First through Fifth, and none of them is checked or
		/// bounded.
		/// </summary>
		public FiveValueParams(double first, double second, double third, double fourth, double fifth) => (this.first, this.second, this.third, this.fourth, this.fifth) = (first, second, third, fourth, fifth);
	}

	public class FiveValueSet : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		readonly double fourth;
		[LevelLabelDescriptor]
		public virtual double Fourth { get => fourth; }
		
		readonly double fifth;
		[LevelLabelDescriptor]
		public virtual double Fifth { get => fifth; }
		/// <summary>
		/// Same positional mapping as FiveValueParams. Only the type differs, so callers choose the
		/// class by the type they need.
		/// </summary>
		public FiveValueSet(double first, double second, double third, double fourth, double fifth) => (this.first, this.second, this.third, this.fourth, this.fifth) = (first, second, third, fourth, fifth);
	}

	public class SixValueParams : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		readonly double fourth;
		[LevelLabelDescriptor]
		public virtual double Fourth { get => fourth; }
		
		readonly double fifth;
		[LevelLabelDescriptor]
		public virtual double Fifth { get => fifth; }
		
		readonly double sixth;
		[LevelLabelDescriptor]
		public virtual double Sixth { get => sixth; }
		/// <summary>
		/// Six positional arguments map to First through Sixth. For example, passing 1, 2, 3, 4, 5,
		/// 6 gives Sixth the value 6.
		/// </summary>
		public SixValueParams(double first, double second, double third, double fourth, double fifth, double sixth) => (this.first, this.second, this.third, this.fourth, this.fifth, this.sixth) = (first, second, third, fourth, fifth, sixth);
	}

	public class SixValueSet : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		readonly double fourth;
		[LevelLabelDescriptor]
		public virtual double Fourth { get => fourth; }
		
		readonly double fifth;
		[LevelLabelDescriptor]
		public virtual double Fifth { get => fifth; }
		
		readonly double sixth;
		[LevelLabelDescriptor]
		public virtual double Sixth { get => sixth; }
		/// <summary>
		/// Same shape as SixValueParams but a separate type, built the same way.
		/// </summary>
		public SixValueSet(double first, double second, double third, double fourth, double fifth, double sixth) => (this.first, this.second, this.third, this.fourth, this.fifth, this.sixth) = (first, second, third, fourth, fifth, sixth);
	}

	public class FiveValueSetB : ModelBase, IVectorLike, ElementFilterItem, IEntity, IBounded
	{
		readonly double first;
		[LevelLabelDescriptor]
		public virtual double First { get => first; }
		
		readonly double second;
		[LevelLabelDescriptor]
		public virtual double Second { get => second; }
		
		readonly double third;
		[LevelLabelDescriptor]
		public virtual double Third { get => third; }
		
		readonly double fourth;
		[LevelLabelDescriptor]
		public virtual double Fourth { get => fourth; }
		
		readonly double fifth;
		[LevelLabelDescriptor]
		public virtual double Fifth { get => fifth; }
		/// <summary>
		/// Assigns the five readonly fields by position, in the same way as FiveValueSet.
		/// </summary>
		public FiveValueSetB(double first, double second, double third, double fourth, double fifth) => (this.first, this.second, this.third, this.fourth, this.fifth) = (first, second, third, fourth, fifth);
	}


}
