/// <summary>
/// What a ball on the battlefield is showing; the value of BallBase.BallAnimate.
/// </summary>
public enum BallAnimateState
{
    Idel,
    Selected,
    UnderAttack,
    PlayerBallDeath,
    NormalEnemyDeath,
    BossRunAway
}
