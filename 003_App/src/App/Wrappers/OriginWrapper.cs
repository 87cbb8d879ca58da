/*
 * Bundles an origin point, a target segment and a DisplayMode, each settable on its own. The point
 * and segment are created for each instance, and the mode starts at DisplayMode.Default. The class
 * implements both IAnchored and IDocument, so it can be used where either is expected.
 */
using MathNet.Numerics;
using Newtonsoft.Json;
using Geometry.Model;
using App.Core;
using App.Records;
using App.Interfaces;

namespace App.Wrappers
{
    public class OriginWrapper : IAnchored, IValued, IDocument
    {
        private Point2 origin = new Point2();


        private Segment target = new Segment();


        private DisplayMode mode = DisplayMode.Default;


        public virtual Point2 Origin
        {
            get => origin;
            set => origin = value;
        }


        public virtual Segment Target
        {
            get => target;
            set => target = value;
        }


        public virtual DisplayMode Mode
        {
            get => mode;
            set => mode = value;
        }
    }
}
