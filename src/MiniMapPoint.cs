/*
 * Marks a scene object to show as an icon on MiniMap. It adds itself on Start or OnEnable and
 * removes itself on OnDisable. Big stations and the player also answer the createMissionMapNode
 * notification by adding a node to MapSelectCreater.
 */
using UnityEngine;
using UnityEngine.UI;

public class MiniMapPoint : MonoBehaviour
{
    public Sprite pointSptite;
    public Image inMiniMapUI;
    public bool isBigStation = false;
    public bool isCurrentMissionPoint = false;
    public MiniPointType type = MiniPointType.Other;
    public enum MiniPointType
    {
        Player,
        Other
    }
    public Color uiColor = Color.white;
    public bool alwaysShow = true;
    public float width = 32;
    public float height = 32;


    // Use this for initialization
    void Awake()
    {
        // Only big stations and the player subscribe, so other markers never receive
        // createMissionMapNode.
        if (isBigStation || type == MiniPointType.Player)
        {
            NotificationCenter.DefaultCenter.AddObserver(this, "createMissionMapNode");
        }
    }

    /// <summary>
    /// Registers again in case single was unset during OnEnable; AddPoint skips duplicates.
    /// </summary>
    void Start()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }

    public void createMissionMapNode()
    {
        if (isBigStation && MapSelectCreater.single != null)
        {
            MapSelectCreater.single.AddButton(this);
        }
        else if (type == MiniPointType.Player)
        {
            MapSelectCreater.single.AddPlayerButtonNode(this);
        }
    }

    void OnEnable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.AddPoint(this);
        }
    }

    void OnDisable()
    {
        if (MiniMap.single != null)
        {
            MiniMap.single.RemovePoint(this);
        }
    }
}
