/*
 * Declares four record types built on Attribute2: Container, Label2, Range2 and Vector3. Each is a
 * set of virtual properties over debugger-hidden fields, with no logic of its own. Label2 text
 * starts from StringTable.Text010() and its Tags list is created per instance. Range2 and Vector3
 * hold three numbers each, starting at 0, and Profile embeds them as Bounds and Offset.
 */
using System.Collections.Generic;
using System.Diagnostics;

using App.Contracts3;
using App.Settings2;
using Geometry;
using Resources;

namespace Records2
{
    public class Container : Attribute2, IRecord
    {
        /// <summary>
        /// Contents starts null, so code that reads a new Container must handle having no Component
        /// until one is assigned.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Component area_room_size = null;
        public virtual Component Contents { get => area_room_size; set =>  area_room_size = value; }
    }

    public class Label2 : Attribute2, IRecord
    {
        /// <summary>
        /// Each of the four strings is filled by its own call to StringTable.Text010() when a
        /// Label2 is constructed.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string str_pension_count = StringTable.Text010();
        public virtual string Title { get => str_pension_count; set => str_pension_count = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string str_house_count = StringTable.Text010();
        public virtual string Subtitle { get => str_house_count; set => str_house_count = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string str_room_recomend_Code = StringTable.Text010();
        public virtual string Caption { get => str_room_recomend_Code; set => str_room_recomend_Code = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string str_size_of_1_home_m2 = StringTable.Text010();
        public virtual string Footer { get => str_size_of_1_home_m2; set => str_size_of_1_home_m2 = value; }

        /// <summary>
        /// Tags is a new empty list per instance, and the getter hands out that list itself, so
        /// adding to it changes this record.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<string> list_str_move_toward_MIDs = new List<string>();
        public virtual List<string> Tags { get => list_str_move_toward_MIDs; set => list_str_move_toward_MIDs = value; }
    }

    /// <summary>
    /// Minimum, Maximum and Nominal are stored independently, so any ordering among them, such as
    /// Minimum ≤ Nominal ≤ Maximum, depends on the callers that set them.
    /// </summary>
    public class Range2 : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_room_usage_silent = 0;
        [TripleSignedAttribute]
        public virtual double Minimum { get => double_room_usage_silent; set => double_room_usage_silent = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_room_usage_Heal = 0;
        [TripleSignedAttribute]
        public virtual double Maximum { get => double_room_usage_Heal; set => double_room_usage_Heal = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_room_usage_Only_people_on_the_wheelchairs = 0;
        [TripleSignedAttribute]
        public virtual double Nominal { get => double_room_usage_Only_people_on_the_wheelchairs; set => double_room_usage_Only_people_on_the_wheelchairs = value; }
    }

    /// <summary>
    /// X, Y and Z all start at 0, so a new Vector3 is the zero vector until its components are
    /// assigned.
    /// </summary>
    public class Vector3 : Attribute2, IRecord
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_Rate_Heal = 0;
        public virtual double X { get => double_Rate_Heal; set => double_Rate_Heal = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_Rate_Only_people_on_the_wheelchairs = 0;
        public virtual double Y { get => double_Rate_Only_people_on_the_wheelchairs; set => double_Rate_Only_people_on_the_wheelchairs = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private double double_Rate_silent = 0;
        public virtual double Z { get => double_Rate_silent; set => double_Rate_silent = value; }
    }
}
