/*
 * Lets code on any thread hand an argument to work that Revit runs later through an ExternalEvent.
 * Raise stores the argument under a lock and signals Revit. Revit's later call to
 * Execute(UIApplication) takes that argument, resets the slot to default and passes the argument
 * to the subclass's Execute.
 */
using Autodesk.Revit.UI;

namespace Model.Segments
{
    public abstract class ExternalEventRequest<T> : IExternalEventHandler
    {
        private object syncRoot;
        private T pendingArgs;
        private ExternalEvent externalEvent;

        /// <summary>
        /// Creates a new event handler wrapper instance
        /// </summary>
        public ExternalEventRequest()
        {
            externalEvent = ExternalEvent.Create(this);
            syncRoot = new object();
        }

        public void Execute(UIApplication app)
        {
            // get a copy of input argument
            T temp_;

            lock (syncRoot)
            {
                temp_ = pendingArgs;
                pendingArgs = default(T);
            }

            Execute(app, temp_);
        }

        public abstract void Execute(UIApplication app, T args);

        public string GetName()
        {
            return GetType().Name;
        }

        public void Raise(T args)
        {
            lock (syncRoot)
            {
                // Only the latest argument is kept, so two Raise calls before Revit runs leave
                // just the second.
                this.pendingArgs = args;
            }
            externalEvent.Raise();
        }
    }
}
