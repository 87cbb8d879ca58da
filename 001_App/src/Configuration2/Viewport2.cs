using App.Contracts3;

namespace Configuration2 {
		/// <summary>
		/// Starts active but not enabled; Source is null until assigned, while Target already holds
		/// default page limits.
		/// </summary>
		public partial class Viewport2 : EntityBase, IToggleable {
				public virtual bool IsEnabled { get; set; } = false;
				public virtual bool IsActive { get; set; } = true;
				public virtual AppSettings Source { get; set; } = null;
				// Source under the name the face loop step reads its mode (Kind) by.
				public virtual AppSettings Outline { get => Source; set => Source = value; }
				public virtual PageLimits Target { get; set; } = new PageLimits();
		}
}
namespace Configuration2 {
		/// <summary>
		/// Every options type gets its own new RenderOptions instance rather than a shared one.
		/// </summary>
		public abstract partial class OptionsBase : EntityBase {
				public virtual RenderOptions Render { get; set; } = new RenderOptions();
				// The names the tag placement callers give Render (FindEntry reads its readings).
				public virtual RenderOptions Source { get => Render; set => Render = value; }
				public virtual RenderOptions x16197ba214b1935e { get => Render; set => Render = value; }
				public virtual RenderOptions RenderOptions { get => Render; set => Render = value; }
		}
}
