/*
 * Plain data records for chart statistics and trend bindings. No computation happens here: each
 * class only stores values and exposes them through public virtual properties. Many classes also
 * implement binding interfaces (IPivotBinding, IParentBinding, IBindingSet, IMemberBinding)
 * explicitly, and those members forward to the class's own properties. The interface view and the
 * class view therefore read and write the same backing field. Several ConvertedValue properties
 * start as a new EntryList, whose Entries list holds Sample objects. Series and EntryGroup are
 * fixed at construction, while every other class is filled later through setters.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using Records4;
using App.Contracts3;
using App.Settings2;
using Loading;
using Geometry;
using App.Graph2;
using App.Curves;
using Conversion;
using Models;
using Model;
using Element2 = Geometry.Element2;
using Curve2 = Geometry.Curve2;

namespace App.Graph2
{
    /// <summary>
    /// Holds one anchor node and the summary statistics of a sample. Each double statistic starts
    /// at NaN rather than zero, so a value that was never filled in cannot pass for a real result.
    /// </summary>
    public class Sample : IRecord
    {
        /// <summary>
        /// Название
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Node anchor;
        /// <summary>
        /// Anchor starts null and nothing here assigns it, so readers of a fresh Sample must handle
        /// a missing node.
        /// </summary>
        public virtual Node Anchor { get => anchor; set => anchor = value; }

        /// <summary>
        /// Медиана
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double lowerBound = double.NaN;
        /// <summary>
        /// An unset statistic stays NaN, and any arithmetic on it yields NaN rather than a
        /// plausible number. NaN == NaN is false, so callers must test for a missing value with
        /// double.IsNaN instead of comparing against double.NaN.
        /// </summary>
        [TripleAttribute]
        public virtual double LowerBound { get => lowerBound; set => lowerBound = value; }

        /// <summary>
        /// Среднее
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double upperBound = double.NaN;
        [SettingProfile07]
        public virtual double UpperBound { get => upperBound; set => upperBound = value; }

        /// <summary>
        /// Нижнеее
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double mean = double.NaN;
        [RangeEntry]
        public virtual double Mean { get => mean; set => mean = value; }

        /// <summary>
        /// Верхнее
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double median = double.NaN;
        [SettingProfile05]
        public virtual double Median { get => median; set => median = value; }

        /// <summary>
        ///  Количество
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int sampleCount = 0;
        /// <summary>
        /// The count is an int and has no NaN state, so it starts at 0. A record that was never
        /// filled and a record for an empty sample look identical here.
        /// </summary>
        public virtual int SampleCount { get => sampleCount; set => sampleCount = value; }

        /// <summary>
        /// Стандратное отклонение
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double variance = double.NaN;
        /// <summary>
        /// Variance and StandardDeviation are independent fields, and setting one does not update
        /// the other. A caller that writes a variance of 4 must also write a standard deviation of
        /// 2 for the two to agree.
        /// </summary>
        [CapEntry]
        public virtual double Variance { get => variance; set => variance = value; }

        /// <summary>
        /// Выборочная дисперия
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double standardDeviation = double.NaN;
        [ScaleEntry]
        public virtual double StandardDeviation { get => standardDeviation; set => standardDeviation = value; }

        /// <summary>
        /// Стандартный рамах
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double skewness = double.NaN;
        [RateEntry]
        public virtual double Skewness { get => skewness; set => skewness = value; }

        /// <summary>
        /// Стандартный допуск
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double kurtosis = double.NaN;
        [TripleSignedAttribute]
        public virtual double Kurtosis { get => kurtosis; set => kurtosis = value; }
    }
}



namespace App.Graph2
{
    /// <summary>
    /// Pairs a list of nodes with a list of numeric values. Both lists are captured in the
    /// constructor and exposed without setters.
    /// </summary>
    public class Series : EntityBase, ConversionInput, IEntity, IRecord, IDescribed, Attribute2
    {
        /// <summary>
        /// Primelements
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IReadOnlyList<Node> points = new List<Node>();
        /// <summary>
        /// Exposed as IReadOnlyList with no setter, so the list reference is fixed once the
        /// constructor finishes.
        /// </summary>
        public virtual IReadOnlyList<Node> Points => points;
        /// <summary>
        /// Prime data vectr
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IReadOnlyList<double> values = new List<double>();
        [TripleAttribute]
        public virtual IReadOnlyList<double> Values => values;
        /// <summary>
        /// заполнение для класса Series
        /// </summary>
        public Series(IEnumerable<Node> a, IEnumerable<double> b)
        {
            // The field initializers run before this body, so their empty lists are always
            // overwritten. ToList enumerates the input once and copies it, so later changes to the
            // caller's sequence do not show here. A null argument leaves the property null, not
            // empty. The two lengths are never compared: three nodes with two values are stored as
            // given, and index i of one list has no guaranteed partner in the other.
            points = a != null ? a.ToList() : null;
            values = b != null ? b.ToList() : null;
        }
    }
}

namespace Loading
{
    /// <summary>
    /// Статистика 1
    /// </summary>
    public class PriceQuote : EntityBase, AbstractTypeRule, IEntity, IRecord
    {
        /// <summary>
        /// Source, Unit and Amount are set independently. Source and Unit start null and Amount
        /// starts at 0, and nothing here ties Amount to Unit or checks either one.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private INodeInfo source;
        public virtual INodeInfo Source { get => source; set => source = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Node unit;
        public virtual Node Unit { get => unit; set => unit = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double amount;
        public virtual double Amount { get => amount; set => amount = value; }
    }
}

namespace Model
{
    /// <summary>
    /// Касательная 
    /// </summary>
    public class DocumentRecord : EntityBase, IPivotBinding, IEntity, IRecord, ConversionInput, Contact, IDescribable, IEditable
    {
        /// <summary>
        /// These explicit implementations route IPivotBinding.Pivot to Header and Extent to Footer.
        /// Code holding the object only as IPivotBinding therefore reads and writes the same
        /// fields, and the interface names stay off the class's public surface. Because Header and
        /// Footer are virtual, an override of either also changes what the interface returns.
        /// </summary>
        Curve2 IPivotBinding.Pivot { get => Header; set => Header = value; }
        AbstractTypeRule IPivotBinding.Extent { get => Footer; set => Footer = value; }

        /// <summary>
        /// Прямая линия X на графике.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 header = new Polyline();
        public virtual Curve2 Header { get => header; set => header = value; }

        /// <summary>
        /// Header starts as a fresh Polyline for each instance, but Footer starts null. A caller
        /// reading Extent through the interface must therefore handle null.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractTypeRule footer = null;
        public virtual AbstractTypeRule Footer { get => footer; set => footer = value; }
    }

    /// <summary>
    /// Follows the same forwarding pattern as DocumentRecord: Pivot maps to Body and Extent maps to
    /// Signature. Body defaults to a new Polyline and Signature defaults to null.
    /// </summary>
    public class ReportRecord : EntityBase, IPivotBinding, IEntity, IRecord, ConversionInput, Contact, IDescribable, IEditable
    {
        Curve2 IPivotBinding.Pivot { get => Body; set => Body = value; }
        AbstractTypeRule IPivotBinding.Extent { get => Signature; set => Signature = value; }

        /// <summary>
        /// Прямая линия X на графике.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 body = new Polyline();
        public virtual Curve2 Body{ get => body; set => body = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractTypeRule signature = null;
        public virtual AbstractTypeRule Signature { get => signature; set => signature = value; }
    }

    /// <summary>
    /// Pivot forwards to Title and Extent forwards to Notes. Title starts as an empty Polyline and
    /// Notes starts null, so only the pivot side is usable on a fresh instance.
    /// </summary>
    public class InvoiceRecord : EntityBase, IPivotBinding, IEntity, IRecord, ConversionInput, Contact, IDescribable, IEditable
    {
        Curve2 IPivotBinding.Pivot { get => Title; set => Title = value; }
        AbstractTypeRule IPivotBinding.Extent { get => Notes; set => Notes = value; }

        /// <summary>
        /// Линия тренда
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 title = new Polyline();
        public virtual Curve2 Title { get => title; set => title = value; }


        /// <summary>
        /// Линия тренда2
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractTypeRule notes = null;
        public virtual AbstractTypeRule Notes { get => notes; set => notes = value; }
    }

    /// <summary>
    /// Pivot forwards to Summary and Extent forwards to Details, with the same defaults as the
    /// other pivot records: a new Polyline and null.
    /// </summary>
    public class ShipmentRecord : EntityBase, IPivotBinding, IEntity, IRecord, ConversionInput, Contact, IDescribable, IEditable
    {
        Curve2 IPivotBinding.Pivot { get => Summary; set => Summary = value; }
        AbstractTypeRule IPivotBinding.Extent { get => Details; set => Details = value; }

        /// <summary>
        /// Линия тренда
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 summary = new Polyline();
        public virtual Curve2 Summary { get => summary; set => summary = value; }


        /// <summary>
        /// Линия тренда2
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractTypeRule details = null;
        public virtual AbstractTypeRule Details { get => details; set => details = value; }
    }

    /// <summary>
    /// IParentBinding.Parent reads and writes Start. Limits is not part of that interface and
    /// starts null, unlike the records below that default a ConvertedValue to a new EntryList.
    /// </summary>
    public class ContractRecord : EntityBase, IParentBinding, IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
    {
        Element2 IParentBinding.Parent { get => Start; set => Start = value; }

        /// <summary>
        /// Ось X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element2 start = null;
        public virtual Element2 Start { get => start; set => start = value; }

        /// <summary>
        /// Ось Y
        /// Шкала Y
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConvertedValue limits = null;
        public virtual ConvertedValue Limits { get => limits; set => limits = value; }
    }

    /// <summary>
    /// Implements only IEditable and IRecord, not IEntity or ConversionInput as most records here
    /// do. Rate starts at 0 and Tax starts null.
    /// </summary>
    public class Adjustment : EntityBase, IEditable, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double rate = 0;
        public virtual double Rate { get => rate; set => rate = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NodeSet tax = null;
        public virtual NodeSet Tax { get => tax; set => tax = value; }
    }

    /// <summary>
    /// Тренд
    /// </summary>
    public class OrderRecord : EntityBase, IBindingSet, IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
    {
        /// <summary>
        /// IBindingSet maps Kind to Status, Children to Items, Placement to Target and Root to
        /// Origin15. The Children getter returns the same list object as Items, so adding through
        /// the interface changes Items. The setter replaces the list reference.
        /// </summary>
        BindingKind IBindingSet.Kind { get => Status; set => Status = value; }
        List<IParentBinding> IBindingSet.Children { get => Items; set => Items = value; }
        ConvertedValue IBindingSet.Placement { get => Target; set => Target = value; }
        Element2 IBindingSet.Root { get => Origin15; set => Origin15 = value; }

        /// <summary>
        /// Ось X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element2 origin15 = null;        
        public virtual Element2 Origin15 { get => origin15; set => origin15 = value; }

        /// <summary>
        /// Ось Y
        /// Шкала Y
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConvertedValue target = new EntryList();
        /// <summary>
        /// Each instance gets its own EntryList, so Placement is non-null until someone assigns
        /// null explicitly.
        /// </summary>
        public virtual ConvertedValue Target { get => target; set => target = value; }


        /// <summary>
        /// Линии
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IParentBinding> items = new List<IParentBinding>();
        /// <summary>
        /// Starts as an empty list per instance. Assigning a new list discards the old one, and a
        /// null assignment is stored as is.
        /// </summary>
        public virtual List<IParentBinding> Items { get => items; set => items = value; }


        /// <summary>
        /// Тип тренда Линейный
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingKind status = BindingKind.Linear;
        /// <summary>
        /// A new record reports BindingKind.Linear until the kind is changed through Status or
        /// through IBindingSet.Kind.
        /// </summary>
        public virtual BindingKind Status { get => status; set => status = value; }
    }

    /// <summary>
    /// Тренд окончательный для графика
    /// </summary>
    public class LinkHolder : EntityBase, IDescribable, IRecord, ConversionInput, IEntity
    {
        /// <summary>
        /// Holds one PointIndexSet reference that starts null. Nothing in this class fills it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private PointIndexSet reference = null;
        public virtual PointIndexSet Reference { get => reference; set => reference = value; }
    }

    /// <summary>
    /// Owner starts null, while Balance starts as a new EntryList. Balance is therefore the only
    /// member guaranteed non-null on a fresh instance.
    /// </summary>
    public class Account : EntityBase, IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConstraintGroup owner = null;
        public virtual ConstraintGroup Owner { get => owner; set => owner = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConvertedValue balance = new EntryList();
        public virtual ConvertedValue Balance { get => balance; set => balance = value; }
    }

    /// <summary>
    /// График
    /// </summary>
    public class LedgerEntry : EntityBase, IPivotBinding, IEntity, IRecord, ConversionInput, Contact, IDescribable, IEditable
    {
        /// <summary>
        /// Uses the same forwarding as the other pivot records: Pivot maps to Debit and Extent maps
        /// to Credit. Unlike them, Debit starts null rather than as a Polyline, so Pivot can return
        /// null on a fresh instance.
        /// </summary>
        Curve2 IPivotBinding.Pivot { get => Debit; set => Debit = value; }
        AbstractTypeRule IPivotBinding.Extent { get => Credit; set => Credit = value; }

        /// <summary>
        /// Прямая линия X на графике.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Curve2 debit = null;
        public virtual Curve2 Debit { get => debit; set => debit = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractTypeRule credit = null;
        public virtual AbstractTypeRule Credit { get => credit; set => credit = value; }
    }

    /// <summary>
    /// График окончательный
    /// </summary>
    public class EntryGroup : EntityBase, IEditable, IRecord, IDescribed
    {
        /// <summary>
        /// Both fields are readonly and assigned only in the constructor, so the parent and the
        /// child collection reference cannot be swapped later.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly Account parent;
        public virtual Account Parent { get => parent; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<LedgerEntry> children;
        public virtual ReadOnlyCollection<LedgerEntry> Children { get => children; }

        /// <summary>
        /// Stores both arguments as given, with no null checks. ReadOnlyCollection wraps an
        /// existing list rather than copying it, so changes made by whoever owns the underlying
        /// list still appear through Children.
        /// </summary>
        public EntryGroup(Account a, ReadOnlyCollection<LedgerEntry> b) { parent = a; children = b; }
    }

    /// <summary>
    /// Тренд
    /// </summary>
    public class ReceiptRecord : EntityBase, IBindingSet, IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
    {
        /// <summary>
        /// IBindingSet maps Kind to State, Children to Lines, Placement to Secondary and Root to
        /// Primary. The defaults match OrderRecord: a null root, a new EntryList, an empty list and
        /// Linear.
        /// </summary>
        BindingKind IBindingSet.Kind { get => State; set => State = value; }
        List<IParentBinding> IBindingSet.Children { get => Lines; set => Lines = value; }
        ConvertedValue IBindingSet.Placement { get => Secondary; set => Secondary = value; }
        Element2 IBindingSet.Root { get => Primary; set => Primary = value; }

        /// <summary>
        /// Ось X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element2 primary = null;
        public virtual Element2 Primary { get => primary; set => primary = value; }

        /// <summary>
        /// Единица Y
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConvertedValue secondary = new EntryList();
        public virtual ConvertedValue Secondary { get => secondary; set => secondary = value; }


        /// <summary>
        /// Линии
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IParentBinding> lines = new List<IParentBinding>();
        /// <summary>
        /// The interface getter hands out this same list, so additions through IBindingSet.Children
        /// land in Lines.
        /// </summary>
        public virtual List<IParentBinding> Lines { get => lines; set => lines = value; }


        /// <summary>
        /// Тип тренда Линейный
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingKind state = BindingKind.Linear;
        public virtual BindingKind State { get => state; set => state = value; }
    }

    /// <summary>
    /// Тренд
    /// </summary>
    public class BatchRecord : EntityBase, IMemberBinding, IEntity, IRecord, ConversionInput, IEditable
    {
        /// <summary>
        /// IMemberBinding.Members forwards to Records, so both names expose one list object. Seal
        /// is not part of the interface and starts null.
        /// </summary>
        List<Element3> IMemberBinding.Members { get => Records; set => Records = value; }


        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Element3> records = new List<Element3>();
        public virtual List<Element3> Records { get => records; set => records = value; }
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private NodeSet seal = null;
        public virtual NodeSet Seal { get => seal; set => seal = value; }
    }

    /// <summary>
    /// Точка линии тренда
    /// </summary>
    public class NoteRecord : EntityBase, IParentBinding, IEntity, IRecord, ConversionInput, IPersistable, IDescribable
    {
        /// <summary>
        /// IParentBinding.Parent forwards to Ticket, which starts null. Unlike most sibling
        /// records, this class does not implement IEditable.
        /// </summary>
        Element2 IParentBinding.Parent { get => Ticket; set => Ticket = value; }

        /// <summary>
        /// Ось X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element2 ticket = null;
        public virtual Element2 Ticket { get => ticket; set => ticket = value; }
    }

    /// <summary>
    /// Линия тренда
    /// </summary>
    public class PaymentRecord : EntityBase, IBindingSet, IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
    {
        /// <summary>
        /// IBindingSet maps Kind to Phase, Children to Entries, Placement to Receipt and Root to
        /// Issuer. Receipt starts as a new EntryList and Phase starts as Linear.
        /// </summary>
        BindingKind IBindingSet.Kind { get => Phase; set => Phase = value; }
        List<IParentBinding> IBindingSet.Children { get => Entries; set => Entries = value; }
        ConvertedValue IBindingSet.Placement { get => Receipt; set => Receipt = value; }
        Element2 IBindingSet.Root { get => Issuer; set => Issuer = value; }

        /// <summary>
        /// Ось X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element2 issuer = null;
        public virtual Element2 Issuer { get => issuer; set => issuer = value; }

        /// <summary>
        /// Ось Y
        /// Шкала Y
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConvertedValue receipt = new EntryList();
        public virtual ConvertedValue Receipt { get => receipt; set => receipt = value; }


        /// <summary>
        /// Список линий(членов)
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IParentBinding> entries = new List<IParentBinding>();
        /// <summary>
        /// Replacing this list through the setter or through IBindingSet.Children swaps the
        /// reference. Code that kept the earlier list keeps seeing the old contents.
        /// </summary>
        public virtual List<IParentBinding> Entries { get => entries; set => entries = value; }


        /// <summary>
        /// Тип тренда Линейный
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private BindingKind phase = BindingKind.Linear;
        public virtual BindingKind Phase { get => phase; set => phase = value; }
    }

    public class RefundRecord : EntityBase, IParentBinding, IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
    {
        /// <summary>
        /// IParentBinding.Parent forwards to Recipient. Signer is outside the interface and starts
        /// null.
        /// </summary>
        Element2 IParentBinding.Parent { get => Recipient; set => Recipient = value; }

        /// <summary>
        /// Ось X
        /// Единица X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Element2 recipient = null;
        public virtual Element2 Recipient {get => recipient; set => recipient = value; }

        /// <summary>
        /// Ось Y
        /// Единица X
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ConvertedValue signer = null;
        public virtual ConvertedValue Signer { get => signer; set => signer = value; }
    }

    
}


namespace Models
{
    /// <summary>
    /// шкала Y
    /// </summary>
    public class EntryList : EntityBase, ConvertedValue, IEntity, IRecord, ConversionInput
    {
        /// <summary>
        /// Implements ConvertedValue itself, which is why several records can default their
        /// ConvertedValue properties to a new EntryList. Each instance starts with its own empty
        /// list of Sample, and the setter replaces that list rather than merging into it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<Sample> entries = new List<Sample>();
        public virtual List<Sample> Entries { get => entries; set => entries = value; }
    }
}
