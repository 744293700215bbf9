using System.Collections.Generic;
using System.ComponentModel;


namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    /// <summary>
    /// Review map interface abstraction that inherits both - <see cref="IReviewObject"/> <see cref="Interfaces.IExtensibleObject"/>
    /// </summary>
    public interface IReviewMap : IReviewObject, IExtensibleObject,IDisplayable
    {
        /// <summary>
        /// Description
        /// </summary>
        string Description { get; }
        /// <summary>
        /// Collection of <see cref="IReviewMapItem"/>
        /// </summary>
        IList<IReviewMapItem> MapItems { get; }
    }
}
