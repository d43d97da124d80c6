/*
 * Runs a strip fader through Update and trigger-stay calls plus a direct FaderInteraction call,
 * and raises ClippingReset with no arguments.
 */
using System;
using UnityEngine;

namespace TorlaNor
{
    public interface IMeterbridgeItemFader
    {
        void Update();
        void OnTriggerStay(Collider other);
        void FaderInteraction();
        event Action ClippingReset;
    }
}
