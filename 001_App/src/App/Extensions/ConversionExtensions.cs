/*
 * Extension helpers that convert angles between degrees and radians and remove repeated characters
 * from a string, keeping the first occurrence of each. Each method works only on its argument and
 * shares no state.
 */
namespace App.Extensions
{
    using System;
    using System.Collections.Generic;
    using System.DirectoryServices.ActiveDirectory;
    using System.Dynamic;
    using System.Drawing;
    using System.Linq;
    using System.Management;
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
    using System.IO.Compression;
    using System.Windows.Media.Media3D;
    using Color = System.Windows.Media.Color;
    using Point = System.Drawing.Point;

    public static class ConversionExtensions
    {
        /// <summary>
        /// Multiplies by 180/π, so π/2 gives 90.
        /// </summary>
        public static double ToDegrees(this double angle) => angle * (180D / Math.PI);
        /// <summary>
        /// This is the inverse of ToDegrees, so 180 gives π, about 3.14159.
        /// </summary>
        public static double ToRadians(this double angle) => angle * (Math.PI / 180D);
        public static string RemoveDuplicateChars(this string text)
        {
            //remove duplicate string characters

            var seen = new HashSet<char>();
            // A null text throws here on ToCharArray. The loop compacts the array in place:
            // newIndex trails i and marks where the next first-seen character goes. For "banana"
            // it writes b, a and n and returns "ban". Comparison is case-sensitive, so "Aa" is
            // kept whole.
            var chars = text.ToCharArray();
            int newIndex = 0;
            for (int i = 0; i < chars.Length; i++)
            {
                var c = chars[i];
                if (!seen.Contains(c))
                {
                    seen.Add(c);
                    chars[newIndex++] = c;
                }
            }
            // Only the compacted prefix of newIndex characters is returned, and an empty input
            // gives an empty string.
            return new string(chars, 0, newIndex);
        }
    }
}
