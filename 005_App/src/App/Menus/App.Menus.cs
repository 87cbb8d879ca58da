/*
 * Notifier contract whose Changed and Cleared methods each take an EventHandler<object>, plus a
 * Notify method that accepts any object.
 */
using System;
using System.Windows.Threading;
using System.Runtime.ExceptionServices;

namespace App.Menus
{
    public interface INotifier
    {
        /// <summary>
        /// SpecialName sets the special-name flag in the method metadata for Changed and Cleared.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        void Changed( EventHandler<object> value );
        [System.Runtime.CompilerServices.SpecialName]
        void Cleared( EventHandler<object> value );

        void Notify( object value );
    }
}
