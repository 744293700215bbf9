using Syravex.VideoSolutions;

namespace Syravex.VideoSolutions.Services.Common
{
	/// <summary>
	/// Summary description for HashHelper
	/// </summary>
	internal sealed class HashHelper
	{
		/// <summary>
		/// Computes a hash.
		/// </summary>
		/// <param name="s">The s.</param>
		/// <returns></returns>
		internal static uint ComputeStringHash(string s)
		{
			uint result = 0;
			// A null string hashes to 0, while an empty string returns the starting value, so the
			// two differ.
			if (s != null)
			{
				result = 2166136261;
				for (int i = 0; i < s.Length; i++)
				{
					// This is FNV-1a over UTF-16 chars; the multiply wraps modulo 2^32 in the
					// default unchecked context.
					result = ((uint)(s[i]) ^ result) * 16777619;
				}
			}
			return result;
		}
	}
}
