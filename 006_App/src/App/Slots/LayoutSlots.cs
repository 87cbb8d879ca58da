/*
 * Holds zero-based slot indices from 0 to 4 as compile-time constants.
 */
namespace App.Slots
{
    public static class LayoutSlots
    {
        /// <summary>
        /// Being const, these values are copied into calling code when it is compiled.
        /// </summary>
        public const int FirstSlot = 0;
        public const int SecondSlot = 1;
        public const int ThirdSlot = 2;
        public const int FourthSlot = 3;
        public const int FifthSlot = 4;
    }
}
