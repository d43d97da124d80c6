// Stand-in for the Oculus Platform SDK's Oculus.Platform.Models namespace: the project's
// Oculus/Platform files import it but use none of its types, so a placeholder makes it exist.

namespace Oculus.Platform.Models
{
    internal static class Placeholder
    {
    }
}
