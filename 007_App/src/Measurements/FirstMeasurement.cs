/*
 * Holds one record of numeric channels and direction vectors as plain settable properties, with no
 * logic of its own. The attribute on each property places it in a group: spanning, heading,
 * detail, note, hint or weight text. Code that reads these attributes decides how each value is
 * treated, so moving an attribute changes a property's group without changing its value. Every
 * property is virtual, and Label also overrides the base.
 */
namespace Measurements {
    using App.Descriptors;
    using x1fdc9f931fe6afce;
    using ShapeModels;
    using ModelBases;
    using xc784731f958ef073;
    
    
    /// <summary>
    /// The only member declared here besides the data properties is the Label override; members the
    /// listed interfaces require are not declared in this class.
    /// </summary>
    public class FirstMeasurement : ModelBase, ITrackable, IReportable, IBandHandler, IConfigurable, IEntity, FilterItem, ElementFilterItem, IDisplayable, IFilterable {
        /// <summary>
        /// An auto-property override keeps Label in this class's own backing field, so the base
        /// class's Label accessors are not called through it.
        /// </summary>
        public override string Label { get; set; }
        
        /// <summary>
        /// Channel01 and Channel02 are the only two values tagged Spanning.
        /// </summary>
        [Spanning]
        public virtual double Channel01 { get; set; }
        
        [Spanning]
        public virtual double Channel02 { get; set; }
        
        /// <summary>
        /// Channel03 and Curve03 both carry HeadingDescriptor, so the heading group holds one
        /// scalar and one vector.
        /// </summary>
        [HeadingDescriptor]
        public virtual double Channel03 { get; set; }
        
        /// <summary>
        /// Each of the four DirectionVector properties carries a different attribute: Curve01
        /// detail, Curve02 note, Curve03 heading and Curve04 weight text.
        /// </summary>
        [DetailDescriptor]
        public virtual DirectionVector Curve01 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual DirectionVector Curve02 { get; set; }
        
        [HeadingDescriptor]
        public virtual DirectionVector Curve03 { get; set; }
        
        [WeightTextDescriptor]
        public virtual DirectionVector Curve04 { get; set; }
        
        /// <summary>
        /// Channel04 through Channel11 make up the eight scalar detail values, alongside Curve01.
        /// </summary>
        [DetailDescriptor]
        public virtual double Channel04 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel05 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel06 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel07 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel08 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel09 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel10 { get; set; }
        
        [DetailDescriptor]
        public virtual double Channel11 { get; set; }
        
        /// <summary>
        /// Channel12 through Channel17 are the six scalar note values; Curve02 is the note group's
        /// vector.
        /// </summary>
        [RankLevelOffsetNoteDescriptor]
        public virtual double Channel12 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Channel13 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Channel14 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Channel15 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Channel16 { get; set; }
        
        [RankLevelOffsetNoteDescriptor]
        public virtual double Channel17 { get; set; }
        
        /// <summary>
        /// Hint values run from Channel18 to Channel30, twelve tagged properties in all.
        /// </summary>
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel18 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel19 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel20 { get; set; }
        
        /// <summary>
        /// Channel21 lies between hint values but carries no attribute, so it belongs to none of
        /// the descriptor groups.
        /// </summary>
        public virtual double Channel21 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel22 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel23 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel24 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel25 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel26 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel27 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel28 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel29 { get; set; }
        
        [RankLevelOffsetHintDescriptor]
        public virtual double Channel30 { get; set; }
    }
}
