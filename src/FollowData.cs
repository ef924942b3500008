using System;

/// <summary>
/// One view of the follow camera, selected by name through SmoothFollow.
/// </summary>
[Serializable]
public class FollowData
{
    public string name = "";
    public float distance = 10;
    public float height = 5;
    public bool useShake;
    public float shakeAmount = 0.05f;
}
