using System;
using System.Collections;

namespace Syravex.VideoSolutions.Enterprise.Services.Common
{
    ///<summary>
    /// The IPin interface is the main 'interface' for a feed connection.  A connection
    /// is made up of two IPins (one for producing data and one for consuming data).  In the Video Solution architecture,
    /// every object that produces data provides an IPin interface.  Every object that consumes data, provides an IPin
    /// interface.
    ///
    /// Process flow is fairly straight forward.
    /// 1.  Call Initialize() to start the IPin.  Objects should push and pull configuration
    ///     information across their IPins prior to calling Initialize().
    /// 2.  If you produce data, you need to create an object that implements the IPinCaptureObject
    ///     interface.  This is what allows the Pin to track buffers.  When a buffer is
    ///     is not needed (i.e. the consumer hasn't indicated interest, then additional
    ///     buffers can be used (for example by overlays).
    /// 3.  Connect() - once the singular IPin does this, it causes the 'other' IPin's
    ///     Connect() method to be called.  Once the second IPin is connected, the
    ///     feed notification (the higher-level interface that we want you to program mainly) call
    ///     the OnFeedNotification() interface for interested parties.
    ///</summary>
    ///<remarks>
    /// The IPin interface is the main 'interface' for a feed connection.  A connection
    /// is made up of two IPins (one for producing data and one for consuming data).  In the Video Solution architecture,
    /// every object that produces data provides an IPin interface.  Every object that consumes data, provides an IPin
    /// interface.
    ///
    /// Process flow is fairly straight forward.
    /// 1.  Call Initialize() to start the IPin.  Objects should push and pull configuration
    ///     information across their IPins prior to calling Initialize().
    /// 2.  If you produce data, you need to create an object that implements the IPinCaptureObject
    ///     interface.  This is what allows the Pin to track buffers.  When a buffer is
    ///     is not needed (i.e. the consumer hasn't indicated interest, then additional
    ///     buffers can be used (for example by overlays).
    /// 3.  Connect() -  once the singular IPin does this, it causes the 'other' IPin's
    ///     Connect() method to be called.  Once the second IPin is connected, the
    ///     feed notification (the higher-level interface that we want you to program mainly) call
    ///     the OnFeedNotification() interface for interested parties.
    ///</remarks>
    public interface IPin
    {
        #region Public Properties

        /// <summary>
        /// When the Connection object is created, it requests this pin is assigned a unique ID.  The
        /// unique ID then is used throughout the stream degradation modes to figure out what desired
        /// pin state is required.
        ///</summary>
        ///<remarks>
        /// When the Connection object is created, it requests this pin is assigned a unique ID.  The
        /// unique ID then is used throughout the stream degradation modes to figure out what desired
        /// pin state is required.  This property should not be used by an IPin implementor, however.
        ///</remarks>
        Guid Id {get;}


        /// <summary>
        /// Each type of pins must implement this method in order to return a uniquely identifiable stream type. 
        /// Two pin instances are only considered "compatible" if the StreamTypes are the equal.   
        ///</summary>
        ///<remarks>
        /// Each type of pins must implement this method in order to return a uniquely identifiable stream type. 
        /// Two pin instances are only considered "compatible" if the StreamTypes are the equal.   
        ///</remarks>
        StreamType StreamType { get; }


        /// <summary>
        /// The data transport of the pin.
        ///</summary>
        DataTransport DataTransport { get; }

        /// <summary>
        /// Compared against StreamAttributes.Direction values cast to int, as in the HavePin call
        /// with Direction.Out.
        /// </summary>
        int Direction { get; }

        /// <summary>
        /// How long before a connection attempt should timeout
        ///</summary>
        ///<remarks>
        /// How long before a connection attempt should timeout.  If this value is less than or equal to zero,
        /// the underlying pin implementer should allow the connection attempt to remain active until the provider 
        /// abandons its connection.
        ///</remarks>
        int ConnectionTimeout{get;}

        /// <summary>
        /// The private connection information that should/could be shared with IPins
        ///</summary>
        ///<remarks>
        /// The private connection information that should/could be shared with IPins
        ///</remarks>		
        Hashtable LocalConnectionInfo {get;}
        #endregion


        #region Public Methods

        /// <summary>
        /// Initialize the pin by passing in the connection information you've received via ConnectionInformation()
        ///</summary>
        ///<remarks>
        /// Initialize the pin by passing in the connection information you've received via ConnectionInformation()
        ///</remarks>
        PinErrorCodes Initialize(Hashtable connectionInfo);


        /// <summary>
        /// Connect to another pin.  In general you shouldn't connect with two like-pins (i.e. two IPins
        /// that all return ConnectionPins.Out from ConnectionConsumerProducer)
        ///</summary>
        ///<remarks>
        /// Connect to another pin.  In general you shouldn't connect with two like-pins (i.e. two IPins
        /// that all return ConnectionPins.Out from ConnectionConsumerProducer)
        ///</remarks>
        PinErrorCodes Connect(IPin remotePin);


        /// <summary>
        /// Disconnect from a pin (note that this code is called from the Connect(IPin) so be aware
        /// of recursion issues when implementing the pin.
        ///</summary>
        ///<remarks>
        /// Disconnect from a pin (note that this code is called from the Connect(IPin) so be aware
        /// of recursion issues when implementing the pin.
        ///</remarks>
        PinErrorCodes Disconnect(IPin remotePin);


        /// <summary>
        /// Start the pin (and the data flow).  Parameter remotePin can be null, however if it is not null
        /// the remotePin is checked for connected state.  If not connected the method exits with a PinErrorCode.ErrorBadPin_NotConnected
        ///</summary>
        ///<remarks>
        /// Start the pin (and the data flow).  Parameter remotePin can be null, however if it is not null
        /// the remotePin is checked for connected state.  If not connected the method exits with a PinErrorCode.ErrorBadPin_NotConnected
        ///</remarks>
        PinErrorCodes Start(IPin remotePin);


        /// <summary>
        /// Stop the pin (and the data flow).  Parameter remotePin can be null, however if it is not null
        /// the remotePin is checked for connected state.  If not connected the method exits with a PinErrorCode.ErrorBadPin_NotConnected
        ///</summary>
        ///<remarks>
        /// Stop the pin (and the data flow).  Parameter remotePin can be null, however if it is not null
        /// the remotePin is checked for connected state.  If not connected the method exits with a PinErrorCode.ErrorBadPin_NotConnected
        ///</remarks>
        PinErrorCodes Stop(IPin remotePin);



        /// <summary>
        /// Provides an opportunity for the pin to process the data pushed into it.
        ///</summary>
        void ProcessData(byte[] data, Hashtable dataInfo);


        /// <summary>
        /// Starts delivering the received data to the given handler.
        ///</summary>
        void StartListening(ReceiveDataHandler handler);

        #endregion


        #region Events

        /// <summary>
        /// This event is used to notify any object that a pin request to have its associated 
        /// pin destroyed.  In most cases, the converter will request that the associated pin 
        /// (if it exists) be destroyed.
        ///</summary>
        ///<remarks>
        /// This event is used to notify any object that a pin request to have its associated 
        /// pin destroyed.  In most cases, the converter will request that the associated pin 
        /// (if it exists) be destroyed.
        ///</remarks>
        event PinRequestingTerminationHandler OnPinRequestingTermination;
        #endregion

        /// <summary>
        /// Request last received i-frame over rtp.
        /// </summary>
        bool RequestIFrame();
    }
}
