/*
 * Extends double with unit conversions for mass, molality, torque per length and pressure, and
 * hands all arithmetic to UnitsNet's UnitConverter.Convert. Each fixed-pair method converts one
 * way between two hard-coded units, and each has a matching reverse method. The FromObject and
 * ToObject methods take the other unit as an object and resolve it with a private Parse…Unit
 * helper that returns a nullable UnitsNet enum. They then convert against a fixed base unit:
 * MolePerGram, NewtonMeterPerMeter or Pascal. On a NaN or infinite value, or a unit that does not
 * resolve, they log an error through Logger and return NaN instead of throwing. The parse helpers
 * first try to turn a string into the project's own name enum, then map that enum case by case
 * onto the UnitsNet enum, and give null when no case matches.
 */
using System;
using UnitsNet.Units;
using UnitsNet;
using Diagnostics2;
using Contouring.Text;
using UnitNameEnums;

namespace UnitConversion
{
    public static partial class UnitConversionExtensions
    {
        #region Mass
        /// <summary>
        /// Resolves a mass unit from an object. A string is first tried as a MassUnitName name; if
        /// that fails, it is lowercased and compared with StringTable keys. An enum value is mapped
        /// through the switch below. Returns null for null input or no match, so callers must check
        /// for a value before using it.
        /// </summary>
        private static MassUnit? ParseMassUnit( object value )
        {
            // check invalid inputs
            if( value == null || value.ToString() == null ) return default( MassUnit? );

            // update to 'MassUnitName' from 'string'
            if( value.GetType() == typeof( string ) )
            {
                // Enum.TryParse here is case-sensitive and also accepts numeric text. So
                // "Kilogram" becomes the enum and "kilogram" takes the key path below. A number
                // such as "99" becomes an undefined enum value that no case matches, which gives
                // null.
                if( Enum.TryParse<MassUnitName>( value.ToString(), out var result ) ) value = result;
                else value = value.ToString().ToLower();
            }

            // sort cases
            if( value is string text )
            {
                // Only text that failed enum parsing reaches these checks, and it is already
                // lowercased, so a key matches only when it equals the lowercased input exactly.
                if( text == StringTable.GetGramKey() ) return MassUnit.Gram;
                // Kilogram is the only unit here with two accepted keys, a full one and a short
                // one.
                if( text == StringTable.GetKilogramKey() || text == StringTable.GetKilogramShortKey() ) return MassUnit.Kilogram;
                if( text == StringTable.GetMilligramKey() ) return MassUnit.Milligram;
                if( text == StringTable.GetOunceKey() ) return MassUnit.Ounce;
                if( text == StringTable.GetPoundKey() ) return MassUnit.Pound;
                if( text == StringTable.GetTonneKey() ) return MassUnit.Tonne;
                // Long tons and short tons have no text key, so they resolve only from an enum
                // name or an enum value. Unknown text returns null here and never reaches the
                // switch.
                return default;
            }

            // Reached by an enum parsed from text or by a MassUnitName passed in directly. Any
            // other object type, such as a boxed int, matches no case and falls through to the
            // null return.
            switch( value )
            {
                case MassUnitName.Gram: return MassUnit.Gram;

                case MassUnitName.Kilogram: return MassUnit.Kilogram;

                case MassUnitName.Milligram: return MassUnit.Milligram;

                case MassUnitName.LongTon: return MassUnit.LongTon;

                case MassUnitName.Ounce: return MassUnit.Ounce;

                case MassUnitName.Pound: return MassUnit.Pound;

                case MassUnitName.ShortTon: return MassUnit.ShortTon;

                case MassUnitName.Tonne: return MassUnit.Tonne;
            }

            // failed
            return default;
        }

        /// <summary>
        /// a.KilogramsToPounds()
        /// </summary>
        public static double ConvertMass8To19( this double a ) => UnitConverter.Convert( a, MassUnit.Kilogram, MassUnit.Pound );

        /// <summary>
        /// a.PoundsToKilograms()
        /// </summary>
        public static double ConvertMass19To8( this double a ) => UnitConverter.Convert( a, MassUnit.Pound, MassUnit.Kilogram );

