/*
 * Pairs a reflected method with the argument sets recorded for it. Arguments starts as an empty
 * list rather than null, and callers add to it or replace it through the setter.
 */
namespace App.Invocation
{
    public class CallFrame : App.Core.EntityBase
    {
        private System.Reflection.MethodBase _method;
        public virtual System.Reflection.MethodBase Method
        {
            get => _method;
            set => _method = value;
        }
        private System.Collections.Generic.List<ArgumentSet> _arguments = new System.Collections.Generic.List<ArgumentSet>();
        public virtual System.Collections.Generic.List<ArgumentSet> Arguments
        {
            get => _arguments;
            set => _arguments = value;
        }
    }
}
