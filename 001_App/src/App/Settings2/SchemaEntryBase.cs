/*
 * Declares a family of attribute types that each pair a text key with a fixed set of integer
 * settings. SchemaEntryBase makes the key abstract and gives Priority, Order, Offset, Limit,
 * Width, Depth and Length a default of zero. Each subclass overrides only the values it needs and
 * fills the key from a StringTable method. No value has a setter, so an entry's values never
 * change after it is built.
 */
using System;
using App.Attributes;
using App.Contracts3;
using static Resources.StringTable;

namespace App.Settings2
{
    public abstract class SchemaEntryBase : AttributeBase, IDescribed, IRecord
    {
        /// <summary>
        /// Every concrete entry must supply its own key; each subclass here does so with a property
        /// initializer that calls into StringTable.
        /// </summary>
        public abstract string Key2 { get; }
        /// <summary>
        /// Each integer setting is a virtual get-only property. A subclass overrides one by
        /// redeclaring it with its own initializer, and any setting it leaves alone reads as 0. No
        /// subclass here overrides Width or Length, so both are 0 for all of them.
        /// </summary>
        public virtual int Priority { get; } = 0;
        public virtual int Order { get; } = 0;
        public virtual int Offset { get; } = 0;
        public virtual int Limit { get; } = 0;
        public virtual int Width { get; } = 0;
        public virtual int Depth { get; } = 0;
        public virtual int Length { get; } = 0;

        /// <summary>
        /// Protected, so only subclasses can construct an entry.
        /// </summary>
        protected SchemaEntryBase()
        {
        }
    }

