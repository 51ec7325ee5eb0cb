/// <summary>
/// States of the intro walk in playerautostart.
/// </summary>
public enum PatrolBehaviorState1
{
    MovingToNextPatrolPoint,
    WaitingForNextMove
}
