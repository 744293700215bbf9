/*
 * Extends EventArgs<T> with a second value of type E. The first value goes to the base, and the
 * second is readable and writable through Data2.
 */
using System;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	#region EventArgs
	public class EventArgs<T,E> : EventArgs<T>
	{
		#region Constructor

		public EventArgs(T data1, E data2)
            : base( data1)
		{
			this._data = data2;
		}

		#endregion

		#region Data Members

		E _data;

		#endregion

		#region Properties

		public E Data2
		{
			get { return _data;  }
			set { _data = value; }
		}

		#endregion
	}
	#endregion

}
