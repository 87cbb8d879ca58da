/*
 * Plain data types for the license code: a validation pair, the five hardware identifiers with
 * their JSON field names, and the text and status of an HTTP reply. None of them has behavior
 * beyond storing values.
 */
namespace App.Models2
{
    using System.DirectoryServices.ActiveDirectory;
    using System.Dynamic;
    using System.Drawing;
    using System.Management;
    using System.Net;
    using System.Net.Mail;
    using System.Net.NetworkInformation;
    using System.Security.Principal;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using System.Windows.Media;
    using Autodesk.Revit.ApplicationServices;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.Exceptions;

    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Architecture;
    using Autodesk.Revit.DB.Electrical;
    using Autodesk.Revit.DB.ExtensibleStorage;
    using Autodesk.Revit.DB.IFC;
    using Autodesk.Revit.DB.Analysis;
    using Autodesk.Revit.DB.Lighting;
    using Autodesk.Revit.DB.Mechanical;
    using Autodesk.Revit.DB.Plumbing;
    using Autodesk.Revit.DB.Structure;
    using Autodesk.Revit.DB.Structure.StructuralSections;

    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Events;
    using Autodesk.Revit.UI.Selection;

    using Microsoft.Win32;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Newtonsoft.Json.Serialization;
    using System.Runtime.CompilerServices;
    using System.IO.Compression;


    using WinForms = System.Windows.Forms;
    using Color = System.Windows.Media.Color;
    using Point = System.Drawing.Point;

    // Product licencses
    public class LicenseInfo
    {
        public global::Model.Phases.PhaseKind Validation { get; set; }
        /// <summary>
        /// Status is nullable and stays null until something assigns it, so readers must handle a
        /// missing status.
        /// </summary>
        public LicManager.Data.Enums.LicenseStatus? Status { get; set; } = null;
    }
    public class HardwareIds
    {
        /// <summary>
        /// JsonProperty fixes the wire names independently of the C# names, so renaming a property
        /// does not change the JSON. VideoId, for example, is serialized as vidId.
        /// </summary>
        [JsonProperty("cpuId")]
        public string CpuId { get; set; }
        [JsonProperty("biosId")]
        public string BiosId { get; set; }
        [JsonProperty("vidId")]
        public string VideoId { get; set; }
        [JsonProperty("diskId")]
        public string DiskId { get; set; }
        [JsonProperty("boardId")]
        public string BoardId { get; set; }
    }
    /// <summary>
    /// RequestWithRetries produces this. On success it carries the reply text and status, and after
    /// all attempts fail it carries the default response text with RequestTimeout.
    /// </summary>
    public class ApiResponse
    {
        public string Body { get; set; }
        public HttpStatusCode StatusCode { get; set; }
        public ApiResponse(string body, HttpStatusCode statusCode)
        {
            Body = body;
            StatusCode = statusCode;
        }
    }
}
