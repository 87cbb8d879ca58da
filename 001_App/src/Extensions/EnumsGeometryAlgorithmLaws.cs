/*
 * Combines layout options with two coefficient objects into one scalar. Padding is multiplied by
 * each of three option factors. Eighteen coefficients are then looked up by property name, with
 * the names taken from string-table keys. The result is the sum of five weighted groups. A missing
 * input is logged and reported as -1.0 instead of being thrown.
 */
using Diagnostics;
using Resources;
using Dispatch;
using Model.Layout;

using System;

namespace Extensions

{ public static class EvaluationHelper { public static double EvaluateTerms( LayoutOptions options, CoefficientsA coefficientsA, CoefficientsB coefficientsB)
                           { if ( options == null ) { Logger.Log( StringTable.MissingOptionsMessage() ); return -1.0; }
                             // All three guards return the same -1.0, so the returned value does
                             // not show which input was missing. Only the logged message tells
                             // them apart.
                             if ( coefficientsA == null ) { Logger.Log( StringTable.MissingCoefficientsAMessage() ); return -1.0; }
                             if ( coefficientsB == null ) { Logger.Log( StringTable.MissingCoefficientsBMessage() ); return -1.0; }

                             // Padding scales each options factor. For example, Padding 2 with
                             // Scale 3, Ratio 4 and Margin 5 gives d11 = 6, d12 = 8 and d13 = 10.
                             double d11 = options.Padding * options.Scale;
                             double d12 = options.Padding * options.Ratio;
                             double d13 = options.Padding * options.Margin;
                             double d21 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsA, StringTable.CoefficientAKey1() ) ); double d31 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsA, StringTable.CoefficientAKey2() ) ); double d41 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsA, StringTable.CoefficientAKey3() ) );
                             double d22 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsA, StringTable.CoefficientAKey4() ) ); double d32 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsA, StringTable.CoefficientAKey5() ) );
                             // Thirteen values come from coefficientsB. Each group below pairs
                             // three of them with d12, d11 and d13, in that order.
                             double d33 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey1() ) ); double d33B = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey2() ) ); double d33Dn = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey3() ) ); double d33DnB = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey4() ) );
                             double d34 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey5() ) ); double d34B = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey6() ) ); double d34Dn = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey7() ) ); double d34DnB = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey8() ) );
                             double d35 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey9() ) ); double d35B = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey10() ) ); double d35Dn = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey11() ) ); double d35DnB = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey12() ) );
                             double d36 = Convert.ToDouble( Cloner.GetPropertyValue( coefficientsB, StringTable.CoefficientBKey13() ) );
                             // Each group multiplies its weighted sum by one coefficientsA value.
                             // With d11 = 6, d12 = 8, d13 = 10, d33 = d33B = d33Dn = 1 and d21 =
                             // 0.5, v11 = (8 + 6 + 10) * 0.5 = 12.
                             double v11 = ( d12 * d33 * d21 + d11 * d33B * d21 + d13 * d33Dn * d21);
                             double v12 = ( d12 * d35B * d31 + d11 * d35Dn * d31 + d13 * d35DnB * d31);
                             double v13 = ( d12 * d34Dn * d32 + d11 * d34DnB * d32 + d13 * d35 * d32);
                             double v14 = ( d12 * d33DnB * d22 + d11 * d34 * d22 + d13 * d34B * d22);
                             // The last group uses only the Ratio product, so Scale and Margin
                             // have no effect on it.
                             double v15 = ( d12 * d36 * d41);
                             // The sum of all five groups is returned as is, with no scaling or
                             // clamping afterwards.
                             double v1 = v11 + v13 + v12 + v14 + v15;
                             return v1; } }
}
