/*
 * Declares six record entities: Product, Invoice, Order, Customer, Shipment and Delivery. All of
 * them derive from EntityBase and implement the same four interfaces. Each one holds an overridden
 * Name, numeric figures, BaseShape references and a CurrentStage. There are no methods here, so
 * every value is a plain auto-property that callers set and read directly. Because all members are
 * virtual, subclasses or proxies can override them.
 */
using App.Core;
using App.Parameters;
using Annotations4;
using x1fdc9f931fe6afce;

namespace App.Instruments2
{
	public class Product : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double Width { get; set; }
		[IndexLabelTag]
		public virtual double Height { get; set; }
		[IndexLabelTag]
		public virtual double Depth { get; set; }
		[IndexLabelTag]
		public virtual double Weight { get; set; }
		[IndexLabelTag]
		public virtual double Mass { get; set; }

		/// <summary>
		/// Origin and Anchor are separate BaseShape references that nothing here initializes, so
		/// both stay null until assigned.
		/// </summary>
		public virtual BaseShape Origin { get; set; }
		public virtual BaseShape Anchor { get; set; }

		public virtual Frequency Measurement { get; set; }

		/// <summary>
		/// Every new Product starts at Convention.abc until a caller changes it, and the other
		/// record types in this namespace that have a CurrentStage do the same.
		/// </summary>
		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Invoice : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double Subtotal { get; set; }
		[IndexLabelTag]
		public virtual double Tax { get; set; }
		[IndexLabelTag]
		public virtual double Discount { get; set; }
		/// <summary>
		/// Total is stored as given. Nothing in this class computes it from Subtotal, Tax and
		/// Discount, so a caller that changes one of those must also update Total itself.
		/// </summary>
		[IndexLabelTag]
		public virtual double Total { get; set; }

		public virtual BaseShape Billing { get; set; }
		public virtual BaseShape Shipping { get; set; }

		public virtual Frequency Measurement { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Order : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double Quantity { get; set; }
		[IndexLabelTag]
		public virtual double UnitPrice { get; set; }
		[IndexLabelTag]
		public virtual double LineTotal { get; set; }
		[IndexLabelTag]
		public virtual double Tax { get; set; }
		[IndexLabelTag]
		public virtual double GrandTotal { get; set; }

		/// <summary>
		/// An order keeps three independent BaseShape roles. They may point to the same object or
		/// be left null.
		/// </summary>
		public virtual BaseShape PlacedBy { get; set; }
		public virtual BaseShape ShipTo { get; set; }
		public virtual BaseShape BillTo { get; set; }

		/// <summary>
		/// Channel has the same Frequency type as Measurement on the other records, but under a
		/// different name, so code that reads Measurement generically will not find it on Order.
		/// </summary>
		public virtual Frequency Channel { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Customer : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double LoyaltyScore { get; set; }

		public virtual BaseShape Address { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Shipment : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		public virtual BaseShape Origin { get; set; }
		public virtual Frequency Measurement { get; set; }

		[IndexLabelTag]
		public virtual double Weight { get; set; }
		[IndexLabelTag]
		public virtual double Length { get; set; }
		[IndexLabelTag]
		public virtual double Width { get; set; }
		[IndexLabelTag]
		public virtual double Height { get; set; }
		[IndexLabelTag]
		public virtual double Volume { get; set; }

		/// <summary>
		/// Insurance is the only double in this file without [IndexLabelTag].
		/// </summary>
		public virtual double Insurance { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;
	}
	public class Delivery : EntityBase, Element2, IResettable, IValued, IRecord
	{
		public override string Name { get; set; }

		[IndexLabelTag]
		public virtual double Distance { get; set; }

		public virtual BaseShape Destination { get; set; }

		public virtual Convention CurrentStage { get; set; } = Convention.abc;

		/// <summary>
		/// Lane takes any UnknownSection, such as the Reading and Sample types declared alongside
		/// these records.
		/// </summary>
		public virtual UnknownSection Lane { get; set; }
		public virtual Frequency Measurement { get; set; }
	}
}
