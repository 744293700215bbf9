using System;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.Library.EntityTranslators
{
    /// <summary>
    /// Translator between a client business entity and the matching back-end (service) entity, in
    /// both directions. A subclass overrides the direction(s) it supports; asking for the other one
    /// throws an <see cref="EntityTranslatorException"/>.
    /// </summary>
    /// <typeparam name="TBusinessEntity">The client entity type.</typeparam>
    /// <typeparam name="TServiceEntity">The back-end entity type.</typeparam>
    public abstract class EntityMapperTranslator<TBusinessEntity, TServiceEntity> : BaseTranslator
    {
        /// <summary>
        /// True for the business-to-service and service-to-business pairs of this mapper.
        /// </summary>
        public override bool CanTranslate(Type targetType, Type sourceType)
        {
            return (targetType == typeof(TBusinessEntity) && sourceType == typeof(TServiceEntity)) ||
                   (targetType == typeof(TServiceEntity) && sourceType == typeof(TBusinessEntity));
        }

        /// <summary>
        /// Dispatches on the target type: a business target is built from a service entity, a
        /// service target from a business entity. Any other target throws.
        /// </summary>
        public override object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            if (targetType == typeof(TBusinessEntity))
            {
                return ServiceToBusiness(service, (TServiceEntity)source);
            }

            if (targetType == typeof(TServiceEntity))
            {
                return BusinessToService(service, (TBusinessEntity)source);
            }

            throw new EntityTranslatorException("This translator does not translate to " + targetType);
        }

        /// <summary>
        /// Builds the back-end entity from the client entity.
        /// </summary>
        protected virtual TServiceEntity BusinessToService(IEntityTranslatorService service, TBusinessEntity value)
        {
            throw new EntityTranslatorException(GetType().Name + " does not translate " + typeof(TBusinessEntity).Name + " to " + typeof(TServiceEntity).Name);
        }

        /// <summary>
        /// Builds the client entity from the back-end entity.
        /// </summary>
        protected virtual TBusinessEntity ServiceToBusiness(IEntityTranslatorService service, TServiceEntity value)
        {
            throw new EntityTranslatorException(GetType().Name + " does not translate " + typeof(TServiceEntity).Name + " to " + typeof(TBusinessEntity).Name);
        }
    }
}
