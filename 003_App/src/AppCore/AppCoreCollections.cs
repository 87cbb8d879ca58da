/*
 * Holds helpers shared by the WPF user interface and Revit. DispatcherObservableCollection sends
 * each change notification on the thread of the handler's owner. WindowSnapshot is a plain record
 * describing one window. ExternalRequestHandler hands one argument from any thread to Revit's
 * external event, where it is used in an API context.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System;
using Autodesk.Revit.UI;

namespace AppCore
{
    public class DispatcherObservableCollection<T> : ObservableCollection<T>
    {
        /// <summary>
        /// Overriding the event keeps its handlers in this class, so OnCollectionChanged can walk
        /// them one by one.
        /// </summary>
        public override event System.Collections.Specialized.NotifyCollectionChangedEventHandler CollectionChanged;

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            using (BlockReentrancy())
            {
                System.Collections.Specialized.NotifyCollectionChangedEventHandler eventHandler = CollectionChanged;
                if (eventHandler == null)
                    return;

                Delegate[] delegates = eventHandler.GetInvocationList();
                foreach (System.Collections.Specialized.NotifyCollectionChangedEventHandler handler in delegates)
                {
                    System.Windows.Threading.DispatcherObject dispatcherObject = handler.Target as System.Windows.Threading.DispatcherObject;
                    // A handler whose target is a DispatcherObject owned by another thread is
                    // invoked synchronously on that thread at DataBind priority, and the caller
                    // waits for it. Static handlers and non-dispatcher targets run on the current
                    // thread.
                    if (dispatcherObject != null && !dispatcherObject.CheckAccess())
                    {
                        // Invoke handler in the target dispatcher's thread
                        dispatcherObject.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.DataBind,
                        handler, this, e);
                    }
                    else  // Execute handler as is
                        handler(this, e);
                }
            }
        }
    }

    public class WindowSnapshot
    {
        public string Title { get; set; }
        public double SortOrder { get; set; }
        public string Description { get; set; }
        public IntPtr Handle { get; set; }

        public WindowSnapshot()
        {
            Title = null;
            // A SortOrder of -1 and a zero Handle mark a snapshot whose fields have not been
            // filled in.
            SortOrder = -1;
            Description = null;
            Handle = IntPtr.Zero;
        }
    }
    /// <summary>
    /// Raise stores the argument under the lock and raises the event. When Revit calls
    /// Execute(app), the argument is taken and cleared under the same lock, then passed to the
    /// subclass's Execute. If Raise is called twice before Revit runs it, only the later argument
    /// is delivered. A second Execute then receives default(T).
    /// </summary>
    public abstract class ExternalRequestHandler<T> : IExternalEventHandler
    {
        private object locker;
        private ExternalEvent exEvent;
        private T arg;
        public abstract void Execute(UIApplication app, T args);
        public ExternalRequestHandler()
        {
            exEvent = ExternalEvent.Create(this);
            locker = new object();
        }
        public void Execute(UIApplication app)
        {
            T local_arg;
            lock (locker)
            {
                local_arg = arg;
                arg = default(T);
            }
            Execute(app, local_arg);
        }
        public string GetName()
        {
            // Returns the runtime type name, so each subclass reports its own name.
            return GetType().Name;
        }
        public void Raise(T args)
        {
            lock (locker)
            {
                arg = args;
            }
            exEvent.Raise();
        }
    }
}
