/// <summary>
/// Troop type of a card or NPC. The five real types are numbered from 1 (screens index arrays with
/// value - 1); All, 0, only appears in skill limits parsed by name. Order follows the counter table
/// in BallBase: cavalry, infantry, archer, plan, schemer.
/// </summary>
public enum ArmType
{
    All = 0,
    eArmyType_Cavalry = 1,
    eArmyType_Infantry = 2,
    eArmType_Arrow = 3,
    eArmyType_Plan = 4,
    eArmyType_Schemer = 5
}
