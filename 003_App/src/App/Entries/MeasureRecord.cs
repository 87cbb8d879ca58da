/*
 * Carries six double readings and an integer cycle count as plain mutable state. Every property is
 * a virtual pass-through to its private field with no validation or conversion. A new instance
 * reports 0 for each value, and each setter stores exactly what it receives: setting Voltage to
 * -3.2 reads back as -3.2.
 */
using MongoDB.Bson;
using Newtonsoft.Json;
using App.Core;

namespace App.Entries
{
    public class MeasureRecord : EntityBase, ItemEntry, IResettable, IValued
    {
        private double humidity;
        private double pressure;
        private double temperature;
        private double velocity;
        private double voltage;
        private double current;
        /// <summary>
        /// Unlike the other values this is an integer, so a fractional value needs an explicit
        /// cast, which truncates toward zero: 2.9 becomes 2.
        /// </summary>
        private int cycles;
        public virtual double Humidity
        {
            get { return humidity; }
            set { humidity = value; }
        }
        public virtual double Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }
        public virtual double Temperature
        {
            get { return temperature; }
            set { temperature = value; }
        }
        public virtual double Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }
        public virtual double Voltage
        {
            get { return voltage; }
            set { voltage = value; }
        }
        public virtual double Current
        {
            get { return current; }
            set { current = value; }
        }
        public virtual int Cycles
        {
            get { return cycles; }
            set { cycles = value; }
        }
    }
}
