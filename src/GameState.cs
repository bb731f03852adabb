/// <summary>
/// The state of the game that every scene reads; a fresh run is in Start.
/// </summary>
public class GameState {
	public enum _currentState{
		Start,
		MainMenu,
		PlayGame,
		Win,
		Dead
	}
	public static _currentState m_currentState;
}
