/*
 * Declares generic one- and two-argument function delegates, internal to this assembly, returning
 * TResult.
 */
using System.Xml.Serialization;
using Syravex.VideoSolutions.Business.Client.Managers;

namespace Syravex.VideoSolutions.Business.Client.Managers
{
    internal delegate TResult SDKFunc<T1, TResult>(T1 arg1);
    internal delegate TResult SDKFunc<T1, T2, TResult>(T1 arg1, T2 arg2);
}
