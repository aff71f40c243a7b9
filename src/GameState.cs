public enum GameState
{
    Game,
    Pause,
    End
}
