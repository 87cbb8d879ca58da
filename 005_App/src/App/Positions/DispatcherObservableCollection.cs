/*
 * Raises collection-change notifications so subscribers owned by a WPF DispatcherObject run on
 * that object's thread, while every other subscriber runs on the raising thread.
 */
using System.Collections.ObjectModel;

namespace App.Positions
{
    public class DispatcherObservableCollection<A> : ObservableCollection<A>
    {
        public override event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
        {
            using (this.BlockReentrancy())
            {
                var eventHandler = CollectionChanged;
                if (eventHandler is null) return;

                var delegates = eventHandler.GetInvocationList();
                foreach (System.Collections.Specialized.NotifyCollectionChangedEventHandler handler in delegates)
                {
                    // Static handlers have a null target and handlers on non-dispatcher objects
                    // fail this cast, so both run directly.
                    var dispatcherObj = handler.Target as System.Windows.Threading.DispatcherObject;
                    if (dispatcherObj != null && !dispatcherObj.CheckAccess())
                    {
                        // Invoke is synchronous, so the loop waits for this handler to finish at
                        // DataBind priority before calling the next one.
                        dispatcherObj.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind, handler, this, args);
                    }
                    else handler(this, args);
                }
            }
        }
    }
}
