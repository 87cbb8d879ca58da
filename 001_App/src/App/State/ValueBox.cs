/*
 * Holds one object that can be read or written either through Payload or through
 * IValueHolder.Value, both backed by one field.
 */
namespace App.State
{
    internal class
        ValueBox
        : App.Contracts3.IValueHolder, App.Contracts3.Attribute2, App.Contracts3.IRecord
    {
        #region Fields

        private object _payload;

        #endregion

        #region Properties

        object App.Contracts3.IValueHolder.Value { get => Payload; set => Payload = value; }

        public virtual object Payload
        {
            get => _payload;
            set => _payload = value;
        }

        #endregion
    }
}
