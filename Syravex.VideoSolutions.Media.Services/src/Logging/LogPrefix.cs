/*
 * Builds short bracketed prefixes that tag log lines with the resource, stream session, tour,
 * media gateway or packet forwarder they concern. Callers prepend the result to a message. The
 * context, creation-data and forwarder variants end with a trailing space and the simpler ones do
 * not, so callers add their own separator for the latter.
 */
namespace Syravex.VideoSolutions.Media.Services.Logging
{
  #region Using Directives

  using System;

  using Syravex.VideoSolutions.Media.Services.Common;
  using Syravex.VideoSolutions.Media.Services.MediaManager;
  using Syravex.VideoSolutions.Media.Services.MediaPlayerPacketForwarder;

  #endregion

  internal class LogPrefix
  {
    internal static string GetFromStringResourceId(String resourceId, bool withAudio = false)
    {
      // With withAudio true the marker goes inside the brackets: resource "cam7" gives
      // "[ResId=cam7 withAudio]", otherwise "[ResId=cam7]".
      return String.Format("[ResId={0}{1}]", resourceId, withAudio ? " withAudio" : "");
    }

    internal static string GetFromStringStreamIdOrUri(String streamIdOrUri)
    {
      // Whatever MediaManager.GetStreamSessionFromString returns is formatted with its default
      // ToString inside "[SSId=...]".
      var streamSessionId = MediaManager.GetStreamSessionFromString(streamIdOrUri);

      return String.Format("[SSId={0}]", streamSessionId);
    }

    internal static string GetFromStreamId(Guid streamId, bool withAudio = false)
    {
      return String.Format("[SSId={0}{1}]", streamId, withAudio ? " withAudio" : "");
    }

    internal static string GetTourFromResourceId(string tourResourceId)
    {
      return string.Format("[tourId={0}]", tourResourceId);
    }

    internal static String GetFromStreamRequestContext(IStreamRequestContext context)
    {
      // Without a request and its video stream info there is nothing to identify, so an empty
      // string is returned and the caller's message stays unprefixed.
      if ((context == null) || (context.StreamRequest == null) || (context.StreamRequest.VideoStreamInfo == null))
      {
        return String.Empty;
      }

      String streamSession = "";
      // The session stays empty until a response carries a non-empty Guid, which prints as "SSId=
      // " in the prefix.
      if ((context.StreamResponse != null) && (context.StreamResponse.StreamSession != Guid.Empty))
      {
        streamSession = context.StreamResponse.StreamSession.ToString();
      }

      String mediaGatewayAddress = String.Empty;
      if ((context.StreamResponse != null) && (context.StreamResponse.ChosenMediaGateway != null))
      {
        mediaGatewayAddress = context.StreamResponse.ChosenMediaGateway.Endpoints.GetPrivateEndpoint().destination;
      }

      // The MG field is left out when no gateway address was found, and ConnectionMode falls back
      // to (ConnectionModes)(-1) when UserSessionInfo is null.
      if (String.IsNullOrEmpty(mediaGatewayAddress))
      {
        return String.Format("[ResId={0} Name={1} SSId={2} {3}] ",
                             context.StreamRequest.VideoStreamInfo.ResourceID,
                             context.StreamRequest.VideoStreamInfo.Name,
                             streamSession,
                             (context.StreamRequest.UserSessionInfo != null) ? context.StreamRequest.UserSessionInfo.ConnectionMode : (ConnectionModes)(-1));
      }

      return String.Format("[ResId={0} Name={1} SSId={2} MG={3} {4}] ",
                           context.StreamRequest.VideoStreamInfo.ResourceID,
                           context.StreamRequest.VideoStreamInfo.Name,
                           streamSession,
                           mediaGatewayAddress,
                           (context.StreamRequest.UserSessionInfo != null) ? context.StreamRequest.UserSessionInfo.ConnectionMode : (ConnectionModes)(-1));
    }

    internal static String GetFromCreationData(MediaSourcePacketForwarderCreationData creationData)
    {
      // There are no null checks here: creationData, its StreamInfo and
      // MediaSource.StreamingConfig must all be set, or formatting throws NullReferenceException.
      return String.Format("[ResId={0} Name={1} SSId={2} {3}] ",
                           creationData.StreamInfo.ResourceID,
                           creationData.StreamInfo.Name,
                           creationData.StreamSessionId,
                           creationData.MediaSource.StreamingConfig.EncoderGuid);
    }

    internal static String GetFromMediaStreamConsumerPacketForwarder(MediaStreamConsumerPacketForwarder pf)
    {
      return String.Format("[{0} ResId={1} Name={2} {3}] ",
                           pf.Id,
                           pf.StreamInfo.ResourceID,
                           pf.StreamInfo.Name,
                           pf.MediaSource.StreamingConfig.EncoderGuid);
    }
  }
}
