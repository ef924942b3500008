/// <summary>
/// Trip state: WaitGetOn = at a stop, waiting for the player to pick the next station (0: the UI tests it as 0);
/// GetOn = passengers boarding at the current stop; WaitGetOff = driving to the destination until its passengers got off.
/// </summary>
public enum BusMissionState
{
    WaitGetOn = 0,
    GetOn = 1,
    WaitGetOff = 2,
}
