/*
 * An alarm as other modules read it: its texts, priority, timestamp, state, acknowledging user and
 * attachments, with grouping through IDisplayableGroup and equality through IEquatable. Only
 * Annotation and IsClosed can be set.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewAlarm : IReviewObject, IExtensibleObject, IEquatable<IReviewAlarm>, IDisplayableGroup
    {
        IReviewUserData AcknowledgedBy { get; }
        string Annotation { get; set; }
        IList<IReviewAttachment> Attachments { get; }
        string Description { get; }
        int Priority { get; }
        string Response { get; }
        AlarmState State { get; }
        DateTime Timestamp { get; }
        string Title { get; }
        Boolean IsClosed { get; set; }
    }
}
