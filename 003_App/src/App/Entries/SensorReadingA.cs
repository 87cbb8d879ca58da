/*
 * Holds nine double values and one integer as plain mutable state. Each value is exposed through a
 * virtual property that reads or writes its private field directly, with no validation, conversion
 * or relation between values. A new instance reports 0 for every value.
 */
using MongoDB.Bson;
using Newtonsoft.Json;
using App.Core;

namespace App.Entries
{
    public class SensorReadingA : EntityBase, ItemEntry, IResettable, IValued
    {
        /// <summary>
        /// The setters keep NaN and infinities unchanged. A comparison such as Alpha == Alpha is
        /// false when Alpha holds NaN.
        /// </summary>
        private double alpha;
        private double beta;
        private double gamma;
        private double delta;
        private double epsilon;
        private double zeta;
        private double eta;
        private double theta;
        private double iota;
        /// <summary>
        /// Kappa is an integer, so a double needs an explicit cast that truncates: (int)7.8 gives
        /// 7.
        /// </summary>
        private int kappa;
        public virtual double Alpha
        {
            get { return alpha; }
            set { alpha = value; }
        }
        public virtual double Beta
        {
            get { return beta; }
            set { beta = value; }
        }
        public virtual double Gamma
        {
            get { return gamma; }
            set { gamma = value; }
        }
        public virtual double Delta
        {
            get { return delta; }
            set { delta = value; }
        }
        public virtual double Epsilon
        {
            get { return epsilon; }
            set { epsilon = value; }
        }
        public virtual double Zeta
        {
            get { return zeta; }
            set { zeta = value; }
        }
        public virtual double Eta
        {
            get { return eta; }
            set { eta = value; }
        }
        public virtual double Theta
        {
            get { return theta; }
            set { theta = value; }
        }
        public virtual double Iota
        {
            get { return iota; }
            set { iota = value; }
        }
        public virtual int Kappa
        {
            get { return kappa; }
            set { kappa = value; }
        }
    }
}
