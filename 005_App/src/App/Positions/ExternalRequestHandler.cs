/*
 * Passes an argument from any thread to a Revit external event: Raise stores it under a lock and
 * raises the event, and when Revit later calls Execute, the stored value is taken, cleared and
 * handed to the subclass.
 */
using Autodesk.Revit.UI;

namespace App.Positions
{
    public abstract class ExternalRequestHandler<A> : IExternalEventHandler
    {
        private object m_lock;
        private A m_args;
        private ExternalEvent mExternalEvent;

        public ExternalRequestHandler()
        {
            mExternalEvent = ExternalEvent.Create(this);
            m_lock = new object();
        }

        public void Execute(UIApplication app)
        {
            A args;
            lock (m_lock)
            {
                args = m_args;
                m_args = default(A);  // Clear the stored arguments only on external event execution
            }
            Execute(app, args);
        }

        public abstract void Execute(UIApplication app, A args);

        public string GetName()
        {
            return this.GetType().Name;
        }

        public void Raise(A args)
        {
            lock (m_lock)
            {
                m_args = args;  // Store the arguments
            }
            // Only the latest argument is kept, so two raises before Execute runs deliver just the
            // second value.
            mExternalEvent.Raise();  // Raise the event even if already raising
        }
    }
}