        /// <summary>
        /// a.KilogramsToShortTons()
        /// </summary>
        public static double ConvertMass8To21( this double a ) => UnitConverter.Convert( a, MassUnit.Kilogram, MassUnit.ShortTon );

        /// <summary>
        /// a.ShortTonsToKilograms()
        /// </summary>
        public static double ConvertMass21To8( this double a ) => UnitConverter.Convert( a, MassUnit.ShortTon, MassUnit.Kilogram );
        #endregion 

        #region Molality
        /// <summary>
        /// a.MolesPerGramToMolesPerKilogram()
        /// </summary>
        public static double ConvertMolality1To2( this double a ) => UnitConverter.Convert( a, MolalityUnit.MolePerGram, MolalityUnit.MolePerKilogram );

        /// <summary>
        /// a.MolesPerKilogramToMolesPerGram()
        /// </summary>
        public static double ConvertMolality2To1( this double a ) => UnitConverter.Convert( a, MolalityUnit.MolePerKilogram, MolalityUnit.MolePerGram );

        /// <summary>
        /// Treats a as being in the unit named by b and returns it in moles per gram, since Convert
        /// gets the parsed unit as its source and MolePerGram as its target. For example, 1000 with
        /// b = MolePerKilogram gives 1.
        /// </summary>
        public static double ConvertMolalityFromObject( this double a, object b )
        {
            // Rejects NaN and infinities before any parsing; it logs and returns NaN, so bad
            // values carry on as NaN instead of throwing.
            if( double.IsNaN( a ) || double.IsInfinity( a ) ) { Logger.LogError( StringTable.GetInvalidValueMessage() ); return double.NaN; }
            var input = a;
            var from = MolalityUnit.MolePerGram;
            var to = ParseMolalityUnit( b );
            // The argument order (to, from) is what makes this the inverse of
            // ConvertMolalityToObject; swapping the two would reverse the direction of the
            // conversion.
            if( to != null ) return UnitConverter.Convert( input, to.Value, from );
            // Reached when b is null or does not resolve to one of the three molality units the
            // parser knows.
            Logger.LogError( StringTable.GetUnknownUnitMessage() );
            return double.NaN;
        }
        /// <summary>
        /// Treats a as moles per gram and returns it in the unit named by b. For example, 1 with b
        /// = MolePerKilogram gives 1000, which is the reverse of ConvertMolalityFromObject.
        /// </summary>
        public static double ConvertMolalityToObject( this double a, object b )
        {
            // Same guard as the From variant, except that it logs the invalid-input message rather
            // than the invalid-value message.
            if( double.IsNaN( a ) || double.IsInfinity( a ) ) { Logger.LogError( StringTable.GetInvalidInputMessage() ); return double.NaN; }
            var input = a;
            var from = MolalityUnit.MolePerGram;
            var to = ParseMolalityUnit( b );
            // Here the fixed base unit is the source and the parsed unit the target, the opposite
            // of the From variant.
            if( to != null ) return UnitConverter.Convert( input, from, to.Value );
            Logger.LogError( StringTable.GetUnknownUnitMessage() );
            return double.NaN;
        }
        /// <summary>
        /// Maps an object to a UnitsNet molality unit by way of MolalityUnitCode. Only the three
        /// listed codes resolve; null, other object types and unmatched text all give null.
        /// </summary>
        private static MolalityUnit? ParseMolalityUnit( object value )
        {
            // check invalid inputs
            if( value == null || value.ToString() == null ) return default( MolalityUnit? );

            // update to 'MolalityUnitCode' from 'string'
            if( value.GetType() == typeof( string ) )
            {
                // Text that fails this case-sensitive parse is lowercased, but only
                // MolalityUnitCode values are handled below, so such text always ends in a null
                // result.
                if( Enum.TryParse<MolalityUnitCode>( value.ToString(), out var result ) ) value = result;
                else value = value.ToString().ToLower();
            }

            // sort cases
            if( value is MolalityUnitCode unitName )
            {
                // A code outside these three cases, such as one produced from numeric text, skips
                // every branch and reaches the null return.
                switch( unitName )
                {
                    case MolalityUnitCode.MillimolePerKilogram: return MolalityUnit.MillimolePerKilogram;
                    case MolalityUnitCode.MolePerGram: return MolalityUnit.MolePerGram;
                    case MolalityUnitCode.MolePerKilogram: return MolalityUnit.MolePerKilogram;
                }
            }

            // failed
            return default;
        }

