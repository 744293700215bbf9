/*
 * Builds the message texts for tracing when a method is entered and left, in the form "Enter
 * Open(a, null, 3)" or "Leave Open(a, null, 3)", with each argument shown through ToString.
 */
namespace Syravex.VideoSolutions.Diagnostics.Logging
{
    /// <summary>
    /// Standard texts for tracing method entry and exit.
    /// </summary>
    public static class StdFormatter
    {
        /// <summary>"Enter Method(arg, ...)"</summary>
        public static string MethodEnter(string method, params object[] args)
        {
            return "Enter " + Call(method, args);
        }

        /// <summary>"Leave Method(arg, ...)"</summary>
        public static string MethodLeave(string method, params object[] args)
        {
            return "Leave " + Call(method, args);
        }

        private static string Call(string method, object[] args)
        {
            // Passing a single null for params hands over a null array, so MethodEnter("Open",
            // null) gives "Enter Open()"; null elements inside the array are written as "null".
            string[] texts = new string[args == null ? 0 : args.Length];
            for (int i = 0; i < texts.Length; i++) texts[i] = args[i] == null ? "null" : args[i].ToString();
            return method + "(" + string.Join(", ", texts) + ")";
        }
    }
}
