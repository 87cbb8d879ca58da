using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace App.Curves
{
    using Geometry = global::Geometry;
    public class Curve2 : App.Contracts3.EntityBase, INodeInfo, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Levels;
        NodeKind INodeInfo.Kind => Kind24;

        public Curve2(double a, double b, double c, double d, double e, double f, double g, double h, IEnumerable<Geometry.Curve2> i)
        {
            this.rateA = a;
            this.rateB = b;
            this.rateC = c;
            this.rateD = d;
            this.rateE = e;
            this.rateF = f;
            this.rateG = g;
            this.rateH = h;
            this.levels = new ReadOnlyCollection<Geometry.Curve2>(i.ToList<Geometry.Curve2>());
        }

        public virtual NodeKind Kind24
        {
            get
            {
                return this.kind;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateA
        {
            get
            {
                return this.rateA;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateB
        {
            get
            {
                return this.rateB;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateC
        {
            get
            {
                return this.rateC;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateD
        {
            get
            {
                return this.rateD;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateE
        {
            get
            {
                return this.rateE;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateF
        {
            get
            {
                return this.rateF;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateG
        {
            get
            {
                return this.rateG;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateH
        {
            get
            {
                return this.rateH;
            }
        }
        public virtual ReadOnlyCollection<Geometry.Curve2> Levels
        {
            get
            {
                return this.levels;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly NodeKind kind = NodeKind.Curve;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateA;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateB;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateC;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateD;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateE;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateF;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateG;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateH;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<Geometry.Curve2> levels;
    }
    public class FlaggedCurve : App.Contracts3.EntityBase, INodeInfo, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        ReadOnlyCollection<global::Geometry.Curve2> INodeInfo.Links => Levels;
        NodeKind INodeInfo.Kind => Kind19;

        public FlaggedCurve(double a, double b, double c, double d, double e, double f, bool g, IEnumerable<Geometry.Curve2> h)
        {
            this.rateA = a;
            this.rateB = b;
            this.rateC = c;
            this.rateD = d;
            this.rateE = e;
            this.rateF = f;
            this.isActive = g;
            this.levels = new ReadOnlyCollection<Geometry.Curve2>(h.ToList<Geometry.Curve2>());
        }

        public virtual NodeKind Kind19
        {
            get
            {
                return this.kind;
            }
        }
        public virtual double RateA
        {
            get
            {
                return this.rateA;
            }
        }
        public virtual double RateB
        {
            get
            {
                return this.rateB;
            }
        }
        public virtual double RateC
        {
            get
            {
                return this.rateC;
            }
        }
        public virtual double RateD
        {
            get
            {
                return this.rateD;
            }
        }
        public virtual double RateE
        {
            get
            {
                return this.rateE;
            }
        }
        public virtual double RateF
        {
            get
            {
                return this.rateF;
            }
        }
        public virtual bool IsActive
        {
            get
            {
                return this.isActive;
            }
        }
        public virtual ReadOnlyCollection<Geometry.Curve2> Levels
        {
            get
            {
                return this.levels;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly NodeKind kind = NodeKind.FlaggedCurve;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateA;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateB;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateC;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateD;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateE;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateF;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly bool isActive;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<Geometry.Curve2> levels;
    }
}
namespace App.Rates
{
    using Geometry = global::Geometry;
    public partial class RateSet : App.Contracts3.EntityBase, ILoadRange, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        [App.Settings2.SettingProfile05]
        public virtual double RateA
        {
            get
            {
                return this.rateA;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateB
        {
            get
            {
                return this.rateB;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateC
        {
            get
            {
                return this.rateC;
            }
        }
        public RateSet(double a, double b, double c)
        {
            this.rateA = a;
            this.rateB = b;
            this.rateC = c;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateA;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateB;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateC;
    }
    public partial class RateBlock : App.Contracts3.EntityBase, ILoadRange, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        [App.Settings2.SettingProfile05]
        public virtual double RateA
        {
            get
            {
                return this.rateA;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateB
        {
            get
            {
                return this.rateB;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateC
        {
            get
            {
                return this.rateC;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateD
        {
            get
            {
                return this.rateD;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateE
        {
            get
            {
                return this.rateE;
            }
        }
        public RateBlock(double a, double b, double c, double d, double e)
        {
            this.rateA = a;
            this.rateB = b;
            this.rateD = c;
            this.rateC = d;
            this.rateE = e;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateA;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateB;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateD;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateC;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateE;
    }
    public partial class RatePoints : App.Contracts3.EntityBase, ILoadRange, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        [App.Settings2.SettingProfile05]
        public virtual double RateA
        {
            get
            {
                return this.rateA;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateB
        {
            get
            {
                return this.rateB;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateC
        {
            get
            {
                return this.rateC;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateD
        {
            get
            {
                return this.rateD;
            }
        }
        [App.Settings2.SettingProfile05]
        public virtual double RateE
        {
            get
            {
                return this.rateE;
            }
        }
        public RatePoints(double a, double b, double c, double d, double e)
        {
            this.rateA = a;
            this.rateB = b;
            this.rateC = c;
            this.rateD = d;
            this.rateE = e;
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateA;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateB;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateC;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateD;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double rateE;
    }
}
namespace App.Configuration
{
    using Geometry = global::Geometry;
    public class SettingEntry : App.Contracts3.EntityBase, Records4.Contact, Records4.IDescribable, App.Contracts3.IRecord
    {
        public override string Description
        {
            get => description;
            set => description = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = Resources.StringTable.Text010();
        public virtual Geometry.Curve2 Target
        {
            get => target;
            set => target = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Geometry.Curve2 target = null;
    }
    public class ValuedSetting : App.Contracts3.EntityBase
    {
        public override string Description
        {
            get => description;
            set => description = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description = Resources.StringTable.Text010();
        [App.Settings2.SettingProfile05]
        public virtual double Amount
        {
            get => amount;
            set => amount = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double amount = 0.0;
    }
}
namespace App.Portfolio
{
    using Geometry = global::Geometry;
    public class LevelSet : App.Contracts3.EntityBase, ILevelSource, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        public LevelSet(IEnumerable<Geometry.Curve2> a)
        {
            this.items = new ReadOnlyCollection<Geometry.Curve2>(a.ToList<Geometry.Curve2>());
        }
        public virtual ReadOnlyCollection<Geometry.Curve2> Items
        {
            get
            {
                return this.items;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<Geometry.Curve2> items;
    }
    public class Ledger2 : App.Contracts3.EntityBase, IPositionSource, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        public Ledger2(IEnumerable<Geometry.Vector3D> a)
        {
            this.entries = new ReadOnlyCollection<Geometry.Vector3D>(a.ToList<Geometry.Vector3D>());
        }
        public virtual ReadOnlyCollection<Geometry.Vector3D> Entries
        {
            get
            {
                return this.entries;
            }
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly ReadOnlyCollection<Geometry.Vector3D> entries;
    }
    public class Position2 : App.Contracts3.EntityBase, IPositionSource, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        public Position2(int a, Geometry.Vector3 b, double c, Region d)
        {
            this.Quantity = a;
            this.side = b;
            this.price = c;
            this.Holder = d;
        }
        public virtual int Quantity
        {
            get => quantity;
            set => quantity = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int quantity = 0;
        public virtual Geometry.Vector3 Side
        {
            get => side;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Geometry.Vector3 side;
        [App.Settings2.SettingProfile05]
        public virtual double Price
        {
            get => price;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double price;
        public virtual Region Holder
        {
            get => holder;
            set => holder = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Region holder = default(Region);
    }
    public class Order : App.Contracts3.EntityBase, IPositionSource, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        public Order(int a, double b, double c, Geometry.Vector3 d, double e, Region f)
        {
            this.Quantity = a;
            this.Limit = b;
            this.Stop = c;
            this.side = d;
            this.fee = e;
            this.Holder = f;
        }
        public virtual int Quantity
        {
            get => quantity;
            set => quantity = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int quantity = 0;
        [App.Settings2.SettingProfile05]
        public virtual double Limit
        {
            get => limit;
            set => limit = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double limit = 0.0;
        [App.Settings2.SettingProfile05]
        public virtual double Stop
        {
            get => stop;
            set => stop = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private double stop = 0.0;
        public virtual Geometry.Vector3 Side
        {
            get => side;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly Geometry.Vector3 side;
        [App.Settings2.SettingProfile05]
        public virtual double Fee
        {
            get => fee;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double fee;
        public virtual Region Holder
        {
            get => holder;
            set => holder = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Region holder = default(Region);
    }
    public class Charge : App.Contracts3.EntityBase, ILevelSource, App.Contracts3.IEntity, App.Contracts3.IRecord, App.Contracts3.IDescribed
    {
        public Charge(double a)
        {
            this.amount = a;
        }
        [App.Settings2.SettingProfile05]
        public virtual double Amount
        {
            get => amount;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private readonly double amount;
    }
    public class Toggle : App.Contracts3.EntityBase, IPositionSource, App.Contracts3.IEntity, App.Contracts3.IRecord
    {
        public virtual int Count
        {
            get => this.count;
            set => count = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private int count;
        public virtual bool Enabled
        {
            get => enabled;
            set => enabled = value;
        }
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool enabled;
    }
}
