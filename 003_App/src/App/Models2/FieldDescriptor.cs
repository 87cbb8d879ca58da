/*
 * Describes one field: a target Type, a label, a mode, enabled, required and visible flags, a
 * default value and help text. BorderSpec, ColumnSpec, RangeSpec and RowSpec all refer to it.
 * Every property stores its value directly, with no validation.
 */
using System;

namespace App.Models2
{
    public class FieldDescriptor : App.Core.EntityBase
    {
        /// <summary>
        /// TargetType and DefaultValue both start null, and nothing here ties DefaultValue's
        /// runtime type to TargetType.
        /// </summary>
        private Type _type = null;
        /// <summary>
        /// Label reads and writes _action, and HelpText reads and writes _actionName. Both start
        /// from StringTable.GetString1.
        /// </summary>
        private string _action = Contouring.Text.StringTable.GetString1();
        /// <summary>
        /// Mode is backed by _preActionType and starts at DescriptorKind's default value.
        /// </summary>
        private DescriptorKind _preActionType;
        /// <summary>
        /// IsEnabled is backed by _shouldCheckType and starts false. IsRequired is backed by
        /// _useEvent and also starts false, while IsVisible starts true.
        /// </summary>
        private bool _shouldCheckType = false;
        private object _fakeObject = null;
        private bool _useEvent;
        private bool _isVisible = true;
        private string _actionName = Contouring.Text.StringTable.GetString1();

        public virtual Type TargetType
        {
            get => _type;
            set => _type = value;
        }

        public virtual string Label
        {
            get => _action;
            set => _action = value;
        }

        public virtual DescriptorKind Mode
        {
            get => _preActionType;
            set => _preActionType = value;
        }

        public virtual bool IsEnabled
        {
            get => _shouldCheckType;
            set => _shouldCheckType = value;
        }

        public virtual object DefaultValue
        {
            get => _fakeObject;
            set => _fakeObject = value;
        }

        public virtual bool IsRequired
        {
            get => _useEvent;
            set => _useEvent = value;
        }

        public virtual bool IsVisible
        {
            get => _isVisible;
            set => _isVisible = value;
        }

        public virtual string HelpText
        {
            get => _actionName;
            set => _actionName = value;
        }
    }
}
