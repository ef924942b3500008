using System;

// One view of the follow camera, selected by name through SmoothFollow.
[Serializable]
public class FollowData
{
    public string name = "";
    public float distance = 10;
    public float height = 5;
    public bool useShake;
    public float shakeAmount = 0.05f;
}
