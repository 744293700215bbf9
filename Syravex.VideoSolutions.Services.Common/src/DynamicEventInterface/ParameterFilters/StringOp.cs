/*
 * Encodes a string comparison. StringOpMask (0x07) picks the operation, and CaseMask (0x08) holds
 * the case-sensitivity bit.
 */
namespace Syravex.VideoSolutions.Services.Common.DynamicEventInterface.ParameterFilters
{
	public enum StringOp {
		CaseSensitive = 0x08,
		CaseMask = CaseSensitive,

		Match = 0x02,
		StartsWith = 0x03,
		EndsWith = 0x04,
		Contains = 0x05,

		StringOpMask = Match | StartsWith | EndsWith | Contains
	}
}
