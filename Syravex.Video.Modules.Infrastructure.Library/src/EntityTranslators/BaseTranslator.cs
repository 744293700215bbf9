using System;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.EntityTranslators
{
    /// <summary>
    /// Base of the translators registered with the <see cref="IEntityTranslatorService"/>: the
    /// generic members are answered through the Type-based ones.
    /// </summary>
    public abstract class BaseTranslator : IEntityTranslator
    {
        /// <summary>
        /// True when this translator converts a <paramref name="sourceType"/> object into a
        /// <paramref name="targetType"/> one.
        /// </summary>
        public abstract bool CanTranslate(Type targetType, Type sourceType);

        /// <summary>
        /// Converts <paramref name="source"/> into <paramref name="targetType"/>; the service is
        /// handed on so that nested entities are translated in turn.
        /// </summary>
        public abstract object Translate(IEntityTranslatorService service, Type targetType, object source);

        /// <summary>
        /// True when this translator converts a <typeparamref name="TSource"/> into a
        /// <typeparamref name="TTarget"/>.
        /// </summary>
        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Converts <paramref name="source"/> into a <typeparamref name="TTarget"/>.
        /// </summary>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
