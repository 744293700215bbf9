/*
 * Parameter value kinds, numbered from 1, so zero names none.
 */
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    [Serializable]
    public enum ParameterType
    {
        Int = 1,
        String = 2,
        DateTime = 3,
        Bool = 4,
    }
}
