namespace Model.Components
{
	/// <summary>
	/// The node's info under the name its collision callers read (Geometry3.CollisionExtensions);
	/// it is the one value held in NodeInfo.
	/// </summary>
	public partial class ComponentNode
	{
		public App.Curves.INodeInfo Info
		{
			get => NodeInfo;
			set => NodeInfo = value;
		}
	}
}
