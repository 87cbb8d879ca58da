/*
 * Groups twenty-one holder objects from StateHolders, one per property, into a single EntityBase
 * that also implements IStateful and IRecord. Because it is IStateful, it can sit in an
 * EntryCollection's list beside a Record. Each slot is created by its initializer when the set is
 * constructed, so a new SettingsSet has no null slot until a setter assigns one.
 */
using App.Contracts3;
using StateHolders;

namespace App.Parsing
{
    public class SettingsSet : EntityBase, IStateful, IRecord
    {
        /// <summary>
        /// The setters accept any instance, including null, so code that reads a slot after
        /// assignment cannot rely on the default holder.
        /// </summary>
        public virtual ChannelHolder Slot1 { get; set; } = new ChannelHolder();
        public virtual BufferHolder Slot2 { get; set; } = new BufferHolder();
        public virtual RouteHolder Slot3 { get; set; } = new RouteHolder();
        public virtual MapHolder Slot4 { get; set; } = new MapHolder();
        public virtual PathHolder Slot5 { get; set; } = new PathHolder();
        public virtual CounterHolder Slot6 { get; set; } = new CounterHolder();
        public virtual StackHolder Slot7 { get; set; } = new StackHolder();
        public virtual GaugeHolder Slot8 { get; set; } = new GaugeHolder();
        public virtual TableHolder Slot9 { get; set; } = new TableHolder();
        public virtual WindowHolder Slot10 { get; set; } = new WindowHolder();
        public virtual SourceHolder Slot11 { get; set; } = new SourceHolder();
        public virtual SetHolder Slot12 { get; set; } = new SetHolder();
        public virtual MeterHolder Slot13 { get; set; } = new MeterHolder();
        public virtual FilterHolder Slot14 { get; set; } = new FilterHolder();
        public virtual TargetHolder Slot15 { get; set; } = new TargetHolder();
        public virtual ListHolder Slot16 { get; set; } = new ListHolder();
        public virtual TimerHolder Slot17 { get; set; } = new TimerHolder();
        public virtual QueueHolder Slot18 { get; set; } = new QueueHolder();
        public virtual ProbeHolder Slot19 { get; set; } = new ProbeHolder();
        public virtual ScaleHolder Slot20 { get; set; } = new ScaleHolder();
        public virtual SinkHolder Slot21 { get; set; } = new SinkHolder();

        public SettingsSet()
        {
        }
    }
}
