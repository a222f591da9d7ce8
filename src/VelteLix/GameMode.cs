/*
 * The four ways a game session can be played.
 */
namespace VelteLix
{
	public enum GameMode
	{
		SingleMission,
		EndlessChallenge,
		LANGame,
		InterGame
	}
}
