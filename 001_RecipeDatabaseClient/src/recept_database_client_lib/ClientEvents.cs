using System;
using System.Runtime.CompilerServices;

namespace RecipeDatabaseClient;

public class ClientEventArgs : EventArgs
{
    public ClientState State { private get; [MethodImpl(MethodImplOptions.NoInlining)] set; }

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
}
