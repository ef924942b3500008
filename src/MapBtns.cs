using System;
using System.Collections.Generic;

/// <summary>
/// A saved layout of the station map buttons.
/// </summary>
[Serializable]
public class MapBtns
{
    public int mapNum;
    public List<BtnPosition> btns = new List<BtnPosition>();
}
