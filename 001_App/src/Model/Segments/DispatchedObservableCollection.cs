/*
 * Raises collection-change notifications so each subscriber runs on the thread that owns it. A
 * handler whose target is a DispatcherObject bound to another thread is sent to that dispatcher.
 * Every other handler runs directly on the changing thread, in subscription order.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using System.Collections.Specialized;
using System.Collections.Concurrent;
using Newtonsoft.Json;

namespace Model.Segments
{
    public class DispatchedObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Overriding the event gives this class its own subscriber list, which OnCollectionChanged
        /// walks instead of the base class's.
        /// </summary>
        public override event NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs args)
        {
            using (BlockReentrancy())
            {
                NotifyCollectionChangedEventHandler eh_ = CollectionChanged;
                if (eh_ == null) return;

                Delegate[] delegates_ = eh_.GetInvocationList();
                foreach (NotifyCollectionChangedEventHandler handler in delegates_)
                {
                    DispatcherObject dispatcherObject_ = handler.Target as DispatcherObject;
                    if (dispatcherObject_ != null && !dispatcherObject_.CheckAccess())
                    {
                        // Invoke is synchronous, so the changing thread waits until this handler
                        // has run at DataBind priority.
                        dispatcherObject_.Dispatcher.Invoke(DispatcherPriority.DataBind, handler, this, args);
                    }
                    else handler(this, args);
                }
            }
        }
    }
}
