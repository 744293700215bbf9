using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	/// <summary>
	/// A generic EventHandler that does not provide argument details.
	/// </summary>
	public delegate void GenericEventHandler();
	/// <summary>
	/// A generic EventHandler equivalent that has generic type information.
	/// </summary>
	/// <typeparam name="T">The type of the argument.</typeparam>
	/// <param name="t">The value of the argument.</param>
	public delegate void GenericEventHandler<T>(T t);
	/// <summary>
	/// A generic EventHandler equivalent for two arguments with generic type information.
	/// </summary>
	/// <typeparam name="T">The type of the first argument.</typeparam>
	/// <typeparam name="U">The type of the second argument.</typeparam>
	/// <param name="t">The value of the first argument.</param>
	/// <param name="u">The value of the second argument.</param>
	public delegate void GenericEventHandler<T, U>(T t, U u);
	/// <summary>
	/// A generic EventHandler equivalent for three arguments with generic type information.
	/// </summary>
	/// <typeparam name="T">The type of the first argument.</typeparam>
	/// <typeparam name="U">The type of the second argument.</typeparam>
	/// <typeparam name="V">The type of the third argument.</typeparam>
	/// <param name="t">The value of the first argument.</param>
	/// <param name="u">The value of the second argument.</param>
	/// <param name="v">The value of the third argument.</param>
	public delegate void GenericEventHandler<T, U, V>(T t, U u, V v);
	/// <summary>
	/// A generic EventHandler equivalent for four arguments with generic type information.
	/// </summary>
	/// <typeparam name="T">The type of the first argument.</typeparam>
	/// <typeparam name="U">The type of the second argument.</typeparam>
	/// <typeparam name="V">The type of the third argument.</typeparam>
	/// <typeparam name="W">The type of the fourth argument.</typeparam>
	/// <param name="t">The value of the first argument.</param>
	/// <param name="u">The value of the second argument.</param>
	/// <param name="v">The value of the third argument.</param>
	/// <param name="w">The value of the fourth argument.</param>
	public delegate void GenericEventHandler<T, U, V, W>(T t, U u, V v, W w);
}
