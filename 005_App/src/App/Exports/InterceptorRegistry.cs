/*
 * Holds a mutable list of IProperties interceptors on a RecordBase record; the list starts empty,
 * not null.
 */
using System.Collections.Generic;
using Core;
namespace App.Exports
{
	public class InterceptorRegistry : RecordBase
	{
		public virtual List<IProperties> Interceptors
		{
			get
			{
				return interceptors;
			}
			set
			{
				interceptors = value;
			}
		}
		private List<IProperties> interceptors = new List<IProperties>();
	}
}
