using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace App.Models
{
    /// <summary>
    /// NotifyBase : INotifyPropertyChanged
    /// </summary>
    public class NotifyBase : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// OnPropertyChanged(string name = null)
        /// </summary>
        /// <param name="name"></param>
        protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			// Copying the delegate first avoids a race where the last handler unsubscribes between
			// the check and the call.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged == null)
			{
				return;
			}
			propertyChanged(this, new PropertyChangedEventArgs(name));
		}

        /// <summary>
        /// SetProperty(ref T field, T value, string name = null)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        protected bool SetProperty<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
		{
			// Returns true only when the value changed, so callers can react to real changes only.
			var flag = false;
			// Equal values raise no event, which stops binding feedback loops.
			if (!EqualityComparer<T>.Default.Equals(field, value))
			{
				field = value;
				OnPropertyChanged(name);
				flag = true;
			}
			return flag;
		}
	}
}
