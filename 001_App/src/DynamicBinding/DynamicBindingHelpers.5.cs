using System;
using System.Collections.Generic;
using App.Contracts3;
using App.Geometry;
using App.Models3;
using App.Profiles2;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Resources;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        /// <summary>
        /// Dispatches on the runtime type through dynamic: a source whose concrete type has a
        /// public BuildCurves overload gets that overload, and any other IDirected falls to the
        /// private fallback, which logs a warning and returns an empty list. Validation runs first,
        /// so a source that fails it yields null, not an empty list.
        /// </summary>
        public static IEnumerable<Component> ComputeDynamic(this IDirected source, double scale = 1.0, bool showFirst = true, bool showSecond = true, bool showDetails = true) => Validate(source, StringTable.Text010(), nameof(ComputeDynamic)) ? null : BuildCurves((dynamic)source, scale, showFirst, showSecond, showDetails);

        /// <summary>
        /// Fallback for dynamic dispatch: it is picked only when no more specific BuildCurves
        /// overload matches the runtime type, so removing it turns unsupported types into a runtime
        /// binder exception.
        /// </summary>
        private static IEnumerable<Component> BuildCurves(this IDirected source, double scale, bool showFirst, bool showSecond, bool showDetails)
        {
            Logger.Warn(StringTable.UnsupportedTypeMessage() + source.GetType().Name);
            return new List<Component>();
        }
    }
}
