// Stand-in for Cryptlex's LexActivatorException: an error with a LexActivator status Code. The
// LexActivator stand-in never throws it; it is here for the callers' catch blocks (and for tests
// of those blocks, which throw it from a fake adapter).

using System;

namespace Cryptlex
{
    public class LexActivatorException : Exception
    {
        public int Code { get; private set; }
    }
}
