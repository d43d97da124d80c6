/*
 * Writes objects to disk through the injected serializer and reads them back as JSON text with
 * Unity's JsonUtility.
 */
using System.IO;
using UnityEngine;

namespace TorlaNor
{
    public class FileManager : IFileManager
    {
        private readonly IJsonSerializer jsonSerializer_;

        public FileManager(IJsonSerializer jsonSerializer)
        {
            jsonSerializer_ = jsonSerializer;
        }
        
        public void Save<T>(string path, T data) where T : class
        {
            var byteData = jsonSerializer_.Serialize(data);
            File.WriteAllBytes(path, byteData);
        }

        public T Load<T>(string path) where T : new()
        {
            // Expects a file of JSON text that JsonUtility can map onto T. ReadAllText throws if
            // the path does not exist.
            var json = File.ReadAllText(path);

            return JsonUtility.FromJson<T>(json);
        }
    }
}
