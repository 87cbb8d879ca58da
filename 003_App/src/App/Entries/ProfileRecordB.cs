/*
 * Holds six double values and two strings as plain mutable state. Each value sits behind a virtual
 * property that reads or writes its own private field without checks. The doubles start at 0, and
 * both strings start from the StringTable value.
 */
using System;
using MongoDB.Bson;
using Newtonsoft.Json;
using App.Core;
using Contouring.Text;

namespace App.Entries
{
    public class ProfileRecordB : EntityBase, ItemEntry, IResettable, IValued
    {
        private double tilt;
        private double span;
        private double pitch;
        private double yaw;
        private double roll;
        private double lift;
        public virtual double Tilt
        {
            get { return tilt; }
            set { tilt = value; }
        }
        public virtual double Span
        {
            get { return span; }
            set { span = value; }
        }
        public virtual double Pitch
        {
            get { return pitch; }
            set { pitch = value; }
        }
        /// <summary>
        /// Setting TitleText or NoteText to null stores null, and nothing here restores the
        /// StringTable value afterwards.
        /// </summary>
        public virtual string TitleText
        {
            get { return titleText; }
            set { titleText = value; }
        }
        public virtual string NoteText
        {
            get { return noteText; }
            set { noteText = value; }
        }
        public virtual double Yaw
        {
            get { return yaw; }
            set { yaw = value; }
        }
        public virtual double Roll
        {
            get { return roll; }
            set { roll = value; }
        }
        public virtual double Lift
        {
            get { return lift; }
            set { lift = value; }
        }
        /// <summary>
        /// These initializers run for each new instance before the EntityBase constructor, so both
        /// strings are already set while the base class is being constructed.
        /// </summary>
        private string titleText = StringTable.GetString1();
        private string noteText = StringTable.GetString1();
    }
}
