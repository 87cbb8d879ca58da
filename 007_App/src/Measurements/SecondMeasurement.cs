/*
 * Holds one record of numeric sensor values and direction vectors as plain settable properties,
 * with no logic of its own, grouped by the attribute on each property. It follows the same
 * attribute layout as FirstMeasurement but has fewer detail values, 28 scalars instead of 30. Code
 * that reads the attributes decides how each group is used, so a property's group changes only by
 * changing its attribute.
 */
namespace Measurements {
    using App.Descriptors;
    using x1fdc9f931fe6afce;
    using ShapeModels;
    using ModelBases;
    using xc784731f958ef073;
    
    
    /// <summary>
    /// Apart from the data properties, Label is the only member declared here; members the listed
    /// interfaces require are not declared in this class.
    /// </summary>
    public class SecondMeasurement : ModelBase, ITrackable, IReportable, IBandHandler, IConfigurable, IEntity, FilterItem, ElementFilterItem, IDisplayable, IFilterable {
        /// <summary>
        /// Being an auto-property override, Label stores its value here rather than going through
        /// the base class's accessors.
        /// </summary>
        public override string Label { get; set; }
        
        /// <summary>
        /// Sensor01 and Sensor02 are the only values tagged Spanning.
        /// </summary>
        [Spanning]
        public virtual double Sensor01 { get; set; }
        
        [Spanning]
        public virtual double Sensor02 { get; set; }
        
        /// <summary>
        /// Sensor03 shares HeadingDescriptor with Probe03, giving the heading group one scalar and
        /// one vector.
        /// </summary>
        [HeadingDescriptor]
        public virtual double Sensor03 { get; set; }
        
        /// <summary>
        /// Probe01 through Probe04 each take a different attribute: detail, note, heading and
        /// weight text, in that order.
        /// </summary>
        [DetailDescriptor]
        public virtual DirectionVector Probe01 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual DirectionVector Probe02 { get; set; }
        
        [HeadingDescriptor]
        public virtual DirectionVector Probe03 { get; set; }
        
        [WeightTextDescriptor]
        public virtual DirectionVector Probe04 { get; set; }
        
        /// <summary>
        /// Sensor04 through Sensor09 are the six scalar detail values, two fewer than in
        /// FirstMeasurement.
        /// </summary>
        [DetailDescriptor]
        public virtual double Sensor04 { get; set; }
        
        [DetailDescriptor]
        public virtual double Sensor05 { get; set; }
        
        [DetailDescriptor]
        public virtual double Sensor06 { get; set; }
        
        [DetailDescriptor]
        public virtual double Sensor07 { get; set; }
        
        [DetailDescriptor]
        public virtual double Sensor08 { get; set; }
        
        [DetailDescriptor]
        public virtual double Sensor09 { get; set; }
        
        /// <summary>
        /// Sensor10 through Sensor15 are the six scalar note values; Probe02 is the note group's
        /// vector.
        /// </summary>
        [RankLevelOffsetNoteDescriptor]
        public virtual double Sensor10 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Sensor11 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Sensor12 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Sensor13 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Sensor14 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Sensor15 { get; set; }
        
        /// <summary>
        /// Hint values run from Sensor16 to Sensor28, twelve tagged properties in all.
        /// </summary>
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor16 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor17 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor18 { get; set; }
        
        /// <summary>
        /// Sensor19 lies between hint values but carries no attribute, so it belongs to none of the
        /// descriptor groups.
        /// </summary>
        public virtual double Sensor19 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor20 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor21 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor22 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor23 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor24 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor25 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor26 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor27 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Sensor28 { get; set; }
    }
}
