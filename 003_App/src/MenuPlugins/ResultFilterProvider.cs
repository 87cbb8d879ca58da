/*
 * Adds a component that reads its last input as a confirmation flag. It also exposes OpenSession,
 * which runs a tag check against an entity between enabling and disabling tag updates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Core;
using App.Tagging;
using Configuration;
using Contouring.Text;
using Diagnostics2;
using SettingsCore;

namespace MenuPlugins
{
	public class ResultFilterProvider : ComponentBase
	{
		public override System.Drawing.Bitmap Icon
		{
			get { return bitmap_Icon; }
			protected set { bitmap_Icon = value; }
		}
		private System.Drawing.Bitmap bitmap_Icon;

		public override Guid Id
		{
			get { return id; }
			protected set { id = value; }
		}
		private Guid id;

		public override string Category
		{
			get { return category; }
			protected set { category = value; }
		}
		private string category;

		protected override bool ConfirmInputs(List<object> inputs, ref object result)
		{
			// The last input must be a boxed bool: an empty list makes Last throw, and any other
			// type fails the cast. When the flag is false and outputs are wired, a pair result is
			// marked false.
			bool confirmed = (bool)inputs.Last();
			if (!confirmed && outputInvokers.Count > 0)
				if (result is Pair<List<object>, bool> pair)
					pair.Second = false;
			return confirmed;
		}

		public static Pair<List<object>, bool> OpenSession(TagEntityBase entity, ILabeled label, ConnectionOptions options = null, bool runChecks = false)
		{
			Pair<List<object>, bool> result = new Pair<List<object>, bool>() { First = null, Second = false };

			// Without runChecks, the default pair is returned and the entity is not touched.
			if (!runChecks) return result;

			ConnectionOptions context;
			if (!entity.TryResolveContext(options, out context))
			{
				Logger.LogError(StringTable.ContextNotResolvedMessage());
				return result;
			}

			if (!entity.EnableTagUpdates(label, context))
			{
				Logger.LogError(StringTable.EnableUpdatesFailedMessage());
				return result;
			}

			result = entity.LogNotSupported(label, context);

			// A failed disable only logs a warning, and the check's result is still returned, with
			// null replaced by the default pair.
			if (!entity.DisableTagUpdates(label, context)) Logger.LogWarning(StringTable.DisableUpdatesFailedMessage());
			if (result == null)
				return new Pair<List<object>, bool>() { First = null, Second = false };
			return result;
		}
	}
}
