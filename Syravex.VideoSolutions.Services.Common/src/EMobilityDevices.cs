/*
 * Result codes for edge storage requests and for EMobility operations; in each enum the first
 * member, Success or NoError, has the value zero.
 */
using System;

namespace Syravex.VideoSolutions.Services.Common
{
	[Serializable]
	public enum EdgeStorageStatus
	{
		Success,
		NetworkFailure,
		ServerError,
		GeneralError,
		ResourceNotFound
    }

	// EMobility Errors 
	public enum EMobilityErrors
	{
		NoError,
		TypeNotSupported,
		FailedToMove,
		MaxLimitReached
	}
}
