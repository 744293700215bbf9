namespace Syravex.VideoSolutions.Reflection
{
	using System;

	/// <summary>
	/// This interface should be implemented by a class wishing to implement a custom behavior
	/// (validation, logging, caching, etc.) for the methods invoked on the interfaces
	/// created using a DynamicInterfaceImplementor.
	/// </summary>
	public interface IDynamicInterfaceImplementor
	{
		/// <summary>
		/// Use this method to implement a custom behavior when the interface is implemented
		/// by the underlying type system (for example, for type caching).
		/// </summary>
		/// <param name="interfaceType">The type of the interface the reflection system is about to
		/// implement.</param>
		/// <returns>The <see cref="System.Type"/> of the implented interface.</returns>
		Type Implement(Type interfaceType);

		/// <summary>
		/// Create an instance of the dynamic object using the specified <paramref name="dynamicType"/>.
		/// </summary>
		/// <param name="dynamicType">The dynamic type which was previously returned
		/// from Implement(Type).</param>
		/// <returns>An instance of the declared <paramref name="dynamicType"/>.</returns>
		object CreateInstance(Type dynamicType);

		/// <summary>
		/// Validation of the interface type that will be implemented.
		/// </summary>
		/// <param name="interfaceType">The type of the interface the reflection system is about to
		/// implement.</param>
		/// <returns>True if the interface should be implemented - otherwise false</returns>
		bool IsInterfaceImplementable(Type interfaceType);

		/// <summary>
		/// Initialization of the instance using the specified parameter.
		/// </summary>
		/// <param name="initParam">The free for use initialization parameter.</param>
		void Initialize(object initParam);

		/// <summary>
		/// Allow to cache the returned instance from CreateInstance?
		/// Return true to allow the caching, otherwise false.
		/// </summary>
		bool AllowCaching { get; }

		/// <summary>
		/// Allow td cache the returned instance from Implement?
		/// Return true to allow the caching, otherwise false.
		/// </summary>
		bool AllowTypeCaching { get; }
	}
}
