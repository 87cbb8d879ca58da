/*
 * Repairs a proposed worksheet name until the workbook would accept it. GetStatus runs its checks
 * in a fixed order and reports the first that fails: uniqueness, then blank, reserved, invalid
 * characters, edge quote and length. Fix applies the single repair for that status, and the loop
 * checks the result again. A repair that creates a new problem, such as a timestamp prefix pushing
 * the name past 31 characters, is therefore caught on the next pass. The original and final names
 * are logged only when they differ.
 */
using App.Strings;
using Core;
using AssemblyHooks;
using static App.Strings.StringTable;

namespace Categories
{
    public class SheetNameSanitizer
    {
        public static string SanitizeSheetName(string name, ClosedXML.Excel.IXLWorkbook workbook)
        {
            var sanitized = name;
            var status = GetStatus(sanitized, workbook);
            // Each pass fixes one problem, and the loop ends only once GetStatus returns cl.
            while (status != SheetNameStatus.cl)
            {
                sanitized = Fix(sanitized, status);
                status = GetStatus(sanitized, workbook);
            }

            if (sanitized != name) Logger.RecordNote(CachedString555() + name + CachedString556() + sanitized + Text168());

            return sanitized;
        }
        static SheetNameStatus GetStatus(string name, ClosedXML.Excel.IXLWorkbook workbook)
        {
            // Uniqueness is tested before blankness, so an empty name that a sheet already uses
            // gets the duplicate fix first.
            if (!IsUnique(name, workbook)) return SheetNameStatus.cj;
            if (string.IsNullOrWhiteSpace(name)) return SheetNameStatus.cJ;
            if (!IsNotReserved(name)) return SheetNameStatus.cL;
            if (!HasNoInvalidChars(name)) return SheetNameStatus.cK;
            if (!HasNoEdgeQuote(name)) return SheetNameStatus.ci;
            if (!IsShortEnough(name)) return SheetNameStatus.ck;
            return SheetNameStatus.cl;
        }
        static bool IsUnique(string name, ClosedXML.Excel.IXLWorkbook workbook) => !workbook.Worksheets.Contains(name);
        /// <summary>
        /// The name is lowercased before it is compared with the single reserved entry, so the
        /// check ignores case.
        /// </summary>
        static bool IsNotReserved(string name) => !new System.Collections.Generic.List<string> { CachedString557() }.Contains(name.ToLower());
        static bool HasNoInvalidChars(string name) => !new System.Text.RegularExpressions.Regex(CachedString558()).IsMatch(name);
        static bool HasNoEdgeQuote(string name) => !name.StartsWith(CachedString559()) && !name.EndsWith(CachedString559());
        /// <summary>
        /// A name of exactly 31 characters passes; 32 or more goes to Shorten.
        /// </summary>
        static bool IsShortEnough(string name) => name.Length <= 31;
        static string Fix(string name, SheetNameStatus status) => status switch
        {
            SheetNameStatus.cL => FixReserved(name),
            SheetNameStatus.cJ => FixEmpty(),
            SheetNameStatus.cj => FixDuplicate(name),
            SheetNameStatus.ci => TrimQuotes(name),
            SheetNameStatus.cK => RemoveInvalidChars(name),
            SheetNameStatus.ck => Shorten(name),
            _ => name,
        };
        static string FixReserved(string name) => CachedString560() + name;
        static string FixEmpty() => CachedString561() + System.DateTime.Now.ToString(CachedString562());
        /// <summary>
        /// A duplicate gets a timestamp and Text3 placed in front of it, so a later pass may still
        /// need to shorten the result.
        /// </summary>
        static string FixDuplicate(string name) => System.DateTime.Now.ToString(CachedString563()) + Text3() + name;
        /// <summary>
        /// Drops one character from whichever end holds the quote text; if more quotes remain, the
        /// next pass trims again.
        /// </summary>
        static string TrimQuotes(string name)
        {
            if (name.StartsWith(CachedString559()))
            {
                name = name.Substring(1);
            }
            if (name.EndsWith(CachedString559()))
            {
                name = name.Substring(0, name.Length - 1);
            }
            return name;
        }
        static string RemoveInvalidChars(string name)
        {
            // Strips every occurrence of each of the seven listed characters.
            new System.Collections.Generic.List<char> { '[', '/', '?', ']', '*', ':', '\\' }.ForEach(character => name = name.Replace(character + "", string.Empty));

            return name;
        }
        static string Shorten(string name)
        {
            // If the name contains any of Text0, Text216, Text3 or Text291, spaces, hyphens,
            // underscores and commas are removed instead of cutting, and the loop rechecks the
            // length. Otherwise the first 31 characters are kept, which always satisfies
            // IsShortEnough.
            if (!(!name.Contains(Text0()) && !name.Contains(Text216()) && !name.Contains(Text3())) || name.Contains(Text291()))
            {
                new System.Collections.Generic.List<char> { ' ', '-', '_', ',' }.ForEach(character => name = name.Replace(character + "", string.Empty));

                return name;
            }
            return name.Substring(0, 31);
        }
    }
}
