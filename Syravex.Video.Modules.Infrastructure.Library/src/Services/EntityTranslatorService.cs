using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.Services
{
    /// <summary>
    /// The <see cref="IEntityTranslatorService"/> the shell registers in the root WorkItem: the
    /// modules register their translators here and translate through it. The last translator
    /// registered for a pair of types wins.
    /// </summary>
    public class EntityTranslatorService : IEntityTranslatorService
    {
        private readonly List<IEntityTranslator> m_Translators = new List<IEntityTranslator>();

        /// <summary>
        /// True when a registered translator converts <paramref name="sourceType"/> into
        /// <paramref name="targetType"/>.
        /// </summary>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            if (targetType == null)
                throw new ArgumentNullException("targetType");
            if (sourceType == null)
                throw new ArgumentNullException("sourceType");
            return FindTranslator(targetType, sourceType) != null;
        }

        /// <summary>
        /// True when a registered translator converts a <typeparamref name="TSource"/> into a
        /// <typeparamref name="TTarget"/>.
        /// </summary>
        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        /// Translates with the translator registered for <paramref name="targetType"/> and the
        /// source's type. A null source gives null; a source no translator takes throws an
        /// <see cref="EntityTranslatorException"/>.
        /// </summary>
        public object Translate(Type targetType, object source)
        {
            if (targetType == null)
                throw new ArgumentNullException("targetType");
            if (source == null)
                return null;

            IEntityTranslator translator = FindTranslator(targetType, source.GetType());
            if (translator == null)
            {
                throw new EntityTranslatorException("No translator is registered to translate " + source.GetType() + " to " + targetType);
            }
            return translator.Translate(this, targetType, source);
        }

        /// <summary>
        /// Translates <paramref name="source"/> into a <typeparamref name="TTarget"/>.
        /// </summary>
        public TTarget Translate<TTarget>(object source)
        {
            object result = Translate(typeof(TTarget), source);
            return result == null ? default(TTarget) : (TTarget)result;
        }

        /// <summary>
        /// Adds a translator; one already registered is not added twice.
        /// </summary>
        public void RegisterEntityTranslator(IEntityTranslator translator)
        {
            if (translator == null)
                throw new ArgumentNullException("translator");
            lock (m_Translators)
            {
                if (!m_Translators.Contains(translator))
                    m_Translators.Add(translator);
            }
        }

        /// <summary>
        /// Removes a registered translator; an unknown one is ignored.
        /// </summary>
        public void RemoveEntityTranslator(IEntityTranslator translator)
        {
            if (translator == null)
                throw new ArgumentNullException("translator");
            lock (m_Translators)
            {
                m_Translators.Remove(translator);
            }
        }

        /// <summary>
        /// The back-end objects are interface implementations, so a translator declared for an
        /// interface (or base class) of the source's runtime type is found too; the exact type is
        /// tried first, then the source's base types and interfaces.
        /// </summary>
        private IEntityTranslator FindTranslator(Type targetType, Type sourceType)
        {
            lock (m_Translators)
            {
                IEntityTranslator found = FindExact(targetType, sourceType);
                if (found != null)
                    return found;
                for (Type t = sourceType.BaseType; t != null; t = t.BaseType)
                {
                    found = FindExact(targetType, t);
                    if (found != null)
                        return found;
                }
                foreach (Type i in sourceType.GetInterfaces())
                {
                    found = FindExact(targetType, i);
                    if (found != null)
                        return found;
                }
                return null;
            }
        }

        private IEntityTranslator FindExact(Type targetType, Type sourceType)
        {
            for (int i = m_Translators.Count - 1; i >= 0; i--)
            {
                if (m_Translators[i].CanTranslate(targetType, sourceType))
                    return m_Translators[i];
            }
            return null;
        }
    }
}
