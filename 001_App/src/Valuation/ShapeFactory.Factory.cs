/*
 * Builds record, position, node and coefficient-set objects for the valuation code, turning raw
 * curves, points and numbers into configured instances or returning null. Geometry-based records
 * reject null input with a logged error, convert curves into elements through
 * GeometryFactory.DecomposeShape, and wrap any obstacle curves as NoteRecord bindings; the shorter
 * overloads pass defaults on to the fuller ones. The coefficient factories follow a common
 * sequence: check that the leading dimensions are at least 1e-06, sometimes compute an extra
 * derived length, then run the constructor result through SectionExtensions.IsBuildable. Failure
 * is shown only by a null return, so callers must check every result. No state is shared between
 * calls.
 */
using System.Collections.Generic;
using System.Linq;
using Resources;
using Loading;
using App.Geometry;
using Diagnostics;
using App.Graph2;
using Configuration3;
using Geometry;
using Mechanics;
using Forces;
using App.Metrics;
using App.Curves;
using Model;
using Models;
using Measurement.Aggregation;
using Curve2 = Geometry.Curve2;
using Sample = Models.Sample;

namespace Valuation
{
    /// <summary>
    /// Factory methods for records, positions and shape parameter sets.
    /// </summary>
    public static partial class ShapeFactory
    {
        /// <summary>
        /// Creates a new <see cref="DocumentRecord"/> instance.
        /// </summary>
        public static DocumentRecord CreateDocumentRecord(Curve2 a, AbstractTypeRule b, string c = "") => new DocumentRecord {Header = a, Footer = b, Description = c};

        /// <summary>
        /// Creates a new <see cref="ReportRecord"/> instance.
        /// </summary>
        public static ReportRecord CreateReportRecord(Curve2 a, AbstractTypeRule b, string c = "") => new ReportRecord {Body = a, Signature = b, Description = c};

        /// <summary>
        /// Creates a new <see cref="InvoiceRecord"/> instance.
        /// </summary>
        public static InvoiceRecord CreateInvoiceRecord(Curve2 a, AbstractTypeRule b, string c = "") => new InvoiceRecord {Title = a, Notes = b, Description = c};

        /// <summary>
        /// Creates a new <see cref="ShipmentRecord"/> instance.
        /// </summary>
        public static ShipmentRecord CreateShipmentRecord(Curve2 a, AbstractTypeRule b, string c = "") => new ShipmentRecord {Summary = a, Details = b, Description = c};

        /// <summary>
        /// Creates a new <see cref="ShipmentRecord"/> instance.
        /// </summary>
        public static ShipmentRecord CreateShipmentRecord(Vector3D a, double b, AbstractTypeRule c, string d = "")
        {
            // The point is tested before any vector arithmetic, so a missing point gives a logged
            // error and null rather than a failed addition.
            if (a == null)
            {
                Logger.LogError(StringTable.ShipmentPointMissing());
                return null;
            }

            // The segment runs straight up the Z axis from the point by b units; for a = (1, 2, 0)
            // and b = 5 it ends at (1, 2, 5), and a negative b makes it point downward.
            return CreateShipmentRecord(GeometryFactory.CreateSegment(a, a + Vector3.UnitZ * b), c, d);
        }
            
        /// <summary>
        /// Creates a new <see cref="PriceQuote"/> instance.
        /// </summary>
        public static PriceQuote CreatePriceQuote(INodeInfo a, Node b, double c = 0, string d = "") => new PriceQuote {Source = a, Unit = b, Amount = c, Description = d};
            
        /// <summary>
        /// Creates a new <see cref="EntryList"/> instance.
        /// </summary>
        public static EntryList CreateEntryList(string a = "", List<Sample> b = null)
        {
            // A null list is replaced by a new empty one, so Entries is never null; a list that is
            // given is stored as it is, not copied.
            b = b ?? new List<Sample>();

            return new EntryList{Description = a, Entries = b};
        }

        /// <summary>
        /// Creates a new <see cref="OrderRecord"/> instance.
        /// </summary>
        public static OrderRecord CreateOrderRecord(Geometry.Element2 a, ConvertedValue b, List<IParentBinding> c = null, BindingKind d = BindingKind.Default, string e = "")
        {
            // As in CreateEntryList, a null binding list becomes an empty list so that Items can
            // be enumerated without a null check.
            c = c ?? new List<IParentBinding>();
            return new OrderRecord {Origin15 = a, Target = b, Items = c, Status = d, Description = e};
        }

