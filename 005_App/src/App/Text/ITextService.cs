/*
 * Disposable text service contract whose five operations (validity and allowance checks,
 * normalization, formatting and replacement) each come in a default form and a form that takes an
 * explicit CultureInfo.
 */
using System;
using System.Globalization;
using Autodesk.Revit;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;
using System.Windows;


namespace App.Text
{
    public interface ITextService : IDisposable
    {
        /// <summary>
        /// These are the same five operations as ICultureScope, which instead fixes one culture
        /// through its Culture property.
        /// </summary>
        bool IsValid( string key );
        /// <summary>
        /// The one-argument overloads take no culture, so the implementation chooses which culture
        /// they use.
        /// </summary>
        bool IsValid( string key, CultureInfo cultureInfo );

        bool IsAllowed( string key );
        bool IsAllowed( string key, CultureInfo cultureInfo );

        string Normalize( string key );
        string Normalize( string key, CultureInfo cultureInfo );

        string Format( string key );
        string Format( string key, CultureInfo cultureInfo );

        /// <summary>
        /// Replace is the only operation that returns nothing and takes a value alongside the key.
        /// </summary>
        void Replace( string key, string value );
        void Replace( string key, string value, CultureInfo cultureInfo );
    }
}
