/*
 * Holds seven double values and two flags as plain mutable state. Each value is exposed through a
 * virtual property over its own private field, with no checks and no dependency between values.
 * The doubles start at 0 and the flags start at false.
 */
using MongoDB.Bson;
using Newtonsoft.Json;
using App.Core;

namespace App.Entries
{
    public class SensorReadingB : EntityBase, ItemEntry, IResettable, IValued
    {
        /// <summary>
        /// Any double, including negatives, NaN or infinity, is stored exactly as assigned.
        /// </summary>
        private double mu;
        private double nu;
        private double xi;
        private double omicron;
        private double pi;
        private double rho;
        private double sigma;
        /// <summary>
        /// Both flags default to false, so a fresh instance cannot tell a flag that was never set
        /// from one set to false.
        /// </summary>
        private bool tau;
        private bool upsilon;
        public virtual double Mu
        {
            get { return mu; }
            set { mu = value; }
        }
        public virtual double Nu
        {
            get { return nu; }
            set { nu = value; }
        }
        public virtual double Xi
        {
            get { return xi; }
            set { xi = value; }
        }
        public virtual double Omicron
        {
            get { return omicron; }
            set { omicron = value; }
        }
        public virtual double Pi
        {
            get { return pi; }
            set { pi = value; }
        }
        public virtual double Rho
        {
            get { return rho; }
            set { rho = value; }
        }
        public virtual double Sigma
        {
            get { return sigma; }
            set { sigma = value; }
        }
        public virtual bool Tau
        {
            get { return tau; }
            set { tau = value; }
        }
        public virtual bool Upsilon
        {
            get { return upsilon; }
            set { upsilon = value; }
        }
    }
}
