/*
 * Converts a class instance to JSON with Unity's JsonUtility and returns that text encoded as
 * UTF-8 bytes.
 */
using TorlaNor.Core;
using System.Text;
using UnityEngine;

namespace TorlaNor
{
    public class JsonSerializer : IJsonSerializer
    {
        public byte[] Serialize<T>(T SerializableData) where T : class
        {
            var message = JsonUtility.ToJson(SerializableData);
            var encoding = new UTF8Encoding();
            return encoding.GetBytes(message);
        }
    }
}
