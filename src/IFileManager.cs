/*
 * Saves and loads typed data by path; Load needs T to have a parameterless constructor, while Save
 * only needs T to be a reference type.
 */
namespace TorlaNor
{
    public interface IFileManager
    {
        void Save<T>(string path, T data) where T : class;
        T Load<T>(string path) where T : new();
    }
}
