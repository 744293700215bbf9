/*
 * Lists the comparison operators, numbered from 1, so a default zero value matches no named
 * operator.
 */
using System;

namespace Syravex.VideoSolutions.Business.Services.Common
{
    [Serializable]
    public enum ParameterOperator
    {
        Equals = 1,
        NotEqual = 2,
        LessThan = 3,
        LessOrEqualTo = 4,
        GreaterThan = 5,
        GreaterThanOrEqualTo = 6,
        Contains = 7,
        Regex = 8,
        Exists = 9,
    }
}
