/*
 * Holds option models: an entity carrying one untyped value, connection flags with a
 * comparison-settings object, and a profile of thirteen booleans plus source and target scopes.
 */
using System.Collections.Concurrent;

namespace Configuration {
	public class ObjectSettings : App.Core.EntityBase {
		private object value;
		public virtual object Value { get => this.value; set => this.value = value; }
	}

    public class ConnectionOptions : App.Core.IValued {
        /// <summary>
        /// Both flags start false, and each instance gets its own new settings object for Timeouts.
        /// </summary>
        private bool isSecure = false;
        private bool isCompressed = false;
        private Tokens.Model.ComparisonSettings timeouts = new Tokens.Model.ComparisonSettings();

        public virtual bool IsSecure { get => isSecure; set => isSecure = value; }
        public virtual bool IsCompressed { get => isCompressed; set => isCompressed = value; }

        public virtual Tokens.Model.ComparisonSettings Timeouts { get => timeouts; set => timeouts = value; }
    }

    public class ProfileOptions : App.Core.IValued {
        private bool enableCache = false;
        /// <summary>
        /// Source starts null, and target keeps its type's default until assigned.
        /// </summary>
        private Scope source = null;
        private TargetScope target;
        /// <summary>
        /// The first four state flags and EnableCache start false, while logging, read-only,
        /// active, secure, dirty and sealed start true.
        /// </summary>
        private bool isHidden = false;
        private bool isVisible = false;
        private bool isEnabled = false;
        private bool isLocked = false;
        private bool enableLogging = true;
        private bool isReadOnly = true;
        private bool isActive = true;
        private bool isSecure = true;
        private bool isDirty = true;
        private bool isSealed = true;
        public virtual bool EnableCache { get => enableCache; set => enableCache = value; }
        /// <summary>
        /// Unlike the other properties, Source and Target are not virtual, so subclasses cannot
        /// override them.
        /// </summary>
        public Scope Source { get => source; set => source = value; }
        public virtual bool EnableLogging { get => enableLogging; set => enableLogging = value; }
        public TargetScope Target { get => target; set => target = value; }
        public virtual bool IsReadOnly { get => isReadOnly; set => isReadOnly = value; }
        public virtual bool IsHidden { get => isHidden; set => isHidden = value; }
        public virtual bool IsActive { get => isActive; set => isActive = value; }
        public virtual bool IsVisible { get => isVisible; set => isVisible = value; }
        public virtual bool IsEnabled { get => isEnabled; set => isEnabled = value; }
        public virtual bool IsSecure { get => isSecure; set => isSecure = value; }
        public virtual bool IsDirty { get => isDirty; set => isDirty = value; }
        public virtual bool IsLocked { get => isLocked; set => isLocked = value; }
        public virtual bool IsSealed { get => isSealed; set => isSealed = value; }
    }
}
