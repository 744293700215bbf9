using System;

namespace Syravex.Video.Modules.Infrastructure.Interface.Helpers
{
    /// <summary>
    /// Helpers shared by the modules' search views.
    /// </summary>
    public static class Utilities
    {
        /// <summary>
        /// Splits the text typed in a search box into the names it lists, separated by commas or
        /// semicolons; empty parts are dropped, the rest are trimmed.
        /// </summary>
        public static string[] SplitSearchString(string searchString)
        {
            if (searchString == null)
            {
                return new string[0];
            }
            string[] parts = searchString.Split(new char[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
            return Array.FindAll(Array.ConvertAll(parts, p => p.Trim()), p => p.Length > 0);
        }
    }
}
