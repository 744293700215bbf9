using System;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	/// <summary>
	/// Event arguments of an item whose properties changed, with the names of those properties.
	/// </summary>
	public class PropertiesChangedEventArgs<T> : EventArgs
	{
		T _item;
		IList<string> _changedProperties;

		public PropertiesChangedEventArgs(T item, IList<string> changedProperties)
		{
			this._item = item;
			this._changedProperties = changedProperties;
		}

		/// <summary>
		/// The item that changed.
		/// </summary>
		public T Item
		{
			get { return _item; }
		}

		/// <summary>
		/// The names of the properties that changed.
		/// </summary>
		public IList<string> ChangedProperties
		{
			get { return _changedProperties; }
		}
	}
}
