/// <summary>
/// States of the ride in playerauto.
/// </summary>
public enum PatrolBehaviorState2
{
    MovingToNextPatrolPoint,
    WaitingForNextMove
}