        /// <summary>
        /// a.MolesPerGramToMillimolesPerKilogram()
        /// </summary>
        public static double ConvertMolality1To4( this double a ) => UnitConverter.Convert( a, MolalityUnit.MolePerGram, MolalityUnit.MillimolePerKilogram );

        /// <summary>
        /// a.MillimolesPerKilogramToMolesPerGram()
        /// </summary>
        public static double ConvertMolality4To1( this double a ) => UnitConverter.Convert( a, MolalityUnit.MillimolePerKilogram, MolalityUnit.MolePerGram );
        #endregion

        #region TorquePerLength
        /// <summary>
        /// Each pair of lines in this group converts NewtonMeterPerMeter to another unit and back
        /// again, so calling one and then the other returns the input, up to floating-point
        /// rounding.
        /// </summary>
        public static double ConvertTorquePerLength15To2( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.KilogramForceMeterPerMeter );
        public static double ConvertTorquePerLength2To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.KilogramForceMeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter );

        /// <summary>
        /// One kilonewton meter per meter equals 1000 newton meters per meter, so 2500 becomes 2.5
        /// here and the next line turns 2.5 back into 2500.
        /// </summary>
        public static double ConvertTorquePerLength15To5( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.KilonewtonMeterPerMeter );
        public static double ConvertTorquePerLength5To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.KilonewtonMeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter );

        /// <summary>
        /// Mixes metric and imperial units, so the factor is not a power of ten and a round trip
        /// can differ from the input in its last digits.
        /// </summary>
        public static double ConvertTorquePerLength15To7( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.KilopoundForceFootPerFoot );
        public static double ConvertTorquePerLength7To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.KilopoundForceFootPerFoot, TorquePerLengthUnit.NewtonMeterPerMeter );

        /// <summary>
        /// Treats a as being in the unit named by b and returns it in newton meters per meter. For
        /// example, 2.5 with b = KilonewtonMeterPerMeter gives 2500.
        /// </summary>
        public static double ConvertTorquePerLengthFromObject( this double a, object b )
        {
            // Guards against NaN and infinities, logging and returning NaN before b is looked at.
            if( double.IsNaN( a ) || double.IsInfinity( a ) ) { Logger.LogError( StringTable.GetInvalidValueMessage() ); return double.NaN; }
            var input = a;
            var from = TorquePerLengthUnit.NewtonMeterPerMeter;
            var to = ParseTorquePerLengthUnit( b );
            // Source is the parsed unit and target the fixed base, which makes this the inverse of
            // ConvertTorquePerLengthToObject.
            if( to != null ) return UnitConverter.Convert( input, to.Value, from );
            // Reached when b is null or resolves to none of the torque-per-length names.
            Logger.LogError( StringTable.GetUnknownUnitMessage() );
            return double.NaN;
        }
        /// <summary>
        /// Treats a as newton meters per meter and returns it in the unit named by b. For example,
        /// 2500 with b = KilonewtonMeterPerMeter gives 2.5.
        /// </summary>
        public static double ConvertTorquePerLengthToObject( this double a, object b )
        {
            if( double.IsNaN( a ) || double.IsInfinity( a ) ) { Logger.LogError( StringTable.GetInvalidValueMessage() ); return double.NaN; }
            var input = a;
            var from = TorquePerLengthUnit.NewtonMeterPerMeter;
            var to = ParseTorquePerLengthUnit( b );
            // A null result from the parser skips the conversion and takes the logging path below.
            if( to != null ) return UnitConverter.Convert( input, from, to.Value );
            Logger.LogError( StringTable.GetUnknownUnitMessage() );
            return double.NaN;
        }
        /// <summary>
        /// Maps an object to a UnitsNet torque-per-length unit through TorquePerLengthUnitName.
        /// Each of the twenty-one cases maps a name to the UnitsNet unit with the same name, and
        /// anything else gives null.
        /// </summary>
        private static TorquePerLengthUnit? ParseTorquePerLengthUnit( object value )
        {
            // check invalid inputs
            if( value == null || value.ToString() == null ) return default( TorquePerLengthUnit? );

            // update to 'TorquePerLengthUnitName' from 'string'
            if( value.GetType() == typeof( string ) )
            {
                // The parse is case-sensitive. The lowercased fallback can never match, because
                // only enum values are handled below, so text other than an exact name gives null.
                if( Enum.TryParse<TorquePerLengthUnitName>( value.ToString(), out var result ) ) value = result;
                else value = value.ToString().ToLower();
            }

            // sort cases
            if( value is TorquePerLengthUnitName unitName )
            {
                // An undefined value, such as one parsed from numeric text, matches no case and
                // falls to the null return.
                switch( unitName )
                {
                    case TorquePerLengthUnitName.KilogramForceCentimeterPerMeter: return TorquePerLengthUnit.KilogramForceCentimeterPerMeter;
                    case TorquePerLengthUnitName.KilogramForceMeterPerMeter: return TorquePerLengthUnit.KilogramForceMeterPerMeter;
                    case TorquePerLengthUnitName.KilogramForceMillimeterPerMeter: return TorquePerLengthUnit.KilogramForceMillimeterPerMeter;
                    case TorquePerLengthUnitName.KilonewtonCentimeterPerMeter: return TorquePerLengthUnit.KilonewtonCentimeterPerMeter;
                    case TorquePerLengthUnitName.KilonewtonMeterPerMeter: return TorquePerLengthUnit.KilonewtonMeterPerMeter;
                    case TorquePerLengthUnitName.KilonewtonMillimeterPerMeter: return TorquePerLengthUnit.KilonewtonMillimeterPerMeter;
                    case TorquePerLengthUnitName.KilopoundForceFootPerFoot: return TorquePerLengthUnit.KilopoundForceFootPerFoot;
                    case TorquePerLengthUnitName.KilopoundForceInchPerFoot: return TorquePerLengthUnit.KilopoundForceInchPerFoot;
                    case TorquePerLengthUnitName.MeganewtonCentimeterPerMeter: return TorquePerLengthUnit.MeganewtonCentimeterPerMeter;
                    case TorquePerLengthUnitName.MeganewtonMeterPerMeter: return TorquePerLengthUnit.MeganewtonMeterPerMeter;
                    case TorquePerLengthUnitName.MeganewtonMillimeterPerMeter: return TorquePerLengthUnit.MeganewtonMillimeterPerMeter;
                    case TorquePerLengthUnitName.MegapoundForceFootPerFoot: return TorquePerLengthUnit.MegapoundForceFootPerFoot;
                    case TorquePerLengthUnitName.MegapoundForceInchPerFoot: return TorquePerLengthUnit.MegapoundForceInchPerFoot;
                    case TorquePerLengthUnitName.NewtonCentimeterPerMeter: return TorquePerLengthUnit.NewtonCentimeterPerMeter;
                    case TorquePerLengthUnitName.NewtonMeterPerMeter: return TorquePerLengthUnit.NewtonMeterPerMeter;
                    case TorquePerLengthUnitName.NewtonMillimeterPerMeter: return TorquePerLengthUnit.NewtonMillimeterPerMeter;
                    case TorquePerLengthUnitName.PoundForceFootPerFoot: return TorquePerLengthUnit.PoundForceFootPerFoot;
                    case TorquePerLengthUnitName.PoundForceInchPerFoot: return TorquePerLengthUnit.PoundForceInchPerFoot;
                    case TorquePerLengthUnitName.TonneForceCentimeterPerMeter: return TorquePerLengthUnit.TonneForceCentimeterPerMeter;
                    case TorquePerLengthUnitName.TonneForceMeterPerMeter: return TorquePerLengthUnit.TonneForceMeterPerMeter;
                    case TorquePerLengthUnitName.TonneForceMillimeterPerMeter: return TorquePerLengthUnit.TonneForceMillimeterPerMeter;
                }
            }

            // failed
            return default;
        }

        /// <summary>
        /// a.NewtonMetersPerMeterToNewtonCentimetersPerMeter()
        /// </summary>
        public static double ConvertTorquePerLength15To14( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.NewtonCentimeterPerMeter );
        /// <summary>
        /// a.NewtonCentimetersPerMeterToNewtonMetersPerMeter()
        /// </summary>
        public static double ConvertTorquePerLength14To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonCentimeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter );

        /// <summary>
        /// One newton meter per meter equals 1000 newton millimeters per meter, so 1.5 becomes 1500
        /// here and the next line turns it back into 1.5.
        /// </summary>
        public static double ConvertTorquePerLength15To16( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.NewtonMillimeterPerMeter );
        public static double ConvertTorquePerLength16To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMillimeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter );

        /// <summary>
        /// a.NewtonMetersPerMeterToPoundForceFeetPerFoot()
        /// </summary>
        public static double ConvertTorquePerLength15To17( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.PoundForceFootPerFoot );
        /// <summary>
        /// a.PoundForceFeetPerFootToNewtonMetersPerMeter()
        /// </summary>
        public static double ConvertTorquePerLength17To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.PoundForceFootPerFoot, TorquePerLengthUnit.NewtonMeterPerMeter );

        /// <summary>
        /// a.NewtonMetersPerMeterToTonneForceMetersPerMeter()
        /// </summary>
        public static double ConvertTorquePerLength15To20( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.NewtonMeterPerMeter, TorquePerLengthUnit.TonneForceMeterPerMeter );
        /// <summary>
        /// a.TonneForceMetersPerMeterToNewtonMetersPerMeter()
        /// </summary>
        public static double ConvertTorquePerLength20To15( this double a ) => UnitConverter.Convert( a, TorquePerLengthUnit.TonneForceMeterPerMeter, TorquePerLengthUnit.NewtonMeterPerMeter );
        #endregion

        #region Pressure
        /// <summary>
        /// a.PascalToAtmospheres()
        /// </summary>
        public static double ConvertPressure38To1( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.Atmosphere );

        /// <summary>
        /// a.AtmospheresToPascal()
        /// </summary>
        public static double ConvertPressure1To38( this double a ) => UnitConverter.Convert( a, PressureUnit.Atmosphere, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToBar()
        /// </summary>
        public static double ConvertPressure38To2( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.Bar );

        /// <summary>
        /// a.BarToPascal()
        /// </summary>
        public static double ConvertPressure2To38( this double a ) => UnitConverter.Convert( a, PressureUnit.Bar, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilogramsForcePerSquareCentimeter()
        /// </summary>
        public static double ConvertPressure38To14( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilogramForcePerSquareCentimeter );

        /// <summary>
        /// a.KilogramsForcePerSquareCentimeterToPascal()
        /// </summary>
        public static double ConvertPressure14To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilogramForcePerSquareCentimeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilogramsForcePerSquareMeter()
        /// </summary>
        public static double ConvertPressure38To15( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilogramForcePerSquareMeter );

        /// <summary>
        /// a.KilogramsForcePerSquareMeterToPascal()
        /// </summary>
        public static double ConvertPressure15To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilogramForcePerSquareMeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilogramsForcePerSquareMillimeter()
        /// </summary>
        public static double ConvertPressure38To16( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilogramForcePerSquareMillimeter );

        /// <summary>
        /// a.KilogramsForcePerSquareMillimeterToPascal()
        /// </summary>
        public static double ConvertPressure16To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilogramForcePerSquareMillimeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilonewtonsPerSquareCentimeter()
        /// </summary>
        public static double ConvertPressure38To17( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilonewtonPerSquareCentimeter );

        /// <summary>
        /// a.KilonewtonsPerSquareCentimeterToPascal()
        /// </summary>
        public static double ConvertPressure17To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilonewtonPerSquareCentimeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilonewtonsPerSquareMeter()
        /// </summary>
        public static double ConvertPressure38To18( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilonewtonPerSquareMeter );

        /// <summary>
        /// a.KilonewtonsPerSquareMeterToPascal()
        /// </summary>
        public static double ConvertPressure18To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilonewtonPerSquareMeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilonewtonsPerSquareMillimeter()
        /// </summary>
        public static double ConvertPressure38To19( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilonewtonPerSquareMillimeter );

        /// <summary>
        /// a.KilonewtonsPerSquareMillimeterToPascal()
        /// </summary>
        public static double ConvertPressure19To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilonewtonPerSquareMillimeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilopoundsForcePerSquareFoot()
        /// </summary>
        public static double ConvertPressure38To21( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilopoundForcePerSquareFoot );

        /// <summary>
        /// a.KilopoundsForcePerSquareFootToPascal()
        /// </summary>
        public static double ConvertPressure21To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilopoundForcePerSquareFoot, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToKilopoundsForcePerSquareInch()
        /// </summary>
        public static double ConvertPressure38To22( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.KilopoundForcePerSquareInch );

        /// <summary>
        /// a.KilopoundsForcePerSquareInchToPascal()
        /// </summary>
        public static double ConvertPressure22To38( this double a ) => UnitConverter.Convert( a, PressureUnit.KilopoundForcePerSquareInch, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToNewtonsPerSquareCentimeter()
        /// </summary>
        public static double ConvertPressure38To35( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.NewtonPerSquareCentimeter );

        /// <summary>
        /// a.NewtonsPerSquareCentimeterToPascal()
        /// </summary>
        public static double ConvertPressure35To38( this double a ) => UnitConverter.Convert( a, PressureUnit.NewtonPerSquareCentimeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToNewtonsPerSquareMillimeter()
        /// </summary>
        public static double ConvertPressure38To37( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.NewtonPerSquareMillimeter );

        /// <summary>
        /// a.NewtonsPerSquareMillimeterToPascal()
        /// </summary>
        public static double ConvertPressure37To38( this double a ) => UnitConverter.Convert( a, PressureUnit.NewtonPerSquareMillimeter, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToPoundsForcePerSquareFoot()
        /// </summary>
        public static double ConvertPressure38To39( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.PoundForcePerSquareFoot );

        /// <summary>
        /// a.PoundsForcePerSquareFootToPascal()
        /// </summary>
        public static double ConvertPressure39To38( this double a ) => UnitConverter.Convert( a, PressureUnit.PoundForcePerSquareFoot, PressureUnit.Pascal );

        /// <summary>
        /// a.PascalToPoundsForcePerSquareInch()
        /// </summary>
        public static double ConvertPressure38To40( this double a ) => UnitConverter.Convert( a, PressureUnit.Pascal, PressureUnit.PoundForcePerSquareInch );

        /// <summary>
        /// a.PoundsForcePerSquareInchToPascal()
        /// </summary>
        public static double ConvertPressure40To38( this double a ) => UnitConverter.Convert( a, PressureUnit.PoundForcePerSquareInch, PressureUnit.Pascal );

        /// <summary>
        /// Treats a as being in the unit named by b and returns it in pascals. If b resolves to
        /// PressureUnit.Bar, an input of 1 becomes 100000.
        /// </summary>
        public static double ConvertPressureFromObject( this double a, object b )
        {
            // Rejects NaN and infinities first, so ParsePressureUnit is only consulted for finite
            // values.
            if( double.IsNaN( a ) || double.IsInfinity( a ) ) { Logger.LogError( StringTable.GetInvalidValueMessage() ); return double.NaN; }
            var input = a;
            var from = PressureUnit.Pascal;
            var to = ParsePressureUnit( b );
            // The parsed unit is the source and Pascal the target, the reverse of
            // ConvertPressureToObject.
            if( to != null ) return UnitConverter.Convert( input, to.Value, from );
            // Reached whenever ParsePressureUnit gives null for b.
            Logger.LogError( StringTable.GetUnknownUnitMessage() );
            return double.NaN;
        }
        /// <summary>
        /// Treats a as pascals and returns it in the unit named by b. If b resolves to
        /// PressureUnit.Bar, an input of 100000 becomes 1.
        /// </summary>
        public static double ConvertPressureToObject( this double a, object b )
        {
            // Same finite-value guard and invalid-value message as ConvertPressureFromObject.
            if( double.IsNaN( a ) || double.IsInfinity( a ) ) { Logger.LogError( StringTable.GetInvalidValueMessage() ); return double.NaN; }
            var input = a;
            var from = PressureUnit.Pascal;
            var to = ParsePressureUnit( b );
            // Pascal is the source here and the parsed unit the target.
            if( to != null ) return UnitConverter.Convert( input, from, to.Value );
            Logger.LogError( StringTable.GetUnknownUnitMessage() );
            // NaN is the failure result for an unknown unit, so callers should test with
            // double.IsNaN and not compare against NaN with ==.
            return double.NaN;
        }
        #endregion
    }
}
