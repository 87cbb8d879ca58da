/*
 * Defines eleven small classes. Each is an immutable record of five to seven double values, and
 * one of them also carries a bool. Each object is built in one constructor call and then only
 * read. The constructor takes the values by position and copies each argument into a readonly
 * field, so a value's slot depends only on where its argument sits, and it cannot change once
 * construction ends. Each value is read back through a virtual getter carrying the [SingleOrder]
 * attribute. The backing fields are hidden from debugger views, so the debugger lists each value
 * once, under its property. The classes share one base class and one interface list, hold no
 * shared state, and do no input checks, so NaN, infinities and negative numbers are stored exactly
 * as passed.
 */
using System.Diagnostics;
using App.Items;
using ModelBases;

namespace DoubleBundles
{
	/// <summary>
	/// Holds six doubles. For example, new SixValueSetA(1, 2, 3, 4, 5, 6) gives FirstValue 1,
	/// SecondValue 2 and so on through SixthValue 6, with one property per constructor argument in
	/// the same order.
	/// </summary>
	public class SixValueSetA : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		/// <summary>
		/// DebuggerBrowsable Never keeps this field out of debugger variable windows, so the value
		/// shows only under FirstValue. Being readonly, it can be assigned only here or in the
		/// constructor.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		/// <summary>
		/// Virtual, so a derived class may return something other than the stored field, while the
		/// field itself keeps its constructed value.
		/// </summary>
		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		/// <summary>
		/// Arguments map to fields strictly by position. All six are double, so two swapped
		/// arguments at a call site still compile and silently store the values in the wrong slots.
		/// </summary>
		public SixValueSetA(double first, double second, double third, double fourth, double fifth, double sixth)
		{
			// The six assignments are independent of each other, so their order has no effect on
			// the finished object.
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
		}
	}

	/// <summary>
	/// Same pattern with five doubles and no SixthValue. For example, new FiveValueSet(0.5, 1.5,
	/// 2.5, 3.5, 4.5).FifthValue returns 4.5.
	/// </summary>
	public class FiveValueSet : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		/// <summary>
		/// Hidden from the debugger like the other backing fields; the value is read through
		/// FirstValue.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		/// <summary>
		/// Virtual getter that returns the field stored by the constructor unless a derived class
		/// overrides it.
		/// </summary>
		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		/// <summary>
		/// Takes exactly five doubles in slot order. No bounds or NaN checks are made before
		/// storing them.
		/// </summary>
		public FiveValueSet(double first, double second, double third, double fourth, double fifth)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
		}
	}

	/// <summary>
	/// Has the same fields, getters and constructor shape as SixValueSetA, but it is a distinct
	/// type. An instance of one cannot be passed where the other type is required, even when all
	/// six values match.
	/// </summary>
	public class SixValueSetB : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		/// <summary>
		/// Returns the first constructor argument; the readonly field keeps it fixed for the
		/// object's lifetime.
		/// </summary>
		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		/// <summary>
		/// Positional like the other constructors: new SixValueSetB(6, 5, 4, 3, 2, 1) gives
		/// FirstValue 6 and SixthValue 1.
		/// </summary>
		public SixValueSetB(double first, double second, double third, double fourth, double fifth, double sixth)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
		}
	}

	/// <summary>
	/// Holds five doubles and one bool. The bool sits between the third and fourth doubles in the
	/// field order, the getter order and the constructor's parameter list alike.
	/// </summary>
	public class SixValueFlaggedSet : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		/// <summary>
		/// Field initializers run before the constructor body, so this false is always overwritten
		/// by the constructor's flagged argument. After construction the field holds exactly what
		/// the caller passed.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly bool isFlagged = false;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		/// <summary>
		/// Unlike every double getter in this class, IsFlagged carries no [SingleOrder] attribute.
		/// </summary>
		public virtual bool IsFlagged => isFlagged;

		/// <summary>
		/// FourthValue comes from the fifth constructor parameter, because the bool takes the
		/// fourth position.
		/// </summary>
		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		/// <summary>
		/// For example, new SixValueFlaggedSet(1, 2, 3, true, 4, 5) gives ThirdValue 3, IsFlagged
		/// true, FourthValue 4 and FifthValue 5. Because a bool fills the fourth slot, a call
		/// written with six doubles does not compile here.
		/// </summary>
		public SixValueFlaggedSet(double first, double second, double third, bool flagged, double fourth, double fifth)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			// Stores the caller's flag, replacing the false the initializer set earlier.
			isFlagged = flagged;
			fourthValue = fourth;
			fifthValue = fifth;
		}
	}

	/// <summary>
	/// Holds seven doubles. For example, new SevenValueSetA(1, 2, 3, 4, 5, 6, 7).SeventhValue
	/// returns 7.
	/// </summary>
	public class SevenValueSetA : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		/// <summary>
		/// The seventh backing field; it is hidden from the debugger and shown through
		/// SeventhValue.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double seventhValue;

		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		[SingleOrder]
		public virtual double SeventhValue => seventhValue;

		/// <summary>
		/// All seven parameters are double, so argument order at the call site is the only thing
		/// that decides which property returns which number.
		/// </summary>
		public SevenValueSetA(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
			seventhValue = seventh;
		}
	}

	/// <summary>
	/// Same seven-double shape as SevenValueSetA, but declared as a separate type, so instances of
	/// the two are not interchangeable by type.
	/// </summary>
	public class SevenValueSetB : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double seventhValue;

		/// <summary>
		/// Virtual getter; an override can change what callers see, but not the readonly field
		/// behind it.
		/// </summary>
		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		[SingleOrder]
		public virtual double SeventhValue => seventhValue;

		/// <summary>
		/// Copies each argument into the matching readonly field. new SevenValueSetB(0, 0, 0, 0, 0,
		/// 0, 9) leaves SixthValue 0 and SeventhValue 9.
		/// </summary>
		public SevenValueSetB(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
			seventhValue = seventh;
		}
	}

	/// <summary>
	/// Another seven-double type with the same members and constructor order as SevenValueSetA and
	/// SevenValueSetB.
	/// </summary>
	public class SevenValueSetC : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double seventhValue;

		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		[SingleOrder]
		public virtual double SeventhValue => seventhValue;

		/// <summary>
		/// Stores the seven arguments unchanged and without validation; a NaN passed as fifth comes
		/// back from FifthValue as NaN.
		/// </summary>
		public SevenValueSetC(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
			seventhValue = seventh;
		}
	}

	/// <summary>
	/// Seven-double type with the same layout and constructor order as the other seven-value
	/// classes.
	/// </summary>
	public class SevenValueSetD : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double seventhValue;

		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		[SingleOrder]
		public virtual double SeventhValue => seventhValue;

		/// <summary>
		/// As in the other constructors, the first argument lands in FirstValue and the seventh in
		/// SeventhValue.
		/// </summary>
		public SevenValueSetD(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
			seventhValue = seventh;
		}
	}

	/// <summary>
	/// Seven-double type; apart from its name and type identity it matches the other seven-value
	/// classes member for member.
	/// </summary>
	public class SevenValueSetE : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double seventhValue;

		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		[SingleOrder]
		public virtual double SeventhValue => seventhValue;

		/// <summary>
		/// Positional copy of seven doubles into readonly fields, which fixes all seven values once
		/// the body completes.
		/// </summary>
		public SevenValueSetE(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
			seventhValue = seventh;
		}
	}

	/// <summary>
	/// Seven-double type laid out exactly like SevenValueSetA through SevenValueSetE.
	/// </summary>
	public class SevenValueSetF : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double seventhValue;

		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		[SingleOrder]
		public virtual double SeventhValue => seventhValue;

		/// <summary>
		/// new SevenValueSetF(1, 2, 3, 4, 5, 6, 7) gives FourthValue 4; each argument lands in the
		/// slot matching its position.
		/// </summary>
		public SevenValueSetF(double first, double second, double third, double fourth, double fifth, double sixth, double seventh)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
			seventhValue = seventh;
		}
	}

	/// <summary>
	/// Six-double type with the same members and constructor order as SixValueSetA and
	/// SixValueSetB, declared as its own distinct type.
	/// </summary>
	public class SixValueSetC : ModelBase, IDoubleSet, ComponentHost, IIdentified, IIndexed
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double firstValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double secondValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double thirdValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fourthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double fifthValue;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly double sixthValue;

		/// <summary>
		/// Returns the first constructor argument; the attribute and virtual modifier match the
		/// other getters in this namespace.
		/// </summary>
		[SingleOrder]
		public virtual double FirstValue => firstValue;

		[SingleOrder]
		public virtual double SecondValue => secondValue;

		[SingleOrder]
		public virtual double ThirdValue => thirdValue;

		[SingleOrder]
		public virtual double FourthValue => fourthValue;

		[SingleOrder]
		public virtual double FifthValue => fifthValue;

		[SingleOrder]
		public virtual double SixthValue => sixthValue;

		/// <summary>
		/// Takes six doubles by position and stores each in its readonly field, leaving the object
		/// unchangeable afterwards except through getter overrides in derived classes.
		/// </summary>
		public SixValueSetC(double first, double second, double third, double fourth, double fifth, double sixth)
		{
			firstValue = first;
			secondValue = second;
			thirdValue = third;
			fourthValue = fourth;
			fifthValue = fifth;
			sixthValue = sixth;
		}
	}
}