    /// <summary>
    /// Restricts this attribute to properties. Subclasses without such a line take whatever usage
    /// rules they inherit through SchemaEntryBase and its base types.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RangeEntry : SchemaEntryBase
    {
        public override int Priority { get; } = 2;
        /// <summary>
        /// The initializer runs once per instance, at construction, so the StringTable lookup
        /// happens each time an entry is created rather than each time Key2 is read.
        /// </summary>
        public override string Key2 { get; } = RangeKeyText();
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class ShortEntry : SchemaEntryBase
    {
        public override int Offset { get; } = -1;
        public override string Key2 { get; } = ShortKeyText();
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class BoundEntry : SchemaEntryBase
    {
        public override int Priority { get; } = 1;
        public override string Key2 { get; } = BoundKeyText();
    }
    
    public class FlagEntry : SchemaEntryBase
    {
        public override string Key2 { get; } = FlagKeyText();
    }
    public class ModeEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = ModeKeyText();
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtentEntry : SchemaEntryBase
    {
        /// <summary>
        /// Sets four values together: Order -1, Priority -2, Offset 3 and Limit 2. FrameEntry below
        /// differs only in Priority (-3) and its key.
        /// </summary>
        public override int Order { get; } = -1;
        public override int Priority { get; } = -2;
        public override int Offset { get; } = 3;
        public override int Limit { get; } = 2;
        public override string Key2 { get; } = ExtentKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class FrameEntry : SchemaEntryBase
    {
        public override int Order { get; } = -1;
        public override int Priority { get; } = -3;
        public override int Offset { get; } = 3;
        public override int Limit { get; } = 2;
        public override string Key2 { get; } = FrameKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class CapEntry : SchemaEntryBase
    {
        public override int Limit { get; } = 1;
        public override string Key2 { get; } = CapKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GroupEntry : SchemaEntryBase
    {
        public override int Order { get; } = 1;
        public override int Priority { get; } = -3;
        public override string Key2 { get; } = GroupKeyText();
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class ScaleEntry : SchemaEntryBase
    {
        /// <summary>
        /// ScaleEntry and GainEntry carry the same numbers (Order 1, Priority 2, Offset -2) and
        /// differ only by key; RateEntry matches them except for Offset -3.
        /// </summary>
        public override int Order { get; } = 1;
        public override int Priority { get; } = 2;
        public override int Offset { get; } = -2;
        public override string Key2 { get; } = ScaleKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class GainEntry : SchemaEntryBase
    {
        public override int Order { get; } = 1;
        public override int Priority { get; } = 2;
        public override int Offset { get; } = -2;
        public override string Key2 { get; } = GainKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ShiftEntry : SchemaEntryBase
    {
        public override int Order { get; } = 1;
        public override int Offset { get; } = -3;
        public override string Key2 { get; } = ShiftKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class RateEntry : SchemaEntryBase
    {
        public override int Order { get; } = 1;
        public override int Priority { get; } = 2;
        public override int Offset { get; } = -3;
        public override string Key2 { get; } = RateKeyText();
    }
    
    /// <summary>
    /// TokenEntry, MarkEntry, CodeEntry, AliasEntry, PathEntry, HashEntry, IdentityEntry, NameEntry
    /// and ModeEntry set only Order to 1, so they are told apart by key alone.
    /// </summary>
    public class TokenEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = TokenKeyText();
    }
    
    public class MarkEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = MarkKeyText();
    }
    
    public class CodeEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = CodeKeyText();
    }
    
    public class AliasEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = AliasKeyText();
    }
    
    public class PathEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = PathKeyText();
    }
    
    public class HashEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        public override string Key2 { get; } = HashKeyText();
    }
    
    /// <summary>
    /// Depth 1 is the only setting here, as in SlotEntry, TypeEntry and StatusEntry.
    /// </summary>
    public class ItemEntry : SchemaEntryBase
    {
        public override int Depth { get; } = 1;
        public override string Key2 { get; } = ItemKeyText();
    }
    
    public class SlotEntry : SchemaEntryBase
    {
        public override int Depth { get; } = 1;
        public override string Key2 { get; } = SlotKeyText();
    }
    
    public class ChannelEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        /// <summary>
        /// Uses the same key method as CodeEntry, with the same Order, so a ChannelEntry and a
        /// CodeEntry expose identical values.
        /// </summary>
        public override string Key2 { get; } = CodeKeyText();
    }
    
    public class PortEntry : SchemaEntryBase
    {

        public override int Order { get; } = 1;
        /// <summary>
        /// Likewise reuses AliasEntry's key method and Order, so its values match an AliasEntry's.
        /// </summary>
        public override string Key2 { get; } = AliasKeyText();
    }
    
    public class IdentityEntry : SchemaEntryBase
    {
        public override int Order { get; } = 1;
        public override string Key2 { get; } = IdentityKeyText();
    }
   
    public class NameEntry : SchemaEntryBase
    {
        public override int Order { get; } = 1;
        public override string Key2 { get; } = NameKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class CountEntry : SchemaEntryBase
    {
        public override int Priority { get; } = 1;
        public override int Offset { get; } = -2;
        public override string Key2 { get; } = CountKeyText();
    }

    public class TypeEntry : SchemaEntryBase
    {
        public override int Depth { get; } = 1;
        public override string Key2 { get; } = TypeKeyText();
    }

    /// <summary>
    /// Overrides nothing but the key, so every integer setting reads 0; FlagEntry and TitleEntry
    /// are the same apart from their keys.
    /// </summary>
    public class LabelEntry : SchemaEntryBase
    {
        public override string Key2 { get; } = LabelKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class SizeEntry : SchemaEntryBase
    {
        public override int Priority { get; } = 1;
        public override int Offset { get; } = -1;
        public override string Key2 { get; } = SizeKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class StatusEntry : SchemaEntryBase
    {
        public override int Depth { get; } = 1;
        public override string Key2 { get; } = StatusKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class TitleEntry : SchemaEntryBase
    {
        public override string Key2 { get; } = TitleKeyText();
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class NegativeEntry : SchemaEntryBase
    {
        public override int Offset { get; } = -2;
        public override string Key2 { get; } = NegativeKeyText();
    }
}
