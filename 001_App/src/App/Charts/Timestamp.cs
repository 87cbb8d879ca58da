/*
 * Timestamp keeps a date and time as seven separate int fields rather than as one value, and the
 * defaults together read as midnight on 1 January 1900.
 */
using App.Contracts2;
using App.Contracts3;
using Elements2;

namespace App.Charts
{
    public class Timestamp : EntityBase, IMeasurable, Container, IEntity, IRecord
    {
        public virtual int Year { get; set; } = 1900;

        public virtual int Month { get; set; } = 1;

        public virtual int Day { get; set; } = 1;

        public virtual int Hour { get; set; } = 0;

        public virtual int Minute { get; set; } = 0;

        public virtual int Second { get; set; } = 0;


        public virtual int Millisecond { get; set; } = 0;
    }
}
