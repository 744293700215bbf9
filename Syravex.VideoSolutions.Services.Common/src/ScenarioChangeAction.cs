/*
 * Change applied to a scenario: add, update or delete.
 */
namespace Syravex.VideoSolutions.Services.Common
{
	public enum ScenarioChangeAction
	{
		Add,

		Update,

		Delete,
	}
}
