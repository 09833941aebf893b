namespace Helpers
{
    /// <summary>
    /// The program's own strings stay hidden: each id gives an opaque token, and what a hidden
    /// name points at (a resource, a key, a switch) is stored under that token.
    /// </summary>
    internal static class StringTable
    {
        internal static string Get(int id)
        {
            return "S" + id.ToString("D5");
        }
    }
}
