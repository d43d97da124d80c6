/*
 * Offers Push and a Pushed event for observers of a button.
 */
using System;

namespace TorlaNor
{
    public interface IPushButtonNode 
    {
        void Push();
        event Action Pushed;
    }
}
