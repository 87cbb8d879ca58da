/*
 * Holds one labelled entry as plain mutable state: an integer count, three double values and a
 * caption string. Each value sits behind a virtual property that reads or writes its private field
 * with no checks, so a value such as -1.5 or NaN is stored exactly as given.
 */
using MongoDB.Bson;
using Newtonsoft.Json;
using App.Core;
using Contouring.Text;

namespace App.Entries
{
    public class LabelRecord : EntityBase, ItemEntry, IResettable, IValued
    {
        private int count;
        private double opacity;
        private double density;
        private double brightness;
        public virtual string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        public virtual int Count
        {
            get { return count; }
            set { count = value; }
        }
        public virtual double Opacity
        {
            get { return opacity; }
            set { opacity = value; }
        }
        public virtual double Density
        {
            get { return density; }
            set { density = value; }
        }
        public virtual double Brightness
        {
            get { return brightness; }
            set { brightness = value; }
        }
        /// <summary>
        /// Instance field initializers run before the EntityBase constructor, so Caption already
        /// holds the StringTable value while the base constructor runs.
        /// </summary>
        private string caption = StringTable.GetString1();
    }
}
