using Model.Tags;
using Frame2 = Model.Tags.Frame2;

namespace TrackGeometry
{
    public static partial class TrackBuilder
    {
        /// <summary>
        /// The loop of TagLevel.Custom, which CreateLoopFromLayout asks for (the twin in part 003
        /// calls it CreateUnsupportedLoop). No fill rule for a custom
        /// loop is given, so it returns the empty loop that a mode with no case gets.
        /// </summary>
        static Frame2 CreateCustomLoop(ModelOptions layout)
        {
            return new Frame2();
        }
    }
}
