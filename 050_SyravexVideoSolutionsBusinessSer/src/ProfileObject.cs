using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    /// <summary>
    /// A device's profile object, as cached by the business logic.
    /// </summary>
    [Serializable]
    public class ProfileObject
    {
    }
}
