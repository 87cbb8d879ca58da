/*
 * Maps Revit element kinds to model types, and turns a cable tray's connector size into a frame
 * and a curve segment. Which ResolveElementType overload runs depends on the element's
 * compile-time type, and only the Material overload looks at the code. BuildCableTrayDescription
 * calls ConvertCableTray, which reads the connector size and returns null when there is none, so
 * the segment can receive a null frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using Diagnostics;
using Options;
using Mapping;
using Resources;
using Categorization;
using Shared.Codes;
using App.Contracts3;
using App.Curves;
using App.Graph2;
using App.Model.Records;
using Annotations3;
using Model.Ports;
using Model.Groups;
using Geometry.Spline;
using Text;
using Extensions;
using ModelExtensions = Mapping.ModelExtensions; // Extensions holds another ModelExtensions (EnsureRoot is Mapping's)

namespace RevitExtensions 
{
    public static partial class ElementExtensions
    {
        public static Type ResolveElementType(this global::Autodesk.Revit.DB.Family family, CodeB code, ConfigRoot config = null)
        {
            return typeof(TextValueList);
        }

        public static Type ResolveElementType(this global::Autodesk.Revit.DB.CurveElement curveElement, CodeB code, ConfigRoot config = null)
        {
            return typeof(ISpan);
        }

        public static Type ResolveElementType(this global::Autodesk.Revit.DB.AssemblyInstance assembly, CodeB code, ConfigRoot config = null)
        {
            return typeof(GroupList);
        }

        public static Type ResolveElementType(this global::Autodesk.Revit.DB.FilledRegion region, CodeB code, ConfigRoot config = null)
        {
            return typeof(StyleInfo);
        }

        public static Type ResolveElementType(this global::Autodesk.Revit.DB.ParameterElement parameterElement, CodeB code, ConfigRoot config = null)
        {
            return typeof(DocumentInfo);
        }

        /// <summary>
        /// Being private, this overload can't be called from outside this class. Inside the class,
        /// it handles elements whose static type matches none of the more specific overloads, and
        /// it returns null for them.
        /// </summary>
        private static Type ResolveElementType(this global::Autodesk.Revit.DB.Element element, CodeB code, ConfigRoot config = null)
        {
            return null;
        }



        public static Type ResolveElementType(this global::Autodesk.Revit.DB.Material material, CodeB code, ConfigRoot config = null)
        {
            // Code4 and Code5 both map to Node. Any other code, Code3 included, falls through to
            // the default and returns null.
            switch(code)
            {
                case CodeB.Code1:
                    return typeof(ExtendedRecord);
                case CodeB.Code2:
                    return typeof(IAnalysisBase);
                case CodeB.Code4:
                case CodeB.Code5:
                    return typeof(Node);
                default:
                    return null;
            }
        }

        public static ControlFrame ConvertCableTray(this CableTray cableTray, ConfigRoot config = null)
        {
            // The config is resolved once here, and the result is passed on to GetConnectorSize.
            config = ModelExtensions.EnsureRoot(config);

            INodeInfo dimension = cableTray.GetConnectorSize(config);
            if (dimension != null)
            {
                // The cast to dynamic makes the CreateFrame overload be chosen at run time from
                // the size's actual type, not from INodeInfo. Both numeric arguments are zero.
                return FeatureFactory.CreateFrame((dynamic)dimension, 0, 0);
            }
            else
            {
                return null;
            }
        }

        public static CurveSample BuildCableTrayDescription(this CableTray cableTray, ConfigRoot config = null)
        {
            config = ModelExtensions.EnsureRoot(config);

            ControlFrame cableTrayWidth = cableTray.ConvertCableTray(config);
            // The frame is null when the tray has no connector size, and it is passed to
            // CreateSegment as it is.
            return FeatureFactory.CreateSegment(new Node(), cableTrayWidth, StringTable.Text010());
        }
    
    }
}
