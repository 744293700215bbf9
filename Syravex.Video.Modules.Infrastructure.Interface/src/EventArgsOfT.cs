using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	/// <summary>
	/// Event arguments carrying one value.
	/// </summary>
	public class EventArgs<T> : EventArgs
	{
		T _data;

		public EventArgs(T data)
		{
			this._data = data;
		}

		public T Data
		{
			get { return _data; }
			set { _data = value; }
		}
	}
}
