/*
 * Carries either a progress state or a connection event type with an optional error. Each
 * constructor sets only one side, so the other keeps its default: a state event reports EventType
 * StateChanged, and an event-type event reports State Started.
 */
using System;
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient;

public class ClientEventArgs : EventArgs
{
    public ClientState State { get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

    /// <summary>
    /// What happened to the connection to the server.
    /// </summary>
    public ClientEventType EventType { get; }

    /// <summary>
    /// The error that came with the event, if any.
    /// </summary>
    public ClientError Error { get; }

    public enum ClientEventType
    {
        StateChanged,
        ConnectionClosed,
        ConnectionEstablished,
        NotAuthorized,
        ServerError
    }

    public class ClientError
    {
        public ClientError(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public enum ClientState
    {
        Started,
        Finished,
        Canceled
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ClientEventArgs(ClientState state)
    {
        State = state;
    }

    public ClientEventArgs(ClientEventType eventType, Exception exception = null)
    {
        EventType = eventType;
        // The exception is wrapped only when present, so Error is null for events without one.
        Error = exception == null ? null : new ClientError(exception);
    }
}
