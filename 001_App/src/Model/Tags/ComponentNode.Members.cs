namespace Model.Components
{
	/// <summary>
	/// The node's info under the names its callers read: Info (collision, Geometry3.CollisionExtensions)
	/// and Section (ElementConverters.ConvertFamilyInstance sets the section made from the family's
	/// size parameters) and Shape (PlacementFactory2.CreatePlacement sets the section it builds);
	/// all are the one value held in NodeInfo.
	/// </summary>
	public partial class ComponentNode
	{
		public App.Curves.INodeInfo Info
		{
			get => NodeInfo;
			set => NodeInfo = value;
		}

		public App.Curves.INodeInfo Section
		{
			get => NodeInfo;
			set => NodeInfo = value;
		}

		public App.Curves.INodeInfo Shape
		{
			get => NodeInfo;
			set => NodeInfo = value;
		}
	}
}
