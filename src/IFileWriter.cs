/*
 * Takes a path and string contents and writes them to disk in one call.
 */
namespace TorlaNor
{
    public interface IFileWriter
    {
        void WriteToDisk(string path, string contents);
    }
}
