/*
 * Disposable contract that checks, normalizes, formats and replaces string keys against one
 * CultureInfo.
 */
using System;
using System.Globalization;
using System.Windows;


namespace App.Cultures
{
    public interface ICultureScope : IDisposable
    {
        bool IsValid( string key );
        bool IsAllowed( string key );

        string Normalize( string key );
        string Format( string key );

        void Replace( string key, string value );
        /// <summary>
        /// Culture is get-only, so the culture cannot be switched through this interface.
        /// </summary>
        CultureInfo Culture
        {
            get;
        }
    }
}
