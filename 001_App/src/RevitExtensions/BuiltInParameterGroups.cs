/*
 * Maps names to Revit `BuiltInParameterGroup` values by casting fixed negative integers to the
 * enum, so callers can use these property names instead of enum member names. Four more
 * properties, with a year in their names, call `Latest`. `Latest` logs a warning built from
 * `StringTable` texts and the year 2022, then returns -1 cast to the enum. The class holds no
 * state, and every getter is recomputed on each read, so the order of calls does not matter.
 */
using System.Diagnostics.CodeAnalysis;
using Autodesk.Revit.DB;
using Diagnostics;
using Resources;

namespace RevitExtensions
{
    // !!! Merely aggregates revit types
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class BuiltInParameterGroups
    {
        /// <summary>
        /// The digits in each property name are the negated underlying value, as in every property
        /// down to `ParameterGroup5000186`. For example,
        /// `(int)BuiltInParameterGroups.ParameterGroup5000165` evaluates to -5000165.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000165 => (BuiltInParameterGroup)(-5000165);

        /// <summary>
        /// The parentheses around the negative literal are required. Without them, C# parses
        /// `(BuiltInParameterGroup)-5000161` as a subtraction from a parenthesised name rather than
        /// a cast, and it fails to compile.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000161 => (BuiltInParameterGroup)(-5000161);

        public static BuiltInParameterGroup ParameterGroup5000191 => (BuiltInParameterGroup)(-5000191);

        public static BuiltInParameterGroup ParameterGroup5000145 => (BuiltInParameterGroup)(-5000145);

        public static BuiltInParameterGroup ParameterGroup5000192 => (BuiltInParameterGroup)(-5000192);

        public static BuiltInParameterGroup ParameterGroup5000166 => (BuiltInParameterGroup)(-5000166);

        public static BuiltInParameterGroup ParameterGroup5000167 => (BuiltInParameterGroup)(-5000167);

        public static BuiltInParameterGroup ParameterGroup5000176 => (BuiltInParameterGroup)(-5000176);

        /// <summary>
        /// Casting an int to an enum never checks the value, so this getter cannot throw. If the
        /// enum has no member with this number, `Enum.IsDefined` returns false and `ToString()`
        /// yields the digits "-5000119" instead of a member name.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000119 => (BuiltInParameterGroup)(-5000119);

        public static BuiltInParameterGroup ParameterGroup5000103 => (BuiltInParameterGroup)(-5000103);

        public static BuiltInParameterGroup ParameterGroup5000203 => (BuiltInParameterGroup)(-5000203);

        public static BuiltInParameterGroup ParameterGroup5000204 => (BuiltInParameterGroup)(-5000204);

        public static BuiltInParameterGroup ParameterGroup5000218 => (BuiltInParameterGroup)(-5000218);

        public static BuiltInParameterGroup ParameterGroup5000141 => (BuiltInParameterGroup)(-5000141);

        public static BuiltInParameterGroup ParameterGroup5000135 => (BuiltInParameterGroup)(-5000135);

        public static BuiltInParameterGroup ParameterGroup5000134 => (BuiltInParameterGroup)(-5000134);

        public static BuiltInParameterGroup ParameterGroup5000136 => (BuiltInParameterGroup)(-5000136);

        public static BuiltInParameterGroup ParameterGroup5000163 => (BuiltInParameterGroup)(-5000163);

        public static BuiltInParameterGroup ParameterGroup5000164 => (BuiltInParameterGroup)(-5000164);

        public static BuiltInParameterGroup ParameterGroup5000133 => (BuiltInParameterGroup)(-5000133);

        public static BuiltInParameterGroup ParameterGroup5000139 => (BuiltInParameterGroup)(-5000139);

        public static BuiltInParameterGroup ParameterGroup5000138 => (BuiltInParameterGroup)(-5000138);

        public static BuiltInParameterGroup ParameterGroup5000140 => (BuiltInParameterGroup)(-5000140);

        public static BuiltInParameterGroup ParameterGroup5000137 => (BuiltInParameterGroup)(-5000137);

        /// <summary>
        /// These are static properties, not `const` fields, so they cannot appear in `switch` case
        /// labels or attribute arguments. Both of those need compile-time constants, so compare
        /// with `==` or use `if` chains instead.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000175 => (BuiltInParameterGroup)(-5000175);

        public static BuiltInParameterGroup ParameterGroup5000162 => (BuiltInParameterGroup)(-5000162);

        public static BuiltInParameterGroup ParameterGroup5000206 => (BuiltInParameterGroup)(-5000206);

        public static BuiltInParameterGroup ParameterGroup5000130 => (BuiltInParameterGroup)(-5000130);

        public static BuiltInParameterGroup ParameterGroup5000174 => (BuiltInParameterGroup)(-5000174);

        public static BuiltInParameterGroup ParameterGroup5000124 => (BuiltInParameterGroup)(-5000124);

        public static BuiltInParameterGroup ParameterGroup5000125 => (BuiltInParameterGroup)(-5000125);

        public static BuiltInParameterGroup ParameterGroup5000129 => (BuiltInParameterGroup)(-5000129);

        public static BuiltInParameterGroup ParameterGroup5000217 => (BuiltInParameterGroup)(-5000217);

        public static BuiltInParameterGroup ParameterGroup5000221 => (BuiltInParameterGroup)(-5000221);

        public static BuiltInParameterGroup ParameterGroup5000219 => (BuiltInParameterGroup)(-5000219);

        public static BuiltInParameterGroup ParameterGroup5000171 => (BuiltInParameterGroup)(-5000171);

        public static BuiltInParameterGroup ParameterGroup5000169 => (BuiltInParameterGroup)(-5000169);

        public static BuiltInParameterGroup ParameterGroup5000170 => (BuiltInParameterGroup)(-5000170);

        public static BuiltInParameterGroup ParameterGroup5000220 => (BuiltInParameterGroup)(-5000220);

        public static BuiltInParameterGroup ParameterGroup5000210 => (BuiltInParameterGroup)(-5000210);

        public static BuiltInParameterGroup ParameterGroup5000148 => (BuiltInParameterGroup)(-5000148);

        public static BuiltInParameterGroup ParameterGroup5000168 => (BuiltInParameterGroup)(-5000168);

        public static BuiltInParameterGroup ParameterGroup5000172 => (BuiltInParameterGroup)(-5000172);

        public static BuiltInParameterGroup ParameterGroup5000211 => (BuiltInParameterGroup)(-5000211);

        public static BuiltInParameterGroup ParameterGroup5000173 => (BuiltInParameterGroup)(-5000173);

        public static BuiltInParameterGroup ParameterGroup5000226 => (BuiltInParameterGroup)(-5000226);

        /// <summary>
        /// The properties are not sorted by value, and callers reach them only by name. A new group
        /// can therefore go anywhere in the class without changing any other property's result.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000101 => (BuiltInParameterGroup)(-5000101);

        public static BuiltInParameterGroup ParameterGroup5000207 => (BuiltInParameterGroup)(-5000207);

        public static BuiltInParameterGroup ParameterGroup5000104 => (BuiltInParameterGroup)(-5000104);

        public static BuiltInParameterGroup ParameterGroup5000157 => (BuiltInParameterGroup)(-5000157);

        /// <summary>
        /// The values here span -5000227 to -5000100. None of them equals -1, the value `Latest`
        /// returns, so a result from `Latest` never compares equal to any of these properties.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000100 => (BuiltInParameterGroup)(-5000100);

        public static BuiltInParameterGroup ParameterGroup5000131 => (BuiltInParameterGroup)(-5000131);

        public static BuiltInParameterGroup ParameterGroup5000188 => (BuiltInParameterGroup)(-5000188);

        public static BuiltInParameterGroup ParameterGroup5000194 => (BuiltInParameterGroup)(-5000194);

        public static BuiltInParameterGroup ParameterGroup5000159 => (BuiltInParameterGroup)(-5000159);

        public static BuiltInParameterGroup ParameterGroup5000189 => (BuiltInParameterGroup)(-5000189);

        public static BuiltInParameterGroup ParameterGroup5000105 => (BuiltInParameterGroup)(-5000105);

        public static BuiltInParameterGroup ParameterGroup5000113 => (BuiltInParameterGroup)(-5000113);

        public static BuiltInParameterGroup ParameterGroup5000127 => (BuiltInParameterGroup)(-5000127);

        public static BuiltInParameterGroup ParameterGroup5000126 => (BuiltInParameterGroup)(-5000126);

        public static BuiltInParameterGroup ParameterGroup5000212 => (BuiltInParameterGroup)(-5000212);

        public static BuiltInParameterGroup ParameterGroup5000193 => (BuiltInParameterGroup)(-5000193);

        public static BuiltInParameterGroup ParameterGroup5000187 => (BuiltInParameterGroup)(-5000187);

        public static BuiltInParameterGroup ParameterGroup5000120 => (BuiltInParameterGroup)(-5000120);

        public static BuiltInParameterGroup ParameterGroup5000158 => (BuiltInParameterGroup)(-5000158);

        public static BuiltInParameterGroup ParameterGroup5000114 => (BuiltInParameterGroup)(-5000114);

        public static BuiltInParameterGroup ParameterGroup5000111 => (BuiltInParameterGroup)(-5000111);

        public static BuiltInParameterGroup ParameterGroup5000213 => (BuiltInParameterGroup)(-5000213);

        public static BuiltInParameterGroup ParameterGroup5000154 => (BuiltInParameterGroup)(-5000154);

        public static BuiltInParameterGroup ParameterGroup5000155 => (BuiltInParameterGroup)(-5000155);

        public static BuiltInParameterGroup ParameterGroup5000156 => (BuiltInParameterGroup)(-5000156);

        public static BuiltInParameterGroup ParameterGroup5000178 => (BuiltInParameterGroup)(-5000178);

        public static BuiltInParameterGroup ParameterGroup5000179 => (BuiltInParameterGroup)(-5000179);

        public static BuiltInParameterGroup ParameterGroup5000177 => (BuiltInParameterGroup)(-5000177);

        public static BuiltInParameterGroup ParameterGroup5000199 => (BuiltInParameterGroup)(-5000199);

        public static BuiltInParameterGroup ParameterGroup5000181 => (BuiltInParameterGroup)(-5000181);

        public static BuiltInParameterGroup ParameterGroup5000180 => (BuiltInParameterGroup)(-5000180);

        public static BuiltInParameterGroup ParameterGroup5000182 => (BuiltInParameterGroup)(-5000182);

        public static BuiltInParameterGroup ParameterGroup5000183 => (BuiltInParameterGroup)(-5000183);

        public static BuiltInParameterGroup ParameterGroup5000184 => (BuiltInParameterGroup)(-5000184);

        public static BuiltInParameterGroup ParameterGroup5000144 => (BuiltInParameterGroup)(-5000144);

        public static BuiltInParameterGroup ParameterGroup5000143 => (BuiltInParameterGroup)(-5000143);

        public static BuiltInParameterGroup ParameterGroup5000208 => (BuiltInParameterGroup)(-5000208);

        public static BuiltInParameterGroup ParameterGroup5000216 => (BuiltInParameterGroup)(-5000216);

        public static BuiltInParameterGroup ParameterGroup5000147 => (BuiltInParameterGroup)(-5000147);

        /// <summary>
        /// This is the largest magnitude in the list. A new group below -5000227 or above -5000100
        /// needs only another line in the same pattern, with the name digits matching the negated
        /// value.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000227 => (BuiltInParameterGroup)(-5000227);

        public static BuiltInParameterGroup ParameterGroup5000214 => (BuiltInParameterGroup)(-5000214);

        public static BuiltInParameterGroup ParameterGroup5000205 => (BuiltInParameterGroup)(-5000205);

        public static BuiltInParameterGroup ParameterGroup5000160 => (BuiltInParameterGroup)(-5000160);

        public static BuiltInParameterGroup ParameterGroup5000195 => (BuiltInParameterGroup)(-5000195);

        public static BuiltInParameterGroup ParameterGroup5000108 => (BuiltInParameterGroup)(-5000108);

        public static BuiltInParameterGroup ParameterGroup5000196 => (BuiltInParameterGroup)(-5000196);

        public static BuiltInParameterGroup ParameterGroup5000200 => (BuiltInParameterGroup)(-5000200);

        public static BuiltInParameterGroup ParameterGroup5000201 => (BuiltInParameterGroup)(-5000201);

        public static BuiltInParameterGroup ParameterGroup5000197 => (BuiltInParameterGroup)(-5000197);

        public static BuiltInParameterGroup ParameterGroup5000109 => (BuiltInParameterGroup)(-5000109);

        public static BuiltInParameterGroup ParameterGroup5000202 => (BuiltInParameterGroup)(-5000202);

        public static BuiltInParameterGroup ParameterGroup5000107 => (BuiltInParameterGroup)(-5000107);

        public static BuiltInParameterGroup ParameterGroup5000112 => (BuiltInParameterGroup)(-5000112);

        public static BuiltInParameterGroup ParameterGroup5000128 => (BuiltInParameterGroup)(-5000128);

        public static BuiltInParameterGroup ParameterGroup5000225 => (BuiltInParameterGroup)(-5000225);

        public static BuiltInParameterGroup ParameterGroup5000185 => (BuiltInParameterGroup)(-5000185);

        public static BuiltInParameterGroup ParameterGroup5000190 => (BuiltInParameterGroup)(-5000190);

        public static BuiltInParameterGroup ParameterGroup5000123 => (BuiltInParameterGroup)(-5000123);

        public static BuiltInParameterGroup ParameterGroup5000149 => (BuiltInParameterGroup)(-5000149);

        public static BuiltInParameterGroup ParameterGroup5000146 => (BuiltInParameterGroup)(-5000146);

        public static BuiltInParameterGroup ParameterGroup5000153 => (BuiltInParameterGroup)(-5000153);

        public static BuiltInParameterGroup ParameterGroup5000151 => (BuiltInParameterGroup)(-5000151);

        public static BuiltInParameterGroup ParameterGroup5000152 => (BuiltInParameterGroup)(-5000152);

        public static BuiltInParameterGroup ParameterGroup5000150 => (BuiltInParameterGroup)(-5000150);

        public static BuiltInParameterGroup ParameterGroup5000106 => (BuiltInParameterGroup)(-5000106);

        public static BuiltInParameterGroup ParameterGroup5000122 => (BuiltInParameterGroup)(-5000122);

        public static BuiltInParameterGroup ParameterGroup5000121 => (BuiltInParameterGroup)(-5000121);

        /// <summary>
        /// Equality between two of these values, or against a group read from a parameter, compares
        /// the underlying ints. Two properties with the same number would therefore be
        /// indistinguishable.
        /// </summary>
        public static BuiltInParameterGroup ParameterGroup5000186 => (BuiltInParameterGroup)(-5000186);

        /// <summary>
        /// Each read calls `Latest` again, so each access emits a new warning. A caller that reads
        /// this inside a loop logs once per iteration, so read it once into a local if that
        /// matters.
        /// </summary>
        public static BuiltInParameterGroup NameGroup2022 => Latest(StringTable.NameGroupText(), 2022);

        /// <summary>
        /// This differs from `NameGroup2022` only in the `StringTable` text passed to `Latest`. The
        /// returned value is the same -1, so these four properties compare equal to each other and
        /// cannot be told apart by value.
        /// </summary>
        public static BuiltInParameterGroup LabelGroup2022 => Latest(StringTable.LabelGroupText(), 2022);

        /// <summary>
        /// The year argument is fixed at 2022 for all four properties. Changing it here alters only
        /// the wording of the logged warning, not the enum value returned.
        /// </summary>
        public static BuiltInParameterGroup TitleGroup2022 => Latest(StringTable.TitleGroupText(), 2022);

        /// <summary>
        /// The same path as the three properties above: a `StringTable` lookup for the name, one
        /// warning through `Logger`, then -1 cast to the enum.
        /// </summary>
        public static BuiltInParameterGroup TextGroup2022 => Latest(StringTable.TextGroupText(), 2022);

        /// <summary>
        /// `name` and `year` serve only to build the warning text; the return value does not depend
        /// on either. The method is private, so only the four year-named properties above reach it.
        /// </summary>
        private static BuiltInParameterGroup Latest(string name, int year)
        {
            // `string.Format` fills placeholder {0} with `name` and {1} with `year`. The int is
            // formatted with the current culture's general format, so 2022 prints as "2022". If
            // the format text from `StringTable` refers to an index above {1}, `string.Format`
            // throws `FormatException` before anything is logged or returned.
            Logger.Warn(string.Format(StringTable.MissingGroupFormat(), name, year));
            // As with the other casts, the parentheses let `-1` be read as an operand of the cast
            // rather than a subtraction. The resulting enum value sits outside the
            // -50001xx/-50002xx numbers used above.
            return (BuiltInParameterGroup) (-1);
        }
    }
}
