/*
 * Turns any reference-type object into a byte array; the class constraint rules out value types
 * for T.
 */
namespace TorlaNor
{
    public interface IJsonSerializer
    {
        byte[] Serialize<T>(T SerializableData) where T : class;
    }
}
