/*
 * Records audit entries for media operations (live viewing, playback, tours and saved images)
 * using the caller's authentication token. Each method parses the string resource ID and looks up
 * the display name and media kind through a data access object. It then passes the results to
 * MediaAuditing. No method lets an exception escape. Any failure, including a non-numeric ID or an
 * unknown resource, is published through ExceptionManager and the call returns normally, so the
 * audit entry is simply not written.
 */
using System;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Business.Common.Exceptions;
using Syravex.VideoSolutions.Security;
using DAL = Syravex.Video.Data.DataAccess;
using Syravex.VideoSolutions.Configuration.CommonConfiguration;
using Syravex.VideoSolutions.Diagnostics.Auditing;
using Syravex.VideoSolutions.Helpers;
using Syravex.VideoSolutions.Security.ACL;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.Services.Diagnostics.Auditing;
using Syravex.VideoSolutions.Enterprise.Services.Common;

namespace Syravex.VideoSolutions.Business.Server
{
	/// <summary>
	/// Holds no fields; each public method is independent and can be called in any order.
	/// </summary>
	public class AuditManagerServer : ManagerSkeletonServer
	{
		#region Public Members

		/// <summary>
		/// AuditManagerServer AuditLive
		/// </summary>
		/// <param name="_resourceID"></param>
		/// <param name="_open"></param>
		public void AuditLive(string _resourceID, bool _open)
		{
			// Parse failures, lookup failures and auditing failures all reach the catch below,
			// which publishes them and swallows them.
			try
			{
				int resourceID
					= Int32.Parse(_resourceID);

				ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
				DAL.AudioVideo audioVideo = new DAL.AudioVideo(token);

				string cameraName = string.Empty;
				bool isAudioChannel = false;
				// GetResourceInfo fills cameraName and isAudioChannel through the ref arguments
				// and returns false for an unknown ID; the initial values above are what remain if
				// the call does not set them.
				if (audioVideo.GetResourceInfo(resourceID, ref cameraName, ref isAudioChannel))
				{
					StreamInfoMediaType mediaType = (isAudioChannel) ? StreamInfoMediaType.Audio : StreamInfoMediaType.Video;
					MediaAuditing.Action action = (_open) ? MediaAuditing.Action.Open : MediaAuditing.Action.Close;

					MediaAuditing.AuditLive(_resourceID, cameraName, mediaType, action, token);
				}
				else
				{
					// The catch below turns this into a published exception, so an unknown ID is
					// logged rather than reported to the caller.
					throw new Exception("ResourceID not found in database.");
				}
			}
			catch (Exception ex)
			{
				// The message uses the raw string ID, so even a value that failed to parse appears
				// in the log.
				ExceptionManager.PublishNow(ex, String.Format("An exception was thrown while auditing a Live operation. An audit may be missing in the database. ResourceID: {0}, Operation: {1}", _resourceID, (_open) ? "Open" : "Close"));
			}
		}

		/// <summary>
		/// AuditManagerServer AuditPlayback
		/// </summary>
		/// <param name="_resourceID"></param>
		/// <param name="_start"></param>
		/// <param name="_end"></param>
		public void AuditPlayback(string _resourceID, DateTime _start, DateTime _end)
		{
			// Playback is always audited with the Open action; there is no matching close call.
			MediaAuditing.Action action = MediaAuditing.Action.Open;
            
			try
			{
				int resourceID
					= Int32.Parse(_resourceID);

				ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
				DAL.CamerasDM camerasDM = new DAL.CamerasDM(token);

				DAL.StreamingSourceDTO streamingSource = camerasDM.GetStreamingSourceInfo(resourceID);
				if (streamingSource != null)
				{
					string cameraName = streamingSource.Name;
					// Any source type other than Video is audited as Audio.
					StreamInfoMediaType mediaType = (streamingSource.MediaType == StreamingSourceType.Video) ? StreamInfoMediaType.Video : StreamInfoMediaType.Audio;

					MediaAuditing.AuditPlayback(_resourceID, cameraName, _start, _end, mediaType, action, token);
				}
				else
				{
					throw new Exception("ResourceID not found in database.");
				}
			}
			catch (Exception ex)
			{
				ExceptionManager.PublishNow(ex, String.Format("An exception was thrown while auditing a Playback operation. An audit may be missing in the database. ResourceID: {0}, Start: {1}, End: {2}", _resourceID, _start, _end));
			}
		}


        public void AuditTour(string _resourceID)
        {
            try
            {
                int resourceID
                    = Int32.Parse(_resourceID);

                ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
                DAL.Sequence sequence = new DAL.Sequence(token);

                TourNamesDS tourInfo = (TourNamesDS)ValidateDataset(sequence.GetPublicSequence(resourceID));
                if (tourInfo.TourNames.Count > 0)
                {
                    // Only the first row's tour name is used; an empty result is handled the same
                    // way as an unknown ID.
                    string TourName = tourInfo.TourNames[0].TourName;
                    MediaAuditing.AuditTour(_resourceID, TourName, token);
                }
                else
                {
                    throw new Exception("ResourceID not found in database.");
                }

            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex, String.Format("An exception was thrown while auditing a Tour operation. An audit may be missing in the database. ResourceID: {0}", _resourceID));
            }
        }
        public void AuditImageSaved(string cameraName)
        {
            try
            {
                ISecurityToken token = Syravex.VideoSolutions.Helpers.Security.GetAuthenticationToken();
                // No resource lookup happens here; the camera name supplied by the caller goes
                // straight into the audit entry.
                MediaAuditing.AuditImageSaved(token, cameraName);
            }
            catch (Exception ex)
            {
                ExceptionManager.PublishNow(ex, "An exception was thrown while auditing a Image Saved operation. An audit may be missing in the database.");
            }
        }
		#endregion Public Members
	}
}
