/*
 * Builds a ComponentNode for a Mechanics frame: one overload takes width and height for a
 * rounded-rectangle section, the other a single size for a round bar.
 */
using App.Curves;
using Geometry.Sections;
using Mechanics;
using Model.Tags;
using Model.Components;
using Frame2 = Mechanics.Frame2;

namespace PlacementFactory
{
    public static class PlacementFactory2
    {
        
        public static ComponentNode CreatePlacement(Frame2 frame, double width, double height, double priority) { 
            ThreeValueIndexedSet section = SectionFactory.CreateRoundedRectangle(width, height, 0d);
            ComponentNode res = new ComponentNode
            {
                Body = frame,
                NodeInfo = section,
                Priority = priority
            };
            return res;
        } 
        /// <summary>
        /// Chosen over the four-argument overload by argument count.
        /// </summary>
        public static ComponentNode CreatePlacement(Frame2 frame, double size, double priority) { 
            SingleCalibration section = SectionFactory.CreateRoundBar(size);
            ComponentNode res = new ComponentNode
            {
                Body = frame,
                NodeInfo = section,
                Priority = priority
            };
            return res;
        }
    }
}
