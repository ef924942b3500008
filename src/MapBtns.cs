using System;
using System.Collections.Generic;

// A saved layout of the station map buttons.
[Serializable]
public class MapBtns
{
    public int mapNum;
    public List<BtnPosition> btns = new List<BtnPosition>();
}
