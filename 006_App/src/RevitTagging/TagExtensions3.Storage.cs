namespace RevitTagging
{
    public static partial class TagExtensions3
    {
        // The storage field names the first commit reads as TagExtensions3.dataFieldName/dataJsonField
        // (TagExtensions2.WriteSnapshot). They are kept in TagStorageFields (its hidden initialisers
        // stay out of this class's static constructor); these two read them there.
        public static string dataFieldName => TagStorageFields.dataFieldName;

        public static string dataJsonField => TagStorageFields.dataJsonField;
    }
}
