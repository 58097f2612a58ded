/// <summary>
/// The screens that GameController moves between.
/// </summary>
public enum GameState
{
    Intro,
    Help,
    Game,
    Win,
    Loose
}
