// Stand-in for the host's colour value (Autodesk.Revit.DB.Color): red, green and blue bytes.
namespace Autodesk.Revit.DB
{
    public class Color
    {
        private readonly bool valid;

        /// <summary>An uninitialized colour: IsValid is false until one is given.</summary>
        public Color() { }

        public Color(byte red, byte green, byte blue)
        {
            Red = red;
            Green = green;
            Blue = blue;
            valid = true;
        }

        public byte Red { get; }
        public byte Green { get; }
        public byte Blue { get; }
        public bool IsValid => valid;
    }
}
