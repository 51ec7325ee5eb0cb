/// <summary>
/// States of the patrol walk in playerautostart (the intro) and playerauto (the ride).
/// </summary>
public enum PatrolBehaviorState
{
    MovingToNextPatrolPoint,
    WaitingForNextMove
}
