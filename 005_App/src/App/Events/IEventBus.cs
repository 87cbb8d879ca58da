/*
 * Publish sends a value of a class type, and Observe returns an IObservable stream for a given
 * type.
 */
using System;

namespace App.Events
{
    public interface IEventBus
    {
        void Publish<T>( T property ) where T : class;

        System.IObservable<T> Observe<T>() where T : class;
    }
}
