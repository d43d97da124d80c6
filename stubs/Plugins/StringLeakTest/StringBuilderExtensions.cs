// Stand-in for the StringLeakTest plug-in's StringBuilderExtensions: ConcatFormat appends the
// formatted value, with string.Format doing the work.

using System.Text;

namespace StringLeakTest
{
    public static class StringBuilderExtensions
    {
        public static StringBuilder ConcatFormat<A>(this StringBuilder sb, string format, A arg1)
        {
            return sb.Append(string.Format(format, arg1));
        }
    }
}
