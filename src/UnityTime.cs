/*
 * Exposes Unity's Time.time, the seconds since play started, through IUnityTime.
 */
namespace TorlaNor
{
    using UnityEngine;

    public class UnityTime : IUnityTime
    {
        public float time 
        {
            get { return Time.time; }
        }
    }
}
