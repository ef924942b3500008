/// <summary>
/// Trip state: WaitGetOn = at a stop, waiting for the player to pick the next station;
/// GetOn = passengers boarding at the current stop; WaitGetOff = driving to the destination until its passengers got off.
/// </summary>
public enum BusMissionState
{
    WaitGetOn = 0,
    GetOn = 1,
    WaitGetOff = 2,
}
