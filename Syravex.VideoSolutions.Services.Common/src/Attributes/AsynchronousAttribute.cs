using System;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// On a subscriber's method: whether the notification is handed to the method on a pool
	/// thread (true) or on the delivering thread (false).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, Inherited = true)]
	public sealed class AsynchronousAttribute : Attribute
	{
		/// <summary>
		/// Creates the attribute.
		/// </summary>
		/// <param name="asynchronous">true to call the method on a pool thread.</param>
		public AsynchronousAttribute(bool asynchronous)
		{
			Asynchronous = asynchronous;
		}

		/// <summary>
		/// Whether the method is called on a pool thread.
		/// </summary>
		public bool Asynchronous { get; private set; }
	}
}
