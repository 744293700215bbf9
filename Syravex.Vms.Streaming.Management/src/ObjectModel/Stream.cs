using System;
using Syravex.Vms.Streaming.Common;
using Syravex.Vms.Streaming.Management.Common;

namespace Syravex.Vms.Streaming.Management.ObjectModel
{
    /// <summary>
    /// What the streaming service knows of one stream: who it goes to.
    /// </summary>
    public class StreamInformation
    {
        /// <summary>
        /// Information of the given stream.
        /// </summary>
        public StreamInformation(StreamId id, StreamDestination destination)
        {
            if (id == null)
            {
                throw new ArgumentNullException("id");
            }

            Id = id;
            Destination = destination;
        }

        /// <summary>
        /// The stream's id.
        /// </summary>
        public StreamId Id { get; private set; }

        /// <summary>
        /// The client the stream goes to.
        /// </summary>
        public StreamDestination Destination { get; private set; }
    }

    /// <summary>
    /// A stream held by the streaming service: its information and the controller that feeds it.
    /// </summary>
    public class Stream
    {
        /// <summary>
        /// A stream fed by the given controller.
        /// </summary>
        public Stream(StreamInformation streamInformation, IStreamControllerManagement streamController)
        {
            if (streamInformation == null)
            {
                throw new ArgumentNullException("streamInformation");
            }

            StreamInformation = streamInformation;
            StreamController = streamController;
        }

        /// <summary>
        /// The stream's information.
        /// </summary>
        public StreamInformation StreamInformation { get; private set; }

        /// <summary>
        /// The controller that feeds the stream.
        /// </summary>
        public IStreamControllerManagement StreamController { get; private set; }
    }
}
