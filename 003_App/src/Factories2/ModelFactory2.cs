/*
 * Builds Quote objects from a frame, a score and a cross-section made by SectionFactory. The
 * overload is chosen by argument count: four arguments give a solid rectangle, three give a round
 * bar.
 */
using App.Quotes;
using Chains;
using Defaults;

namespace Factories2
{
    public static class ModelFactory2
    {
        public static Quote CreateItem(Frame frame, double width, double height, double score)
        {
            var section = SectionFactory.CreateSolidRectangle(width, height, 0d);
            return new Quote { Holdings = frame, Config = section, Score = score };
        }

        /// <summary>
        /// For example, CreateItem(frame, 2.0, 3.0) binds here and gives a round bar of diameter
        /// 2.0 with a score of 3.0, not a rectangle.
        /// </summary>
        public static Quote CreateItem(Frame frame, double diameter, double score)
        {
            var section = SectionFactory.CreateRoundBar(diameter);
            return new Quote { Holdings = frame, Config = section, Score = score };
        }
    }
}
