/*
 * Defines the fixed numbers that the media player's utilities write into their ETW traces: a
 * module number that names the source, and one event number for each trace point in the async
 * invoker, the invoke command and the transaction counter. The two enums are only sets of
 * identifiers and hold no logic.
 */
namespace Syravex.Diagnostics
{
    /// <summary>The sources the media player's utilities name in their <see cref="EtwLogger"/> traces.</summary>
    public enum Modules : ushort
    {
        /// <summary>The player's utilities (the async invoker, the transaction counter).</summary>
        UTIL = 2,
    }

    /// <summary>The events the media player's utilities name in their <see cref="EtwLogger"/> traces.</summary>
    public enum AppEvents : uint
    {
        /// <summary>
        /// Every value is written out explicitly and they run from 1 to 34 without gaps, so an
        /// event keeps its number when entries are added, removed or reordered in the source; a new
        /// event should take the next free number, 35, rather than shift the existing ones.
        /// </summary>
        AsyncInvoker_BeginShutDown = 1,
        AsyncInvoker_EnqueueInvocationCurrentState = 2,
        AsyncInvoker_EnqueueInvocationNoCommands = 3,
        AsyncInvoker_EnqueueInvocationRunThread = 4,
        AsyncInvoker_InvokerError = 5,
        AsyncInvoker_Invoker_BreakLoop = 6,
        AsyncInvoker_Invoker_Loop = 7,
        AsyncInvoker_Invoker_LoopLock = 8,
        AsyncInvoker_Invoker_ProcessBraCommand = 9,
        AsyncInvoker_Invoker_ProcessBraCommand1 = 10,
        AsyncInvoker_Invoker_ProcessBraCommand2 = 11,
        AsyncInvoker_Invoker_Start = 12,
        AsyncInvoker_ProcessCommandBufferingCanceled = 13,
        AsyncInvoker_ProcessCommandCouldntLoadStream = 14,
        AsyncInvoker_ProcessCommandError = 15,
        AsyncInvoker_ProcessCommandInvoking = 16,
        AsyncInvoker_ProcessCommandfinished = 17,
        AsyncInvoker_SetEvent = 18,
        AsyncInvoker_StopQueueCurrentState = 19,
        AsyncInvoker_StopQueueFinallyStopp = 20,
        InvokeCommand_InvokeProcessDelegate = 21,
        InvokeCommand_InvokeThrows = 22,
        InvokeCommand_InvokeThrowsFatal = 23,
        InvokeCommand_InvokeThrowsMediaSourceBufferingCancelled = 24,
        InvokeCommand_InvokeThrowsServerNotReachable = 25,
        InvokeCommand_TestTimes = 26,
        TransactionCounter_Addref = 27,
        TransactionCounter_Created = 28,
        TransactionCounter_Destruct = 29,
        TransactionCounter_Dispose = 30,
        TransactionCounter_Release = 31,
        TransactionCounter_SincreatedDefaults = 32,
        TransactionCounter_SincreatedWithMode = 33,
        TransactionCounter_SincreatedWithOnlyMode = 34,
    }
}
