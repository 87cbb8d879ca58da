// The string table's data is hidden. Every accessor returns a placeholder: a missing
// accessor returns its own name; nothing is decoded.
namespace AppResources
{
    internal static class StringTable
    {
        public static string ActionsNamespace() => nameof(ActionsNamespace);
        public static string BoolItemId() => nameof(BoolItemId);
        public static string BoolItemNamespace() => nameof(BoolItemNamespace);
        public static string EnumItemId() => nameof(EnumItemId);
        public static string EnumItemMenuPositionCaption() => nameof(EnumItemMenuPositionCaption);
        public static string EnumItemName() => nameof(EnumItemName);
        public static string EnumItemOutputCaption() => nameof(EnumItemOutputCaption);
        public static string EnumItemSignature() => nameof(EnumItemSignature);
        public static string EnumOutput() => nameof(EnumOutput);
        public static string FileItemId() => nameof(FileItemId);
        public static string FileItemMenuPositionCaption() => nameof(FileItemMenuPositionCaption);
        public static string FileItemName() => nameof(FileItemName);
        public static string FileItemOutputCaption() => nameof(FileItemOutputCaption);
        public static string FileItemSignature() => nameof(FileItemSignature);
        public static string MemberListItemId() => nameof(MemberListItemId);
        public static string MemberListItemSignature() => nameof(MemberListItemSignature);
        public static string MenuPosition() => nameof(MenuPosition);
        public static string OpenFileLinkText() => nameof(OpenFileLinkText);
        public static string OpenFileMenuHeader() => nameof(OpenFileMenuHeader);
        public static string OpenFileMenuKey() => nameof(OpenFileMenuKey);
        public static string RecordOutput() => nameof(RecordOutput);
        public static string Text010() => nameof(Text010);
        public static string Text173() => nameof(Text173);
        public static string TypeItemId() => nameof(TypeItemId);
        public static string TypeItemName() => nameof(TypeItemName);
        public static string TypeItemOutputCaption() => nameof(TypeItemOutputCaption);
        public static string TypeItemSignature() => nameof(TypeItemSignature);
        public static string TypeOutput() => nameof(TypeOutput);
    }
}
