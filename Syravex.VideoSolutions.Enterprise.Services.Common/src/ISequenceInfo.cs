/*
 * A sequence has an id and an untyped item list with no setter.
 */
using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    public interface ISequenceInfo
    {
        string Id { get; set; }
        ArrayList SequenceItems { get; }
    }
}
