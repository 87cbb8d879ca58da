/*
 * Holds thirteen fixed doubles that are supplied together at construction and can only be read
 * afterwards. Each value goes into a readonly field and is exposed through a matching getter, so
 * the stored values cannot change once an instance is built. Unlike the other models here, it has
 * no parameterless constructor, and it also implements IBounded.
 */
using ModelBases;

namespace App.Models
{
    public class CoefficientSet : IConfigurable, IEntity, IBounded
    {
        /// <summary>
        /// The fields are readonly, so only the constructor can assign them, and each getter below
        /// just returns its field.
        /// </summary>
        private readonly double coefficient1;

        private readonly double coefficient2;

        private readonly double coefficient3;

        private readonly double coefficient4;

        private readonly double coefficient5;

        private readonly double coefficient6;

        private readonly double coefficient7;

        private readonly double coefficient8;

        private readonly double coefficient9;

        private readonly double coefficient10;

        private readonly double coefficient11;

        private readonly double coefficient12;

        private readonly double coefficient13;

        public virtual double Coefficient1 => coefficient1;

        public virtual double Coefficient2 => coefficient2;

        public virtual double Coefficient3 => coefficient3;

        public virtual double Coefficient4 => coefficient4;

        public virtual double Coefficient5 => coefficient5;

        public virtual double Coefficient6 => coefficient6;

        public virtual double Coefficient7 => coefficient7;

        public virtual double Coefficient8 => coefficient8;

        public virtual double Coefficient9 => coefficient9;

        public virtual double Coefficient10 => coefficient10;

        public virtual double Coefficient11 => coefficient11;

        public virtual double Coefficient12 => coefficient12;

        public virtual double Coefficient13 => coefficient13;

        /// <summary>
        /// Arguments map strictly by position, value1 to Coefficient1 through value13 to
        /// Coefficient13. Because all thirteen are doubles, swapping two arguments still compiles
        /// but stores each value under the other's coefficient.
        /// </summary>
        public CoefficientSet ( double value1, double value2, double value3, double value4, double value5,
            double value6, double value7, double value8, double value9, double value10,
            double value11, double value12, double value13 )
        {
            coefficient1 = value1;

            coefficient2 = value2;

            coefficient3 = value3;

            coefficient4 = value4;

            coefficient5 = value5;

            coefficient6 = value6;

            coefficient7 = value7;

            coefficient8 = value8;

            coefficient9 = value9;

            coefficient10 = value10;

            coefficient11 = value11;

            coefficient12 = value12;

            coefficient13 = value13;
        }
    }
}
