/*
 * Gives static access to one text service that is built lazily on first use, and passes every call
 * a fixed culture whose name comes from the string table rather than the current culture.
 * Normalize and Format return the input unchanged when the service returns null.
 */
using System;
using System.Resources;
using System.Globalization;
using App.Strings;
using App.Text;
using App.TextSetup;

namespace App.Localization
{
    public static class TextLocalizer
    {
        static TextLocalizer() { service = new System.Lazy<ITextService>(() => { var builder = new TextServiceBuilder(); builder.AddConfigProvider(); return builder.CreateNode(); }); }

        private static Lazy<ITextService> service;
        private static readonly System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(StringTable.CultureName());
        private static ITextService Service { get { return service.Value; } }

        public static string Normalize(string text) { return Service.Normalize(text, culture) ?? text; }
        public static string Format(string text) { return Service.Format(text, culture) ?? text; }
        public static bool IsValid(string text) { return Service.IsValid(text, culture); }
        public static bool IsAllowed(string text) { return Service.IsAllowed(text, culture); }
    }
}
