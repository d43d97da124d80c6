/*
 * Reports headset state through three parameterless events (connected, disconnected and not
 * connected), and CheckConnectionOnStart is the only method.
 */
using System;

namespace TorlaNor
{
    public interface IHmdConnection
    {
        void CheckConnectionOnStart();
        event Action HmdConnected;
        event Action HmdDisconnected;
        event Action HmdNotConnected;
    }
}
