// Placeholders of the string-table accessors that the geometry, settings-marker and host-conversion
// files call and the table did not hold: each returns its own name.
namespace Resources
{
    internal partial class StringTable
    {
        public static string AliasKeyText() => nameof(AliasKeyText);
        public static string BoundKeyText() => nameof(BoundKeyText);
        public static string CapKeyText() => nameof(CapKeyText);
        public static string CodeKeyText() => nameof(CodeKeyText);
        public static string CountKeyText() => nameof(CountKeyText);
        public static string ExtentKeyText() => nameof(ExtentKeyText);
        public static string FlagKeyText() => nameof(FlagKeyText);
        public static string FrameKeyText() => nameof(FrameKeyText);
        public static string GainKeyText() => nameof(GainKeyText);
        public static string GetCachedText715() => nameof(GetCachedText715);
        public static string GetCachedText716() => nameof(GetCachedText716);
        public static string GetCachedText717() => nameof(GetCachedText717);
        public static string GetCachedText718() => nameof(GetCachedText718);
        public static string GetCachedText719() => nameof(GetCachedText719);
        public static string GetCachedText720() => nameof(GetCachedText720);
        public static string GetCachedText721() => nameof(GetCachedText721);
        public static string GetCachedText722() => nameof(GetCachedText722);
        public static string GroupKeyText() => nameof(GroupKeyText);
        public static string HashKeyText() => nameof(HashKeyText);
        public static string IdentityKeyText() => nameof(IdentityKeyText);
        public static string ItemKeyText() => nameof(ItemKeyText);
        public static string LabelKeyText() => nameof(LabelKeyText);
        public static string MarkKeyText() => nameof(MarkKeyText);
        public static string ModeKeyText() => nameof(ModeKeyText);
        public static string NameKeyText() => nameof(NameKeyText);
        public static string NegativeKeyText() => nameof(NegativeKeyText);
        public static string PathKeyText() => nameof(PathKeyText);
        public static string RangeKeyText() => nameof(RangeKeyText);
        public static string RateKeyText() => nameof(RateKeyText);
        public static string ScaleKeyText() => nameof(ScaleKeyText);
        public static string ShiftKeyText() => nameof(ShiftKeyText);
        public static string ShortKeyText() => nameof(ShortKeyText);
        public static string SizeKeyText() => nameof(SizeKeyText);
        public static string SlotKeyText() => nameof(SlotKeyText);
        public static string StatusKeyText() => nameof(StatusKeyText);
        public static string TitleKeyText() => nameof(TitleKeyText);
        public static string TokenKeyText() => nameof(TokenKeyText);
        public static string TypeKeyText() => nameof(TypeKeyText);
    }
}
