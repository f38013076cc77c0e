/// <summary>
/// Static state shared across scenes: the current game state, and the selected stage, which starts
/// as LivingRoom.
/// </summary>
public class Singletone
{

    public static GameState Gamestate;

    public static Stages SelectedStage = Stages.LivingRoom;

    public enum GameState
    {
        Start,
        GameOver,
        Replay,
    }

    public enum Stages 
    {
        Kitchen,
        LivingRoom,
        Junkyard,
    }
    
}
