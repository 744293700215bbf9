using System.Runtime.CompilerServices;

// The client SDK marks its events with the internal ClientSDKEventAttribute of this assembly.
[assembly: InternalsVisibleTo("Syravex.VideoSolutions.Business.Client")]
