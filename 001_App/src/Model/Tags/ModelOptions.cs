/*
 * Defines plain option and model record classes, each deriving from EntityBase, where every value
 * is a private field paired with a virtual property that reads and writes it with no checks or
 * side effects. No class here shares state with another or needs calls in any order. The only
 * links between them are typed references: a Workspace holds a list of ProjectItem, and
 * ProjectItem and ProjectItemLink expose a curve through the ITargeted interface. Fields start at
 * zero, false or null except where a comment below notes a different default.
 */
using System.Diagnostics;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Model.Tags
{
	public class ModelOptions : App.Contracts3.EntityBase
	{
		/// <summary>
		/// Hiding the backing field from debugger windows leaves only the property visible while
		/// stepping; every field in this file uses the same pattern.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double alpha = 0.0;

		/// <summary>
		/// The property is virtual, so a subclass can override get or set, and a read may then not
		/// reach the field at all. The setter accepts any double, including negative values or NaN.
		/// </summary>
		public virtual double Alpha
		{
			[CompilerGenerated]
			get
			{
				return alpha;
			}
			[CompilerGenerated]
			set
			{
				alpha = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double beta = 0.0;

		public virtual double Beta
		{
			[CompilerGenerated]
			get
			{
				return beta;
			}
			[CompilerGenerated]
			set
			{
				beta = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double gamma = 0.0;

		public virtual double Gamma
		{
			[CompilerGenerated]
			get
			{
				return gamma;
			}
			[CompilerGenerated]
			set
			{
				gamma = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double delta = 0.0;

		public virtual double Delta
		{
			[CompilerGenerated]
			get
			{
				return delta;
			}
			[CompilerGenerated]
			set
			{
				delta = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double epsilon = 0.0;

		public virtual double Epsilon
		{
			[CompilerGenerated]
			get
			{
				return epsilon;
			}
			[CompilerGenerated]
			set
			{
				epsilon = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double zeta = 0.0;

		public virtual double Zeta
		{
			[CompilerGenerated]
			get
			{
				return zeta;
			}
			[CompilerGenerated]
			set
			{
				zeta = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double eta = 0.0;

		public virtual double Eta
		{
			[CompilerGenerated]
			get
			{
				return eta;
			}
			[CompilerGenerated]
			set
			{
				eta = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int steps = 0;

		/// <summary>
		/// Steps is an int with no range check, so zero or a negative count is stored unchanged.
		/// </summary>
		public virtual int Steps
		{
			[CompilerGenerated]
			get
			{
				return steps;
			}
			[CompilerGenerated]
			set
			{
				steps = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private TagLevel mode = TagLevel.Default;

		public virtual TagLevel Mode
		{
			[CompilerGenerated]
			get
			{
				return mode;
			}
			[CompilerGenerated]
			set
			{
				mode = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double threshold = 0.0;

		public virtual double Threshold
		{
			[CompilerGenerated]
			get
			{
				return threshold;
			}
			[CompilerGenerated]
			set
			{
				threshold = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private EndpointPair origin23 = new EndpointPair();

		public virtual EndpointPair Origin23
		{
			[CompilerGenerated]
			get
			{
				return origin23;
			}
			[CompilerGenerated]
			set
			{
				origin23 = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double width = 0.0;

		public virtual double Width
		{
			[CompilerGenerated]
			get
			{
				return width;
			}
			[CompilerGenerated]
			set
			{
				width = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double height = 0.0;

		public virtual double Height
		{
			[CompilerGenerated]
			get
			{
				return height;
			}
			[CompilerGenerated]
			set
			{
				height = value;
			}
		}
	}
}
namespace Model.Layout
{
	public class Workspace : App.Contracts3.EntityBase, Records4.IPersistable, Records4.IDescribable, App.Contracts3.IRecord
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Element2 source = null;

		public virtual Geometry.Element2 Source
		{
			[CompilerGenerated]
			get
			{
				return source;
			}
			[CompilerGenerated]
			set
			{
				source = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Models.EntryList owner = null;

		public virtual Models.EntryList Owner
		{
			[CompilerGenerated]
			get
			{
				return owner;
			}
			[CompilerGenerated]
			set
			{
				owner = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private List<ProjectItem> items = new List<ProjectItem>();

		public virtual List<ProjectItem> Items
		{
			[CompilerGenerated]
			get
			{
				return items;
			}
			[CompilerGenerated]
			set
			{
				items = value;
			}
		}
	}
	public class ProjectItem : App.Contracts3.EntityBase, Model.Nodes.ITargeted, App.Contracts3.IEntity, App.Contracts3.IRecord, Storage.IStorable, Records4.IPersistable, Records4.IDescribable
	{
		/// <summary>
		/// This explicit implementation makes Target visible only through an ITargeted reference
		/// and forwards both directions to the virtual Node property. For example, setting
		/// ((ITargeted)item).Target = c makes item.Node return c, and an override of Node also
		/// applies here.
		/// </summary>
		Geometry.Curve2 Model.Nodes.ITargeted.Target { get => Node; set => Node = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Curve2 node = null;

		public virtual Geometry.Curve2 Node
		{
			[CompilerGenerated]
			get
			{
				return node;
			}
			[CompilerGenerated]
			set
			{
				node = value;
			}
		}
	}
}
namespace Model.Tags
{
	public class RunOptions : App.Contracts3.EntityBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool enabled = false;

		public virtual bool Enabled
		{
			[CompilerGenerated]
			get
			{
				return enabled;
			}
			[CompilerGenerated]
			set
			{
				enabled = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double weight = 0.0;

		public virtual double Weight
		{
			[CompilerGenerated]
			get
			{
				return weight;
			}
			[CompilerGenerated]
			set
			{
				weight = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int count = 0;

		public virtual int Count
		{
			[CompilerGenerated]
			get
			{
				return count;
			}
			[CompilerGenerated]
			set
			{
				count = value;
			}
		}
	}
}
namespace Model.Layout
{
	public class LayoutOptions : App.Contracts3.EntityBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double offset = 0.0;

		public virtual double Offset
		{
			[CompilerGenerated]
			get
			{
				return offset;
			}
			[CompilerGenerated]
			set
			{
				offset = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double scale = 0.5;

		public virtual double Scale
		{
			[CompilerGenerated]
			get
			{
				return scale;
			}
			[CompilerGenerated]
			set
			{
				scale = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double margin = 0.0;

		public virtual double Margin
		{
			[CompilerGenerated]
			get
			{
				return margin;
			}
			[CompilerGenerated]
			set
			{
				margin = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double ratio = 0.5;

		public virtual double Ratio
		{
			[CompilerGenerated]
			get
			{
				return ratio;
			}
			[CompilerGenerated]
			set
			{
				ratio = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int padding = 0;

		public virtual int Padding
		{
			[CompilerGenerated]
			get
			{
				return padding;
			}
			[CompilerGenerated]
			set
			{
				padding = value;
			}
		}
	}
	public class ProjectItemLink : App.Contracts3.EntityBase, Model.Nodes.ITargeted, App.Contracts3.IEntity, App.Contracts3.IRecord, Storage.IStorable, Records4.IPersistable, Records4.IDescribable
	{
		/// <summary>
		/// As in ProjectItem, the interface Target forwards get and set to the virtual Target3, so
		/// both names read and write the same field.
		/// </summary>
		Geometry.Curve2 Model.Nodes.ITargeted.Target { get => Target3; set => Target3 = value; }

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Curve2 target3 = null;

		public virtual Geometry.Curve2 Target3
		{
			[CompilerGenerated]
			get
			{
				return target3;
			}
			[CompilerGenerated]
			set
			{
				target3 = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Geometry.Vector3D link = null;

		public virtual Geometry.Vector3D Link
		{
			[CompilerGenerated]
			get
			{
				return link;
			}
			[CompilerGenerated]
			set
			{
				link = value;
			}
		}
	}
}
namespace Model.Tags
{
	public class DisplayOptions : App.Contracts3.EntityBase
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool visible = false;

		public virtual bool Visible
		{
			[CompilerGenerated]
			get
			{
				return visible;
			}
			[CompilerGenerated]
			set
			{
				visible = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int rows = 0;

		public virtual int Rows
		{
			[CompilerGenerated]
			get
			{
				return rows;
			}
			[CompilerGenerated]
			set
			{
				rows = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double opacity = 0.0;

		public virtual double Opacity
		{
			[CompilerGenerated]
			get
			{
				return opacity;
			}
			[CompilerGenerated]
			set
			{
				opacity = value;
			}
		}
	}
}
namespace Model.Components
{
	public partial class ComponentNode : App.Contracts3.EntityBase, Records4.IComponent, Records4.IDescribable, App.Contracts3.IRecord
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private App.Curves.INodeInfo nodeInfo = null;

		public virtual App.Curves.INodeInfo NodeInfo
		{
			[CompilerGenerated]
			get
			{
				return nodeInfo;
			}
			[CompilerGenerated]
			set
			{
				nodeInfo = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private double priority = 0.0;

		/// <summary>
		/// Priority is the only property in this file that carries the SettingProfile05 attribute.
		/// Any code that looks for that attribute finds it here and nowhere else in these classes.
		/// </summary>
		[App.Settings2.SettingProfile05]
		public virtual double Priority
		{
			[CompilerGenerated]
			get
			{
				return priority;
			}
			[CompilerGenerated]
			set
			{
				priority = value;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private Mechanics.Frame2 body = new Mechanics.Frame2();

		public virtual Mechanics.Frame2 Body
		{
			[CompilerGenerated]
			get
			{
				return body;
			}
			[CompilerGenerated]
			set
			{
				body = value;
			}
		}
	}
}