        /// <summary>
        /// Creates a new <see cref="OrderRecord"/> instance.
        /// </summary>
        public static OrderRecord CreateOrderRecord(EntryList boundary, Curve2 location)
        {
            // The cast makes the compiler choose the overload whose third parameter is
            // IEnumerable<Curve2>; a null of that type means the order has no obstacles.
            return CreateOrderRecord(boundary, location, (IEnumerable<Curve2>) null);
        }

        /// <summary>
        /// Creates a new <see cref="OrderRecord"/> instance.
        /// </summary>
        public static OrderRecord CreateOrderRecord(EntryList boundary, Curve2 location, IEnumerable<Curve2> obstacles = null)
        {
            // Both the boundary and the location curve are required; if either is missing, nothing
            // is decomposed and null is returned.
            if (boundary == null || location == null)
            {
                Logger.LogError(StringTable.OrderInputMissing());
                return null;
            }

            // The location curve is decomposed with no inner curves and 1e-06 as the last
            // argument; a null result is treated as a failed shape and stops the build.
            var locatorySurface = GeometryFactory.DecomposeShape(location, null, 1e-06);
            if (locatorySurface == null)
            {
                Logger.LogError(StringTable.OrderShapeFailed());
                return null;
            }

            var obstacleList = new List<IParentBinding>();
            // A null or empty obstacle sequence leaves obstacleList empty, which gives the same
            // record as passing no obstacles.
            if (obstacles != null && obstacles.Count() > 0)
            {
                foreach (var obstacle in obstacles)
                {
                    // Null entries are skipped without a log message, so a sequence of only nulls
                    // also gives an empty binding list.
                    if (obstacle == null)
                        continue;
                    
                    // Each obstacle is decomposed on its own and wrapped in a NoteRecord as its
                    // Ticket, rather than being cut out of the location surface.
                    obstacleList.Add(new NoteRecord{Ticket = GeometryFactory.DecomposeShape(obstacle, null, 1e-06)});
                }
            }

            // The decomposed location goes in as the element and the boundary as the second
            // argument, so this call resolves to the list-taking overload above, with Text010 as
            // the description.
            return CreateOrderRecord(locatorySurface, boundary, obstacleList, BindingKind.Default, StringTable.Text010());
        }

        /// <summary>
        /// Creates a new <see cref="Sample"/> instance.
        /// </summary>
        public static Sample CreateSample(string a = "", Node b = null, double c = 0) => new Sample {Description = a, Details = b, Weight = c};
            

        /// <summary>
        /// Creates a new <see cref="Node"/> instance.
        /// </summary>
        public static Node CreateNode(App.Graph2.Element2 a)
        {
            // A null element is logged and gives null, so a Node built here always links exactly
            // one element.
            if (a == null)
            {
                Logger.LogError(StringTable.NodeElementMissing());
                return null;
            }

            // Only elements that implement IStrength supply a weight; for any other element the
            // weight stays NaN.
            var profile = a as IStrength;
            var value = double.NaN;
            if (profile != null)
                value = profile.Strength;
                
            // The node takes the element's Name as its description and holds a new one-item list
            // containing that element.
            return new Node {Description = a.Name, Links = new List<App.Graph2.Element2> {a}, Weight = value};
        }
            
        /// <summary>
        /// Creates a new <see cref="Account"/> instance.
        /// </summary>
        public static Account CreateAccount(ConstraintGroup a, ConvertedValue b, string c = "")
        {
            // Each helper returns true when it has rejected its argument and reported the problem;
            // because of the short-circuiting ||, b is checked only after a has passed.
            if (GeometryExtensions3.ReportIfNull(a, StringTable.Text010(), StringTable.AccountInputInvalid()) || SectionExtensions.ReportMissing(b, StringTable.Text010(), StringTable.AccountInputInvalid()))
                return null;

            return new Account {Owner = a, Balance = b, Description = c};
        }

        /// <summary>
        /// Creates a new <see cref="LedgerEntry"/> instance.
        /// </summary>
        public static LedgerEntry CreateLedgerEntry(Curve2 a, AbstractTypeRule b, string c = "")
        {
            // Uses the same two-step check as CreateAccount, with the ledger-entry message, so the
            // second check runs only when the curve is present.
            if (GeometryExtensions3.ReportIfNull(a, StringTable.Text010(), StringTable.LedgerEntryInputInvalid()) || SectionExtensions.ReportMissing(b, StringTable.Text010(), StringTable.LedgerEntryInputInvalid()))
                return null;

            return new LedgerEntry {Debit = a, Credit = b, Description = c};
        }


        /// <summary>
        /// Creates a new <see cref="ValuedPosition"/> instance.
        /// </summary>
        public static ValuedPosition CreateValuedPosition(Curve2 a, double b, Node c)
        {
            // There is no null check; the only derived value is Volatility.
            return new ValuedPosition
            {
                Curve = a,
                Rate = b,
                Discount = c,
                Volatility = (b <= .016 ? 4.5 : 7.5) * b / 2
            };
        }

