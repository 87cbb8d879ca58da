/*
 * Immutable correlation marker made of a Guid, two optional strings and a creation time in ticks,
 * which defaults to the current UTC time.
 */
using System;
using App.Core;

namespace Tokens.Model
{
    public class CorrelationInfo: EntityBase, IAmount, IValued
    {
        private readonly System.Guid id;

        private readonly string scope;

        private readonly string tag;

        private readonly long ticks;

        public System.Guid Id5 => id;

        public string Scope => scope;

        public string Tag => tag;

        public long Ticks => ticks;

        public CorrelationInfo(System.Guid uuid, string setname = null, string inputname = null, long inceptionTicks = 0)
        {
            id = uuid;
            scope = setname;
            tag = inputname;
            // Only positive values are kept; zero, the default, or a negative value is replaced by
            // the current UTC ticks.
            ticks = (inceptionTicks > 0) ? inceptionTicks : DateTime.UtcNow.Ticks;
        }
    }
}
