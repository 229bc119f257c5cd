/// <summary>
/// OVER is the scene drop that follows the battle-over ACK: its listener reads a
/// BattleDropResponse, which only the drop command (83,31) carries.
/// </summary>
public enum BattleResponse : byte
{
    OVER = 31,
}