        /// <summary>
        /// Creates a new <see cref="LinkedPosition"/> instance.
        /// </summary>
        public static LinkedPosition CreateLinkedPosition(Frame2 a, IExtent b)
        {
            // The position is built first and then tested as a whole with
            // SectionExtensions.IsValid, and this method logs nothing when the test fails.
            var xf = new LinkedPosition {Schedule = a, Exposure = b};
            // An object that fails IsValid is dropped and null is returned.
            return SectionExtensions.IsValid(xf) ? xf : null;
        }

        /// <summary>
        /// Creates a new <see cref="ReceiptRecord"/> instance.
        /// </summary>
        public static ReceiptRecord CreateReceiptRecord(ConvertedValue a, Curve2 b)
        {
            // The cast selects the overload that takes an obstacle sequence; a null of that type
            // means the receipt has no inner curves.
            return CreateReceiptRecord(a, b, (IEnumerable<Curve2>) null);
        }

        /// <summary>
        /// Creates a new <see cref="ReceiptRecord"/> instance.
        /// </summary>
        public static ReceiptRecord CreateReceiptRecord(ConvertedValue a, Geometry.Element2 b, List<IParentBinding> c = null, BindingKind d = BindingKind.Default, string e = "")
        {
            // A null line list becomes an empty list, the same rule the order and payment list
            // overloads follow.
            c = c ?? new List<IParentBinding>();
            
            // The parameter order is crossed: the element b becomes Primary and the value a
            // becomes Secondary.
            return new ReceiptRecord
            {
                Primary = b,
                Secondary = a,
                Lines = c,
                State = d,
                Description = e
            };
        }

        /// <summary>
        /// Creates a new <see cref="ReceiptRecord"/> instance.
        /// </summary>
        public static ReceiptRecord CreateReceiptRecord(ConvertedValue a, Curve2 b, IEnumerable<Curve2> c)
        {
            // Both the value and the outline curve are required before any decomposition is
            // attempted.
            if (a == null || b == null)
            {
                Logger.LogError(StringTable.ReceiptInputMissing());
                return null;
            }

            List<Curve2> list = null;
            // A non-empty sequence is copied into a new List; an empty or null one leaves list as
            // null, so DecomposeShape gets no inner curves in either case.
            if (c != null && c.Count() > 0)
                list = c.ToList().ConvertAll(x => x);

            // Unlike the order and payment overloads, the extra curves go into this one
            // DecomposeShape call together with the outline instead of becoming separate
            // NoteRecord bindings.
            var d = GeometryFactory.DecomposeShape(b, list, 1e-06);
            if (d == null)
            {
                Logger.LogError(StringTable.ReceiptShapeFailed());
                return null;
            }

            // Only Secondary and Primary are set here; Lines, State and Description keep whatever
            // values ReceiptRecord gives them on construction.
            return new ReceiptRecord {Secondary = a, Primary = d};
        }
            
