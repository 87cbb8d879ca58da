/*
 * Links a target to its owning Curve2 and carries two optional settings objects, LimitSettings and
 * QuoteSettings. The owner field is declared ahead of its property but works like the others: a
 * plain read and write that keeps no back-reference in the Curve2.
 */
using App.Families;
using App.Settings;
using Geometry;
using Shared;
using Storage;

namespace App.Paths
{
    using System.Diagnostics;

    public class Target2 : Core.RecordBase, ITrackable, IConfigurable, Core.IDescribable, IFamilyItem, Core.IProperties, IStorable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 owner;

        public virtual Curve2 Owner
        {
            get => owner;
            set => owner = value;
        }

        public virtual LimitSettings Handler
        {
            get => handler;
            set => handler = value;
        }

        /// <summary>
        /// Handler and Observer both start null until assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private LimitSettings handler = null;

        public virtual QuoteSettings Observer
        {
            get => observer;
            set => observer = value;
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)] private QuoteSettings observer = null;
    }
}
