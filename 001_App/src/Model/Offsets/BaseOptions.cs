/*
 * BaseOptions is an option set with no members of its own. It only brings together the EntityBase
 * base and the IOptionSet, IEntity and IRecord interfaces.
 */
using System.Windows;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Diagnostics.Eventing.Reader;
using System.Drawing.Drawing2D;

using Autodesk.Revit.DB.Events;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Autodesk.Revit.DB.Visual;

namespace Model.Offsets
{
    public class BaseOptions : App.Contracts3.EntityBase, IOptionSet, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
    }
}
