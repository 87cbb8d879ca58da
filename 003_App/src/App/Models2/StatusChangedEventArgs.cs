/*
 * Carries a status change to event handlers: a data object, a source, a message, a code, a request
 * id, a detail, a reason and an operation. The class declares no constructor, so whoever raises
 * the event fills these values through the setters. Every property is virtual, so a subclass can
 * override it.
 */
using System;

namespace App.Models2
{
    public class StatusChangedEventArgs : EventArgs, App.Core.IValued
    {
        /// <summary>
        /// Data starts null and accepts any object.
        /// </summary>
        private object _data;
        /// <summary>
        /// Source, Message, Code, Detail and Reason each start from StringTable.GetString1.
        /// </summary>
        private string _source = Contouring.Text.StringTable.GetString1();
        private string _message = Contouring.Text.StringTable.GetString1();
        private string _code = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// RequestId starts as Guid.Empty until a caller assigns one.
        /// </summary>
        private Guid _requestId = Guid.Empty;
        private string _detail = Contouring.Text.StringTable.GetString1();
        private string _reason = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// Operation, unlike the other strings, has no initializer and starts null. Handlers
        /// reading it have to allow for that.
        /// </summary>
        private string _operation;

        public virtual object Data
        {
            get => _data;
            set => _data = value;
        }

        public virtual string Source
        {
            get => _source;
            set => _source = value;
        }

        public virtual string Message
        {
            get => _message;
            set => _message = value;
        }

        public virtual string Code
        {
            get => _code;
            set => _code = value;
        }

        public virtual Guid RequestId
        {
            get => _requestId;
            set => _requestId = value;
        }

        public virtual string Detail
        {
            get => _detail;
            set => _detail = value;
        }

        public virtual string Reason
        {
            get => _reason;
            set => _reason = value;
        }

        public virtual string Operation
        {
            get => _operation;
            set => _operation = value;
        }
    }
}
