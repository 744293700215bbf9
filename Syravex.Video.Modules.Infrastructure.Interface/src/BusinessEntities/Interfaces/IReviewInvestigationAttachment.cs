/*
 * An investigation attachment with a fixed creation time, an editable creator and description, and
 * the PropertyChanged event from INotifyPropertyChanged.
 */
using System;
using System.ComponentModel;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces
{
    public interface IReviewInvestigationAttachment : IReviewAttachment, IReviewObject, IExtensibleObject, INotifyPropertyChanged
    {
        DateTime CreationTime { get; }
        IReviewUserData CreatedBy { get; set; }
        string Description { get; set; }
    }
}