        /// <summary>
        /// Creates a new instance of <see cref="Coefficients3"/>.
        /// </summary>
        public static Coefficients3 CreateCoefficients3(double a, double b, double c = 0)
        {
            // Only a negative a is rejected; a = 0 passes, and b and c have no check at this step.
            if (a < 0)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // An object that fails IsBuildable is returned as null without a log entry from this
            // method.
            var vms = new Coefficients3(a, b, c);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Coefficients4"/>.
        /// </summary>
        public static Coefficients4 CreateCoefficients4(double a, double b, double c, double d)
        {
            // Only a and b must be at least 1e-06; c and d can be zero or negative at this step.
            if (a < 1e-06 || b < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new Coefficients4(a, b, c, d);
            // When the built object fails IsBuildable, null comes back without a log entry
            // from this method.
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }
            
        /// <summary>
        /// Creates a new instance of <see cref="Coefficients5"/>.
        /// </summary>
        public static Coefficients5 CreateCoefficients5(double a, double b, double c, double d, double e)
        {
            // The first three values must each be at least 1e-06; d and e are not checked before
            // the constructor runs.
            if ((a < 1e-06 || b < 1e-06) ||
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new Coefficients5(a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }
            
        /// <summary>
        /// Creates a new instance of <see cref="CoefficientsSet5"/>.
        /// </summary>
        public static CoefficientsSet5 CreateCoefficientsSet5(double a, double b, double c, double d, double e)
        {
            if ((a < 1e-06 || b < 1e-06) ||
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new CoefficientsSet5(a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Coefficients6"/>.
        /// </summary>
        public static Coefficients6 CreateCoefficients6(double a, double b, double c, double d, double e)
        {
            // The derived length is computed before the dimension check: f = e + d, h = (c - f)² +
            // (a - f)², cC = √(h - f²) + f; for a = c = 10, d = e = 1, f = 2, h = 128, √124 ≈
            // 11.136 and cC ≈ 13.136.
            var f = e + d;
            var h = (c - f) * (c - f) + (a - f) * (a - f);
            // If h is smaller than f², Math.Sqrt returns NaN and that NaN is carried into cC and
            // passed to the constructor.
            var r = System.Math.Sqrt(h - f * f);
            var cC = r + f;
            // The check covers a, b and c only, and the derived cC goes in as the first
            // constructor argument.
            if ((a < 1e-06 || b < 1e-06) ||
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new Coefficients6(cC, a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="CoefficientsSet6"/>.
        /// </summary>
        public static CoefficientsSet6 CreateCoefficientsSet6(double a, double b, double c, double d, double e)
        {
            // a, b and c must be at least 1e-06; d and e are used unchecked in the length below.
            if ((a < 1e-06 || b < 1e-06) ||
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // cE = √((a - d)² + c²); for a = 7, d = 4, c = 4 it is √(9 + 16) = 5, passed first to
            // the constructor.
            var cE = System.Math.Pow(System.Math.Pow(a - d, 2) + System.Math.Pow(c, 2), 0.5);
            var vms = new CoefficientsSet6(cE, a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="QuintetValues"/>.
        /// </summary>
        public static QuintetValues CreateQuintetValues(double a, double b, double c, double d, double e)
        {
            // Same three-value floor as the other five-parameter factories; d and e are passed
            // through unchecked.
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new QuintetValues(a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetValues"/>.
        /// </summary>
        public static SextetValues CreateSextetValues(double a, double b, double c, double d, double e, double f)
        {
            // The first four values must each be at least 1e-06; e and f are passed through
            // unchecked.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SextetValues(a, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }
         
        /// <summary>
        /// Creates a new instance of <see cref="FlaggedSextetValues"/>.
        /// </summary>
        public static FlaggedSextetValues CreateFlaggedSextetValues(double a, double b, double c, double d, double e, bool f = false)
        {
            // Only a, b and c are checked; d is used below to get the lower limit for e.
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // The limit comes from SectionExtensions.GetScaledFactor for this type, based on d; an
            // e below it is raised to that limit with a warning rather than rejected.
            var value = SectionExtensions.GetScaledFactor<FlaggedSextetValues>(d);
            if (e < value)
            {
                Logger.LogWarning(StringTable.FactorRaised());
                e = value;
            }

            // The constructor takes the flag fourth, between c and d, so the argument order
            // differs from the parameter order.
            var vms = new FlaggedSextetValues(a, b, c, f, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }    
            
        /// <summary>
        /// Creates a new instance of <see cref="SeptetValues"/>.
        /// </summary>
        public static SeptetValues CreateSeptetValues(double a, double b, double c, double d, double e, double f)
        {
            // The first four values must be at least 1e-06 before the diagonal is computed.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // cE = √(c² + d²), for example 5 when c = 3 and d = 4, inserted as the second
            // constructor argument between a and b.
            var cE = System.Math.Pow(System.Math.Pow(c, 2) + System.Math.Pow(d, 2), 0.5);
            var vms = new SeptetValues(a, cE, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }
            
        /// <summary>
        /// Creates a new instance of <see cref="SeptetRange"/>.
        /// </summary>
        public static SeptetRange CreateSeptetRange(double a, double b, double c, double d, double e, double f, double g)
        {
            // The first five values must each be at least 1e-06; f and g are not checked.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SeptetRange(a, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SeptetSample"/>.
        /// </summary>
        public static SeptetSample CreateSeptetSample(double a, double b, double c, double d, double e, double f)
        {
            // a through d must be at least 1e-06; e and f are not checked, even though they are
            // used in the arithmetic below.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // cC starts as c - e, and b1 is the angle whose tangent is d / cC; if c equals e, the
            // division gives infinity and Atan returns π/2.
            var cC = c - e;
            var b1 = System.Math.Atan(d / cC);
            // Example c = 10, e = 2, d = 8, f = 1: cC = 8, b1 = π/4, gama = 3π/8, ct_r1 = 2,
            // tan(gama) ≈ 2.4142 so r2ctPhi ≈ 0.8284, r2 ≈ 2.1648, buR1 ≈ 0.1648 and dR2 ≈ 0.1523.
            var gama = (b1 / 2) + (System.Math.PI / 4);
            var ct_r1 = f + e / 2;
            var r2ctPhi = ct_r1 / System.Math.Tan(gama);
            var r2 = System.Math.Sqrt(ct_r1 * ct_r1 + r2ctPhi * r2ctPhi);
            var buR1 = r2 - ct_r1;
            var dR2 = ct_r1 / r2 * buR1;
            // cC is shortened by twice dR2, once for each end; in the example, 8 - 0.3046 ≈
            // 7.6954.
            cC = cC - 2 * dR2;
                
            // cE = √(cC² + d²); in the example, √(59.22 + 64) ≈ 11.10, passed second to the
            // constructor.
            var cE = System.Math.Pow(System.Math.Pow(cC, 2) + System.Math.Pow(d, 2), 0.5);

            var vms = new SeptetSample(a, cE, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SeptetWindow"/>.
        /// </summary>
        public static SeptetWindow CreateSeptetWindow(double a, double b, double c, double d, double e, double f)
        {
            // Same four-value floor as the other six-parameter factories.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // The length is √((c - e)² + d²); for c = 7, e = 4, d = 4 it is 5, and it goes in as
            // the first constructor argument.
            var value = System.Math.Pow(System.Math.Pow(c - e, 2) + System.Math.Pow(d, 2), 0.5);

            var vms = new SeptetWindow(value, a, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SeptetOffsets"/>.
        /// </summary>
        public static SeptetOffsets CreateSeptetOffsets(double a, double b, double c, double d, double e, double f)
        {
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // The length is √(c² + d²), without subtracting e as SeptetWindow does, and it is
            // passed first to the constructor.
            var value = System.Math.Pow(System.Math.Pow(c, 2) + System.Math.Pow(d, 2), 0.5);

            var vms = new SeptetOffsets(value, a, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SeptetBounds"/>.
        /// </summary>
        public static SeptetBounds CreateSeptetBounds(double a, double b, double c, double d, double e, double f)
        {
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // iM = √(d² + (c - e - 2f)²) + f + e; for c = 11, e = 1, f = 1, d = 6 the root is √(36
            // + 64) = 10 and iM = 12, passed second to the constructor.
            var iM = System.Math.Sqrt(System.Math.Pow(d, 2) + System.Math.Pow(c - e - 2 * f, 2)) + f + e;

            var vms = new SeptetBounds(a, iM, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetBounds"/>.
        /// </summary>
        public static SextetBounds CreateSextetBounds(double a, double b, double c, double d, double e, double f)
        {
            // a through d must be at least 1e-06; e and f are passed through unchecked.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SextetBounds(a, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }
            
        /// <summary>
        /// Creates a new instance of <see cref="SextetRange"/>.
        /// </summary>
        public static SextetRange CreateSextetRange(double a, double b, double c, double d, double e, double f)
        {
            // Same four-value floor; the values go to the constructor in the order they were
            // given.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SextetRange(a, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="QuintetRecord"/>.
        /// </summary>
        public static QuintetRecord CreateQuintetRecord(double a, double b, double c, double d, double e)
        {
            // a, b and c must be at least 1e-06; d and e are not checked.
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new QuintetRecord(a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OctetRecord"/>.
        /// </summary>
        public static OctetRecord CreateOctetRecord(double a, double b, double c, double d, double e, double f, double g)
        {
            // The first five values must each be at least 1e-06; f and g are not checked.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // diagonal = √(c² + e²), for example 5 when c = 3 and e = 4, placed second among the
            // constructor arguments.
            var diagonal = System.Math.Pow(System.Math.Pow(c, 2) + System.Math.Pow(e, 2), 0.5);

            var vms = new OctetRecord(a, diagonal, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OctetSeries"/>.
        /// </summary>
        public static OctetSeries CreateOctetSeries(double a, double b, double c, double d, double e, double f, double g)
        {
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // Computed the same way as in CreateOctetRecord, √(c² + e²), and placed in the same
            // second position.
            var diagonal = System.Math.Pow(System.Math.Pow(c, 2) + System.Math.Pow(e, 2), 0.5);

            var vms = new OctetSeries(a, diagonal, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OctetBlock"/>.
        /// </summary>
        public static OctetBlock CreateOctetBlock(double a, double b, double c, double d, double e, double f, double g)
        {
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // This diagonal uses d and e instead of c and e, and goes in as the first constructor
            // argument.
            var diagonal = System.Math.Pow(System.Math.Pow(d, 2) + System.Math.Pow(e, 2), 0.5);

            var vms = new OctetBlock(diagonal, a, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SeptetRecord"/>.
        /// </summary>
        public static SeptetRecord CreateSeptetRecord(double a, double b, double c, double d, double e, double f, double g)
        {
            // Five-value floor as in the other seven-parameter factories, with no derived value.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SeptetRecord(a, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SeptetSeries"/>.
        /// </summary>
        public static SeptetSeries CreateSeptetSeries(double a, double b, double c, double d, double e, double f, double g)
        {
            // Same five-value floor; the values are passed through in order.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SeptetSeries(a, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OctetPanel"/>.
        /// </summary>
        public static OctetPanel CreateOctetPanel(double a, double b, double c, double d, double e, double f, double g)
        {
            // a through e must be at least 1e-06; f and g are used unchecked in the arithmetic
            // below.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06) || 
                e < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // Follows the same steps as CreateSeptetSample, with c - f as the run, e as the rise
            // and g + f / 2 as the centre radius; with c = 10, f = 2, e = 8, g = 1 it gives the
            // same shift of about 0.1523.
            var run = c - f;
            var slope = System.Math.Atan(e / run);
            var halfAngle = (slope / 2) + (System.Math.PI / 4);
            var centreRadius = g + f / 2;
            var tangentLength = centreRadius / System.Math.Tan(halfAngle);
            var outerRadius = System.Math.Sqrt(centreRadius * centreRadius + tangentLength * tangentLength);
            var radiusGap = outerRadius - centreRadius;
            var shift = centreRadius / outerRadius * radiusGap;
            // The run is shortened by the shift at both ends before the diagonal is taken.
            run = run - 2 * shift;

            // diagonal = √(run² + e²), placed second among the constructor arguments.
            var diagonal = System.Math.Pow(System.Math.Pow(run, 2) + System.Math.Pow(e, 2), 0.5);

            var vms = new OctetPanel(a, diagonal, b, c, d, e, f, g);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetRecord"/>.
        /// </summary>
        public static SextetRecord CreateSextetRecord(double a, double b, double c, double d, double e)
        {
            // Only a, b and c are checked.
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // c is passed twice, filling two adjacent constructor parameters with the same value.
            var vms = new SextetRecord(a, b, c, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetSeries"/>.
        /// </summary>
        public static SextetSeries CreateSextetSeries(double a, double b, double c, double d, double e)
        {
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // Like CreateSextetRecord, c fills two constructor parameters in a row.
            var vms = new SextetSeries(a, b, c, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetBlock"/>.
        /// </summary>
        public static SextetBlock CreateSextetBlock(double a, double b, double c, double d, double e)
        {
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // Same duplication of c as in the other five-input sextet factories.
            var vms = new SextetBlock(a, b, c, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Sextet"/>.
        /// </summary>
        public static Sextet CreateSextet(double a, double b, double c, double d, double e)
        {
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // c again fills two constructor parameters, so the five inputs make six arguments.
            var vms = new Sextet(a, b, c, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Octet"/>.
        /// </summary>
        public static Octet CreateOctet(double a, double b, double c, double d, double e, double f)
        {
            // a through d must be at least 1e-06; e and f are used unchecked in the span.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // span = √((a - c)² + (b - 2.5e - f)²), because the e terms add up to 2.5e; for a =
            // 10, c = 4, b = 20, e = 2, f = 3 it is √(36 + 144) ≈ 13.416.
            var span = System.Math.Sqrt(System.Math.Pow(a - c, 2) + System.Math.Pow(b - e - f - e / 2 - e, 2));

            // d is passed twice, and span is inserted between c and the two copies of d.
            var vms = new Octet(a, b, c, span, d, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetTwo"/>.
        /// </summary>
        public static SextetTwo CreateSextetTwo(double a, double b, double c, double d, double e)
        {
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SextetTwo(a, b, c, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="OctetTwo"/>.
        /// </summary>
        public static OctetTwo CreateOctetTwo(double a, double b, double c, double d, double e, double f, double g, double h)
        {
            // The first six values must each be at least 1e-06; g and h are not checked.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06 || 
                d < 1e-06 || 
                e < 1e-06) || 
                f < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new OctetTwo(a, b, c, d, e, f, g, h);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetThree"/>.
        /// </summary>
        public static SextetThree CreateSextetThree(double a, double b, double c, double d)
        {
            // Only a and b are checked; a larger than 2b makes the Acos argument fall below -1, so
            // Acos returns NaN.
            if (a < 1e-06 || b < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            // These are the angle, chord and arc length of a circle of radius b cut at depth a:
            // for a = 1, b = 2, b0 = 2·acos(0.5) ≈ 2.0944, bv = 4·sin(π/3) ≈ 3.4641 and buR1 ≈
            // 4.1888.
            var b0 = 2 * System.Math.Acos((b - a) / b);
            var bv = 2 * b * System.Math.Sin(b0 / 2);
            var buR1 = b * b0;

            // The arc length and chord go in ahead of the four inputs.
            var vms = new SextetThree(buR1, bv, a, b, c, d);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Quartet"/>.
        /// </summary>
        public static Quartet CreateQuartet(double a, double b, double c, double d)
        {
            // Only a and b are checked; c and d pass through unchecked.
            if (a < 1e-06 || b < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new Quartet(a, b, c, d);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Quintet"/>.
        /// </summary>
        public static Quintet CreateQuintet(double a, double b, double c, double d, double e) 
        {
            // a, b and c must be at least 1e-06.
            if ((a < 1e-06 || b < 1e-06) || 
                c < 1e-06) 
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new Quintet(a, b, c, d, e);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="SextetFour"/>.
        /// </summary>
        public static SextetFour CreateSextetFour(double a, double b, double c, double d, double e, double f)
        {
            // The four-value floor again, with no derived value.
            if ((a < 1e-06 || b < 1e-06 || 
                c < 1e-06) || 
                d < 1e-06)
            {
                Logger.LogError(StringTable.InvalidDimensions());
                return null;
            }

            var vms = new SextetFour(a, b, c, d, e, f);
            return SectionExtensions.IsBuildable(vms) ? vms : null;
        }

        /// <summary>
        /// Creates a new instance of <see cref="LabeledTriple"/>.
        /// </summary>
        public static LabeledTriple CreateLabeledTriple(Curve2 a, double b, double c)
        {
            // A missing curve is reported by the helper and gives null; b and c are not checked.
            return GeometryExtensions3.ReportIfNull(a, StringTable.Text010(), StringTable.CurveMissing()) ? null : new LabeledTriple(a, b, c);
        }

        /// <summary>
        /// Creates a new <see cref="TimedPosition"/> instance.
        /// </summary>
        public static TimedPosition CreateTimedPosition(Curve2 a, double b, Node c)
        {
            // Built the same way as CreateValuedPosition, including the Volatility rule with the
            // .016 cut-off.
            return new TimedPosition
            {
                Curve = a,
                Rate = b,
                Discount = c,
                Volatility = (b <= .016 ? 4.5 : 7.5) * b / 2
            };
        }

        /// <summary>
        /// Creates a new instance of <see cref="PaymentRecord"/>.
        /// </summary>
        public static PaymentRecord CreatePaymentRecord(ConvertedValue a, Curve2 b, double c)
        {
            // A non-positive height is rejected together with the missing inputs, so the curve is
            // always shifted by a positive amount.
            if (a == null || b == null || c <= 0)
            {
                Logger.LogError(StringTable.PaymentInputMissing());
                return null;
            }

            // Closed curves are rejected, since the four-curve loop below needs an open curve with
            // separate ends.
            if (GeometryExtensions3.IsClosedLoop(b, 1e-06))
            {
                Logger.LogError(StringTable.ClosedCurveNotSupported());
                return null;
            }

            // v is b translated by c along Z and then passed through ReverseAsSegment.
            var v = App.Geometry.GeometryExtensions2.ReverseAsSegment(App.Geometry.GeometryExtensions2.TranslatePrimitive(b, GeometryFactory.CreateVector(0.0, 0.0, c)));
            // l1 and l2 join the end of each curve to the point that GetValue returns for the
            // other curve, tying b and v into one outline.
            var l1 = App.Geometry.GeometryFactory.CreateSegment(App.Geometry.GeometryExtensions3.EndPoint(b), App.Geometry.GeometryExtensions3.GetValue(v));
            var l2 = App.Geometry.GeometryFactory.CreateSegment(App.Geometry.GeometryExtensions3.EndPoint(v), App.Geometry.GeometryExtensions3.GetValue(b));
            // The order b, l1, v, l2 is the order the loop is assembled in, so changing it changes
            // how the pieces connect.
            var surface = App.Geometry.GeometryFactory.CreateLoop(new Curve2[] { b, l1, v, l2 });
            // The result of DecomposeShape is stored in Issuer without a null test, unlike the
            // curve-only overload below.
            return new PaymentRecord {Receipt = a, Issuer = GeometryFactory.DecomposeShape(surface, null, 1e-06)};
        }

        /// <summary>
        /// Creates a new instance of <see cref="PaymentRecord"/>.
        /// </summary>
        public static PaymentRecord CreatePaymentRecord(LineSegment a, double b, ConvertedValue c, BindingKind d = BindingKind.Default, string e = "")
        {
            // Only the segment is checked; c can be null and b any value.
            if (a == null)
            {
                Logger.LogError(StringTable.SegmentMissing());
                return null;
            }

            // The polyline closes a rectangle raised b units in Z: for First (0,0,0), Second
            // (4,0,0) and b = 3 the corners are (0,0,0), (4,0,0), (4,0,3), (0,0,3), then (0,0,0)
            // again.
            var ept = new Polyline();
            var width = Vector3.UnitZ * b;
                
            ept.Corners.Add(a.First);
            ept.Corners.Add(a.Second);
            ept.Corners.Add(a.Second + width);
            ept.Corners.Add(a.First + width);
            // Repeating the first corner closes the polyline, which gives five corners for four
            // sides.
            ept.Corners.Add(a.First);
            return new PaymentRecord()
            {
                Issuer = GeometryFactory.DecomposeShape(ept, null, 1e-06),
                Receipt = c,
                Phase = d,
                Description = e
            };
        }

        /// <summary>
        /// Creates a new instance of <see cref="PaymentRecord"/>.
        /// </summary>
        public static PaymentRecord CreatePaymentRecord(ConvertedValue a, Curve2 b, IEnumerable<Curve2> c = null)
        {
            // Both the value and the outline are required.
            if (a == null || b == null)
            {
                Logger.LogError(StringTable.PaymentInputMissing());
                return null;
            }

            // A failed decomposition of the outline is logged and gives null before any obstacles
            // are read.
            var surface = GeometryFactory.DecomposeShape(b, null, 1e-06);
            if (surface == null)
            {
                Logger.LogError(StringTable.PaymentShapeFailed());
                return null;
            }

            var obstacles = new List<IParentBinding>();
            // A null or empty sequence leaves obstacles empty, and null entries are skipped
            // without a log message.
            if (c != null && c.Count() > 0)
            {
                foreach (var it in c)
                {
                    if (it == null)
                        continue;

                    var l = GeometryFactory.DecomposeShape(it, null, 1e-06);
                    // Each obstacle becomes its own NoteRecord binding, as in the order factory.
                    obstacles.Add(new NoteRecord() {Ticket = l});
                }
            }

            // Forwards to the element-based overload with Text010 as the description.
            return CreatePaymentRecord(surface, a, obstacles, BindingKind.Default, Resources.StringTable.Text010());
        }

        /// <summary>
        /// Creates a new instance of <see cref="PaymentRecord"/>.
        /// </summary>
        public static PaymentRecord CreatePaymentRecord(Geometry.Element2 a, ConvertedValue b, List<IParentBinding> c = null, BindingKind d = BindingKind.Default, string e = "")
        {
            // A null list becomes an empty one, so Entries is always set.
            c = c ?? new List<IParentBinding>();
            return new PaymentRecord
            {
                Issuer = a,
                Receipt = b,
                Entries = c,
                Phase = d,
                Description = e
            };
        }

        /// <summary>
        /// Creates a new instance of <see cref="PaymentRecord"/>.
        /// </summary>
        public static PaymentRecord CreatePaymentRecord(ConvertedValue a, Curve2 b)
        {
            // The cast picks the sequence overload; a null sequence means no obstacles.
            return CreatePaymentRecord(a, b, (IEnumerable<Curve2>) null);
        }

        /// <summary>
        /// Creates a new <see cref="Node"/> instance.
        /// </summary>
        public static Node CreateNode(string a = "", List<App.Graph2.Element2> b = null, double c = double.NaN, ParameterSet d = null)
        {
            // A null link list becomes an empty one, which matters because the weight aggregation
            // below reads it.
            b = b ?? new List<App.Graph2.Element2>();

            // NaN means the caller gave no weight; any other value, including zero, is kept, while
            // an explicit NaN also starts the aggregation.
            if (double.IsNaN(c))
            {
                var profileList = b.OfType<IStrength>().ToList();
                // Only linked elements that implement IStrength take part, and d is passed
                // together with a flag that is true only when d is not null.
                c = SeriesExtensions2.Aggregate(profileList, d, d != null);
            }

            return new Node {Description = a, Links = b, Weight = c};
        }

        /// <summary>
        /// Creates a new <see cref="EntryGroup"/> instance.
        /// </summary>
        public static EntryGroup CreateEntryGroup(Account slotCl, List<LedgerEntry> circulationSlotsCl, string c = "")
        {
            // The group is built only when SectionExtensions.IsFreeOfCollisions passes; the list
            // is wrapped with AsReadOnly rather than copied, so later changes to the caller's list
            // show through.
            var ms = SectionExtensions.IsFreeOfCollisions(slotCl, circulationSlotsCl, 1e-06) ? new EntryGroup(slotCl, circulationSlotsCl.AsReadOnly()) : null;
            // The description is set only on a built group, and null is returned otherwise.
            if (ms != null)
                ms.Description = c;
            
            return ms;
        }
    }
}
