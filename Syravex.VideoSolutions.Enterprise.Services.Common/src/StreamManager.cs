using System;
using System.ComponentModel;
using System.Runtime.Remoting;
using System.Collections;

using Syravex.VideoSolutions.Services.Common;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.Property.StandardStreamingAttributes;
using Syravex.VideoSolutions.Diagnostics;
using Syravex.VideoSolutions.Diagnostics.ExceptionHandling;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    [EventInterface]
    public interface IStreamManagerEvents
    {
        [Topic(Description = "This event is triggered by the system whenever a channel has completed successfully its connection.", DisplayName = "Channel Connection Established", WorkflowEnabled = false)]
        void OnChannelConnectionSucceeded([TopicParam(Description = "The name of the channel")] string name,
                                        [TopicParam(Description = "The unique identifier of the channel.")] Guid id);
        [Topic(Description = "This event is triggered by the system whenever a channel has failed its connection.", DisplayName = "Channel Connection Failed", WorkflowEnabled = false)]
        void OnChannelConnectionFailed([TopicParam(Description = "The name of the channel")] string name,
                                        [TopicParam(Description = "The unique identifier of the channel.")] Guid id);
        [Topic(Description = "This event is triggered by the system whenever a channel has restored its initial connection.", DisplayName = "Channel Connection Restored", WorkflowEnabled = false)]
        void OnChannelConnectionRestored([TopicParam(Description = "The name of the channel")] string name,
                                        [TopicParam(Description = "The unique identifier of the channel.")] Guid id);
        [Topic(Description = "This event is triggered by the system whenever a channel connection is lost.", DisplayName = "Channel Connection Lost", WorkflowEnabled = false)]
        void OnChannelConnectionLost([TopicParam(Description = "The name of the channel")] string name,
                                        [TopicParam(Description = "The unique identifier of the channel")] Guid id);
        /// <summary>
        /// This shares its display name with OnChannelConnectionLost, so in displays the two look
        /// the same.
        /// </summary>
        [Topic(Description = "This event is triggered by the system whenever a channel connection has timed out.", DisplayName = "Channel Connection Lost", WorkflowEnabled = false)]
        void OnChannelConnectionTimeout([TopicParam(Description = "The name of the channel")] string name,
                                        [TopicParam(Description = "The unique identifier of the channel")] Guid id);
        [Topic(Description = "This event is triggered by the system when it has started a channel.", DisplayName = "Channel Started", WorkflowEnabled = false)]
        void OnChannelStarted([TopicParam(Description = "The name of the channel")] string name, 
                                        [TopicParam(Description = "The unique identifier of the channel.")] Guid id);
        
        [Topic(Description = "This event is triggered by the system whenever a channel is removed.", DisplayName = "Channel Removed", WorkflowEnabled = false)]
        void OnChannelRemoved([TopicParam(Description = "The name of the channel")] string name, [TopicParam(Description = "The unique identifier of the channel.")] Guid id);

        [Topic(Description = "This event is triggered by the system whenever an error occurred during a channel operation.", DisplayName = "Channel Error", WorkflowEnabled = false)]
        void OnChannelError([TopicParam(Description = "The error information that occurred on a channel")] ChannelErrorInfo errorInfo);

        [Topic(Description = "This event is triggered by the system whenever a Pin state has changed", DisplayName = "Pin State Change", WorkflowEnabled = false)]
        void OnPinStateChange([TopicParam(Description = "Stream Manager Id")] string StreamManagerId, [TopicParam(Description = "Channel Id")] Guid ChannelId, [TopicParam(Description = "Local service Id")] string LocalServiceId, [TopicParam(Description = "Remote service Id")] string RemoteServiceId, [TopicParam(Description = "State")] string State);

        /// <summary>
        /// SentToRemote tells whether the notification went to the remote side or came from it.
        /// </summary>
        [Topic(Description = "This event is triggered by the system whenever a stream state changes", DisplayName = "Stream State Change", WorkflowEnabled = false)]
        void OnStreamingStateChange([TopicParam(Description = "Stream Manager Id")] string StreamManagerId, [TopicParam(Description = "Channel Id")] Guid ChannelId, [TopicParam(Description = "Flad indicating the direction of the notification")] bool SentToRemote, [TopicParam(Description = "Local service Id")] string LocalServiceId, [TopicParam(Description = "Remote service Id")] string RemoteServiceId, [TopicParam(Description = "State")] string State);
    }


    /// <summary>
    /// Manages all streaming channels on the service.
    /// </summary>
    public interface IStreamManager
    {
        /// <summary>
        /// A collection of all the current streaming channels in this stream manager.
        /// </summary>
        ArrayList ChannelList { get; }
        /// <summary>
        /// Returns a streaming channel that corresponds to the filter criteria.
        /// </summary>
        Channel GetChannel(Guid channelId);

        /// <summary>
        /// Connect a given channel.
        /// </summary>
        void ConnectChannel(Channel channel);

        /// <summary>
        /// Disconnect a given channel.
        /// </summary>
        void DisconnectChannel(Guid channelId);

        /// <summary>
        /// Start a given channel.
        /// </summary>
        void StartChannel(Guid channelId);

        /// <summary>
        /// Stop a given channel.
        /// </summary>
        void StopChannel(Guid channelId);
        /// <summary>
        /// DiagnosticProbes
        /// </summary>
        bool DiagnosticProbes { get;set; }
    }
    ///<summary>
    /// This is the interface for anything which wishes to provide streams to interested
    /// parties.  NOTE: called for (and by) Metadata devices as well.
    ///</summary>
    ///<remarks>
    /// This is the interface for anything which wishes to provide streams to interested
    /// parties.  NOTE: called for (and by) Metadata devices as well.
    ///</remarks>
    public interface IStreamable : IService
    {
        /// <summary>
        /// Returns the connectors of this streamable.
        ///</summary>
        TypedArrayList GetConnectors();


        /// <summary>
        /// Returns the connectors for a particular stream type.
        ///</summary>
        TypedArrayList GetConnectors(StreamType streamType);


        /// <summary>
        /// GetConnectors
        /// </summary>
        TypedArrayList GetConnectors(DataTransport dataTransport);


        /// <summary>
        /// GetConnectors
        /// </summary>
        TypedArrayList GetConnectors(int direction);

        /// <summary>
        /// Returns the connector with the given identifier.
        ///</summary>
        ///<returns>
        /// You should never hold onto or share a connector because the connector returned
        /// may be a duplicate or copy of the internally tracked connector.   
        ///</returns>
        IConnector GetConnector(Guid connectorId);


        ///<summary>Gets the collection of pins registered with the device.</summary>
        ///<returns>Returns an ArrayList with the IPin instances.</returns>
        ArrayList GetPins();


        ///<summary>
        /// Appends the passed in pin to the internal collection of associated pins.
        /// This allows the streamable implementor to track the pins from the 
        /// IPinCaptureObject context.  When a pin is released by the consumer,
        /// it's a convenient hook to remove the pin.  Pins are looked for
        /// via an IConnector.  Connectors are used to connect in order to find out what caused
        /// you to create a pin, and in general, how to create a pin for a particular type of 
        /// IPin implementation.
        ///</summary>
        ///<remarks>
        /// Appends the passed in pin to the internal collection of associated pins.
        /// This allows the streamable implementor to track the pins from the 
        /// IPinCaptureObject context.  When a pin is released by the consumer,
        /// it's a convenient hook to remove the pin.  Pins are looked for
        /// via an IConnector.  Connectors are used to connect in order to find out what caused
        /// you to create a pin, and in general, how to create a pin for a particular type of 
        /// IPin implementation.
        ///</remarks>
        bool AddPin(IPin pin, IConnector connector);


        /// <summary>
        /// Removes a pin from the internal collection of pins.  Pins are looked for
        /// via an IConnector.  Connectors are used to connect in order to find out what caused
        /// you to create a pin, and in general, how to create a pin for a particular type of 
        /// IPin implementation.
        ///</summary>
        ///<remarks>
        /// Removes a pin from the internal collection of pins.  Pins are looked for
        /// via an IConnector.  Connectors are used to connect in order to find out what caused
        /// you to create a pin, and in general, how to create a pin for a particular type of 
        /// IPin implementation.
        ///</remarks>
        bool RemovePin(IPin pin, IConnector connector);


        /// <summary>
        /// Looks for the pin matching a stream type, data transport and direction.
        ///</summary>
        IPin HavePin(StreamType st, DataTransport dt, int dir);


        /// <summary>
        /// This interface is used to notify the implementing IStreamable instance that an
        /// internal IPin instance state has changed.
        ///</summary>
        bool NotifyPinStateChange(IPin pin, EnumPinState state, IPin remotePin, Guid remotePinId, Hashtable remoteInfo);
        /// <summary>
        /// Return the number of stream connections associated with this connector.
        /// </summary>
        /// <param name="connector">connector</param>
        int GetNumberOfConnections(IConnector connector);

        /// <summary>
        /// Return the number of stream connections associated with this pin for the given connector.
        /// A pin can service many clients so this method should reflect the current external connections associated 
        /// with this pin
        /// </summary>
        /// <param name="pin">pin</param>
        /// <param name="connector">connector</param>
        int GetReferenceCount(IPin pin, IConnector connector);
    }

    /// <summary>
    /// - lightweight version of IStreamable implementation which dispenses and releases pin interfaces on demand 
    /// On request for pin if one not available then one object is created.  When all connections are released 
    /// then object is disposed.
    ///	This option allows for 'lite' processing where pins are not required to be permanently available.
    /// This also allows freeing up resources as there is no reason to keep a remote connection alive while it
    /// is unused.   
    /// </summary>
    ///<remarks>
    /// lightweight version of IStreamable implementation which dispenses and releases pin interfaces on demand 
    /// On request for pin if one not available then one object is created.  When all connections are released 
    /// then object is disposed.
    ///</remarks>
    public interface IStreamableFast : IStreamable, IService
    {
        /// <summary>
        /// - this method is the main provider method to find or create a pin for a 
        /// remote request.
        /// </summary>
        int GetPin(Hashtable initialParameters, IConnector connector, out IPin pin);


        /// <summary>
        /// Counterpart to GetPin; the int result follows the same convention as GetPin's result.
        /// </summary>
        int ReleasePin(IPin pin, IConnector connector);

        /// <summary>
        /// Lets the stream manager tell the provider about channel events listed in
        /// ChannelStateChangeType.
        /// </summary>
        void NotifyChannelStateChange(ChannelStateChangeType state, string name, Guid id);
    }
}
