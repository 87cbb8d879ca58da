/*
 * Gathers what is known about one room into a mutable record: the Revit Room, an optional link
 * instance and mechanical Space, two points, number and name, level, phase, two Density limits, a
 * list of ElementStyle entries, a description and a BoundingVolume extent. The constructor fixes
 * every starting value. After that each property is a plain pass-through to its field, so the
 * record keeps no relation between values, for example between IsLinked and LinkInstance.
 */
using System.Collections.Generic;
using Modes;
using App.Queries;
using Core;
using Geometry;

namespace RoomData {
    public class RoomRecord : IDescribable {
        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Architecture.Room roomElement;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.RevitLinkInstance linkInstance;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Mechanical.Space mechanicalSpace;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ location;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.XYZ origin;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isLinked;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string number;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string name;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Level level;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Autodesk.Revit.DB.Phase phase;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Density bottomLimit;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private Density topLimit;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private System.Collections.Generic.List<ElementStyle> styles;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string description;

        [System.Diagnostics.DebuggerBrowsableAttribute(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BoundingVolume extent;

        /// <summary>
        /// References start null and IsLinked starts false, so a consumer must expect any of them
        /// to be unset. Only Styles and Description get ready-made values besides the two limits.
        /// </summary>
        public RoomRecord() {
            roomElement = null;
            linkInstance = null;
            mechanicalSpace = null;
            location = null;
            origin = null;
            isLinked = false;
            number = null;
            name = null;
            level = null;
            phase = null;
            // The bottom and top limits start at different Density members, Value8 and Value0, so
            // any code comparing them sees this pair on a fresh record.
            bottomLimit = Density.Value8;
            topLimit = Density.Value0;
            // A fresh empty list, so Styles can be enumerated or added to at once without a null
            // check. The setter can still replace it with null or with a list shared by another
            // record.
            styles = new System.Collections.Generic.List<ElementStyle>();
            // Description takes its starting text from the shared string table, the same source
            // that seeds Notes, Footer and Remark in the schedule records.
            description = App.Strings.StringTable.Text9();
            extent = null;
        }
        
        public virtual Autodesk.Revit.DB.Architecture.Room RoomElement {
            get => roomElement;
            set => roomElement = value;
        }
        
        public virtual Autodesk.Revit.DB.RevitLinkInstance LinkInstance {
            get => linkInstance;
            set => linkInstance = value;
        }
        
        /// <summary>
        /// Returns the live list, not a copy, so items added through the getter change this
        /// record's styles directly.
        /// </summary>
        public virtual System.Collections.Generic.List<ElementStyle> Styles {
            get => styles;
            set => styles = value;
        }
        
        public virtual Autodesk.Revit.DB.Mechanical.Space MechanicalSpace {
            get => mechanicalSpace;
            set => mechanicalSpace = value;
        }
        
        public virtual Autodesk.Revit.DB.XYZ Location {
            get => location;
            set => location = value;
        }
        
        public virtual Autodesk.Revit.DB.XYZ Origin {
            get => origin;
            set => origin = value;
        }
        
        public virtual bool IsLinked {
            get => isLinked;
            set => isLinked = value;
        }
        
        public virtual string Number {
            get => number;
            set => number = value;
        }
        
        public virtual string Name {
            get => name;
            set => name = value;
        }
        
        public virtual Autodesk.Revit.DB.Level Level {
            get => level;
            set => level = value;
        }
        
        public virtual Autodesk.Revit.DB.Phase Phase {
            get => phase;
            set => phase = value;
        }
        
        public virtual Density BottomLimit {
            get => bottomLimit;
            set => bottomLimit = value;
        }
        
        public virtual Density TopLimit {
            get => topLimit;
            set => topLimit = value;
        }
        
        public virtual string Description {
            get => description;
            set => description = value;
        }
        
        /// <summary>
        /// Extent starts null and only ever holds what a caller assigns; nothing in the record
        /// computes it from Location or the room.
        /// </summary>
        public virtual BoundingVolume Extent {
            get => extent;
            set => extent = value;
        }
    }
}
