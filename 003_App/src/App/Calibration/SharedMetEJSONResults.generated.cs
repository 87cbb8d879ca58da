/*
 * Plain data holders for calibration settings. Coefficients keeps thirteen doubles that are fixed
 * once constructed. The other classes hold mutable groups of doubles, an int or strings, each
 * exposed through a virtual property over a private field. None of these types calls another, and
 * no setter or constructor checks ranges, ordering or null. String fields start from the value
 * returned by Contouring.Text.StringTable.GetString1(), and numeric fields start at zero unless an
 * initializer gives another value.
 */
namespace App.Calibration
{
    /// <summary>
    /// Every coefficient is a readonly field assigned only in the constructor, so changing one
    /// value means building a new instance. The getter-only properties are virtual, so a subclass
    /// can override what they report without touching the stored value.
    /// </summary>
    public class Coefficients : App.Core.AttributeInfo, App.Core.IValued, App.Core.IAmount
    {
    	public virtual double Coefficient1 
    	{
    		get => coefficient1;
    	}
    	private readonly double coefficient1;
    	public virtual double Coefficient2 
    	{
    		get => coefficient2;
    	}
    	private readonly double coefficient2;
    	public virtual double Coefficient3 
    	{
    		get => coefficient3;
    	}
    	private readonly double coefficient3;
    	public virtual double Coefficient4 
    	{
    		get => coefficient4;
    	}
    	private readonly double coefficient4;
    	public virtual double Coefficient5 
    	{
    		get => coefficient5;
    	}
    	private readonly double coefficient5;
    	public virtual double Coefficient6 
    	{
    		get => coefficient6;
    	}
    	private readonly double coefficient6;
    	public virtual double Coefficient7 
    	{
    		get => coefficient7;
    	}
    	private readonly double coefficient7;
    	public virtual double Coefficient8 
    	{
    		get => coefficient8;
    	}
    	private readonly double coefficient8;
    	public virtual double Coefficient9 
    	{
    		get => coefficient9;
    	}
    	private readonly double coefficient9;
    	public virtual double Coefficient10 
    	{
    		get => coefficient10;
    	}
    	private readonly double coefficient10;
    	public virtual double Coefficient11 
    	{
    		get => coefficient11;
    	}
    	private readonly double coefficient11;
    	public virtual double Coefficient12 
    	{
    		get => coefficient12;
    	}
    	private readonly double coefficient12;
    	public virtual double Coefficient13 
    	{
    		get => coefficient13;
    	}
    	private readonly double coefficient13;
    	/// <summary>
    	/// Arguments are mapped by position: valueN goes to coefficientN. All thirteen are double,
    	/// so arguments passed in the wrong order compile without error and land in the wrong
    	/// coefficients. NaN or infinite values are stored as given.
    	/// </summary>
    	public Coefficients(double value1, double value2, double value3, double value4, double value5, double value6, double value7, double value8, double value9, double value10, double value11, double value12, double value13)
    	{
    		coefficient1 = value1;
    		coefficient2 = value2;
    		coefficient3 = value3;
    		coefficient4 = value4;
    		coefficient5 = value5;
    		coefficient6 = value6;
    		coefficient7 = value7;
    		coefficient8 = value8;
    		coefficient9 = value9;
    		coefficient10 = value10;
    		coefficient11 = value11;
    		coefficient12 = value12;
    		coefficient13 = value13;
    	}
	}
	/// <summary>
	/// All three values start at zero. Nothing here keeps LowerLimit at or below UpperLimit, or
	/// keeps Steps positive; callers that depend on that must check it themselves.
	/// </summary>
	public class Envelope : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double LowerLimit 
		{
			get => lowerLimit;
			set => lowerLimit = value;
		}
		private double lowerLimit;
		public virtual double UpperLimit 
		{
			get => upperLimit;
			set => upperLimit = value;
		}
		private double upperLimit;
		public virtual int Steps 
		{
			get => steps;
			set => steps = value;
		}
		private int steps;
	}
	/// <summary>
	/// Both strings start from the same StringTable call. The setters accept any value, null
	/// included.
	/// </summary>
	public class Labels2 : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual string Primary 
		{
			get => primary;
			set => primary = value;
		}
		private string primary = Contouring.Text.StringTable.GetString1();
		public virtual string Secondary 
		{
			get => secondary;
			set => secondary = value;
		}
		private string secondary = Contouring.Text.StringTable.GetString1();
	}
	/// <summary>
	/// Minimum and Maximum both start at zero, and nothing enforces Minimum &lt;= Maximum.
	/// </summary>
	public class Limits : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double Minimum 
		{
			get => minimum;
			set => minimum = value;
		}
		private double minimum;
		public virtual double Maximum 
		{
			get => maximum;
			set => maximum = value;
		}
		private double maximum;
	}
	/// <summary>
	/// Every new instance starts with FactorA 0.49, FactorB 0.227 and FactorC 0.372, and keeps them
	/// until a setter replaces them.
	/// </summary>
	public class Weights : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double FactorA 
		{
			get => factorA;
			set => factorA = value;
		}
		private double factorA = 0.49;
		public virtual double FactorB 
		{
			get => factorB;
			set => factorB = value;
		}
		private double factorB = 0.227;
		public virtual double FactorC 
		{
			get => factorC;
			set => factorC = value;
		}
		private double factorC = 0.372;
	}
	public class Offsets : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double Start 
		{
			get => start;
			set => start = value;
		}
		private double start;
		public virtual double Finish 
		{
			get => finish;
			set => finish = value;
		}
		private double finish;
	}
	/// <summary>
	/// All three ratios start at zero. Properties and fields are matched by name, not by their
	/// order in the class.
	/// </summary>
	public class Ratios : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double FirstRatio 
		{
			get => firstRatio;
			set => firstRatio = value;
		}
		private double firstRatio;
		public virtual double ThirdRatio 
		{
			get => thirdRatio;
			set => thirdRatio = value;
		}
		private double thirdRatio;
		public virtual double SecondRatio 
		{
			get => secondRatio;
			set => secondRatio = value;
		}
		private double secondRatio;
	}
	/// <summary>
	/// Nothing keeps LowThreshold &lt;= MidThreshold &lt;= HighThreshold; each setter stores its
	/// value independently.
	/// </summary>
	public class Thresholds : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double HighThreshold 
		{
			get => highThreshold;
			set => highThreshold = value;
		}
		private double highThreshold;
		public virtual double LowThreshold 
		{
			get => lowThreshold;
			set => lowThreshold = value;
		}
		private double lowThreshold;
		public virtual double MidThreshold 
		{
			get => midThreshold;
			set => midThreshold = value;
		}
		private double midThreshold;
	}
	public class Margins : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual double Inset 
		{
			get => inset;
			set => inset = value;
		}
		private double inset;
		public virtual double Outset 
		{
			get => outset;
			set => outset = value;
		}
		private double outset;
	}
	/// <summary>
	/// Each of the four strings is set by its own GetString1 call when the instance is created.
	/// </summary>
	public class Tags : App.Core.AttributeInfo, App.Core.IValued
	{
		public virtual string Name 
		{
			get => name;
			set => name = value;
		}
		private string name = Contouring.Text.StringTable.GetString1();
		public virtual string Description 
		{
			get => description;
			set => description = value;
		}
		private string description = Contouring.Text.StringTable.GetString1();
		public virtual string Code 
		{
			get => code;
			set => code = value;
		}
		private string code = Contouring.Text.StringTable.GetString1();
		public virtual string Notes 
		{
			get => notes;
			set => notes = value;
		}
		private string notes = Contouring.Text.StringTable.GetString1();
	}
}
