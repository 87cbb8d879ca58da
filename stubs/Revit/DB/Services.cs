// Stand-in for the host's external-service and DirectContext3D namespaces (Autodesk.Revit.DB):
// only the names the parts' files refer to.
using System;

namespace Autodesk.Revit.DB.ExternalService
{
    public class ExternalServiceId
    {
        public ExternalServiceId(Guid guid) { Guid = guid; }
        public Guid Guid { get; }
    }
}

namespace Autodesk.Revit.DB.DirectContext3D
{
    public class DrawContext
    {
    }
}
