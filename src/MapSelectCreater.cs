/*
 * Builds and maintains a mission minimap made of UI images and buttons that mirror scene objects,
 * plus a side list of station buttons sorted by distance. AddPoint and AddButton append to the
 * parallel lists points and miniMapBtns, which share indices. Update then repositions every entry
 * from its world x/z each frame, and the player marker likewise. Start loads the per-scene reward
 * table. After 0.4 s it posts createMissionMapNode, and 0.2 s later it opens the mission panel and
 * places the current-mission marker. automaticDragPosition keeps the selected node, button and
 * current mission point in step.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using DG.Tweening;
public class MapSelectCreater : MonoBehaviour
{
    public List<MiniMapPoint> points;
    /// <summary>
    /// The three reward arrays below feed both the list rewards and passengeMulti, indexed per
    /// scene.
    /// </summary>
    public Transform[] limits;
    public RectTransform mapImageRoot;
    public Vector3 mapImageRootScale;
    public RectTransform map;
    public RectTransform center;
    public ScrollRect drager;
    public Scrollbar drager2;
    public Vector2 centeroffset;
    public bool followPlayer;
    public bool isAngleFollowPlayer;
    bool oldAngleFollowPlayer;
    bool inTweening;
    public bool setTimeScale;
    public bool useRange;
    public Transform rangePoint;
    Vector2 oldPos;
    Vector2 oldSize;
    public static MapSelectCreater single;
    public int currentMissionNum;//当前任务站点编号
    public MiniMapPoint currentMiniPoint;//当前任务ui点
    private static Vector2 positionSave = Vector2.zero;
    private static Vector3 vec3Save = Vector3.zero;
    private static float angleSave = 0;
    #region 直接在面板上可调整参数
    public float scale = 1;
    public UITween playUiTween;//地图可控制UI动画播放
    public float tweenDuration = 0.5f;//地图聚焦动画时长
    public float range = 1;//可视范围，如果使用rangePoint则会自动刷新赋值
    public int nextMissionReward;//初始化任务场景地图部分播放奖励倍数用
    public List<int> currentSceneList=new List<int>();//初始化场景奖励倍数序列，根据当前场景进行赋值
    public Scrollbar scrollBar1;
    public List<MapBtns> mapSelect = new List<MapBtns>();
    public GameObject miniMapButtonPrefab;
    public List<GameObject> miniMapBtns;
    private int stationNum;
    public GameObject miniMapButtonPlayerPrefab;
    private GameObject playerPointNode;
    private MiniMapPoint playerPoint;
    public GameObject MappingBtnPrefab;
    public List<BusStationMappingButton> mappingBtns;
    public Transform mappingBtnParent;

    private int mappingBtnCount;
    #region Test
    private BusStationNodeBtn selectedNode;
    private BusStationMappingButton selectedBtn;
    public GameObject currentMiniPointObj;
    public GameObject minimapPointPrefab;

    public BusStationMappingButton mappingBtn;
    #endregion
    #endregion
    public int [] scene1RewardMulti=new int []{
        4000,4500,5000,5500,6000,6500,7000,7500,8000
    };
    public int[] scene2RewardMulti = new int[]{
        4000,5000,6000,7000,8000
    };
    public int[] scene3RewardMulti = new int[]{
        2400,2800,3200,3600,4000,4400,4800,5200,5600,6000,6400,6800,7200,7600 ,8000,8400, 8800, 9200, 9600
    };
    private RectTransform _rectTransform;
    /// <summary>
    /// Fetches the component lazily on first use. Awake also fills it, so the cache is normally
    /// ready.
    /// </summary>
    private RectTransform GetRectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        single = this;
    }

    void Start()
    {
        initSceneList();
        // The two delays put an order on start-up: the notification is posted first, then 0.2 s
        // later the panel reads mappingBtns and currentMiniPoint, which openInitMissionPanel sets
        // through automaticDragPosition.
        DOVirtual.DelayedCall(0.4f, () =>
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "createMissionMapNode");

            DOVirtual.DelayedCall(0.2f, () =>
            {
                openInitMissionPanel();
                refreshMiniMapPoint(false);
            });

        });

    }
    public void initSceneList()
    {
        // Scene names other than the three listed leave currentSceneList empty and the panel size
        // unchanged.
        string current = Main.Sington().GetUserData().nowScene;
        switch(current)
        {
            case "scene1":
                putInSceneList(currentSceneList, scene1RewardMulti);
                // Each row is 46 units tall, so 10 rows give a height of 460. The width is kept as
                // it is.
                setPanelSize(10);
                break;
            case "scene2":
                putInSceneList(currentSceneList, scene2RewardMulti);
                setPanelSize(9);
                break;
            case "scene3":
                putInSceneList(currentSceneList, scene3RewardMulti);
                setPanelSize(9);

                break;
            default:
                break;
        }
    }
    public void putInSceneList(List<int> list, int[] rewardMultis)
    {
        for (int i = 0; i < rewardMultis.Length; i++)
        {
            // Appends values rather than replacing them, so calling initSceneList twice doubles
            // the list.
            list.Add(rewardMultis[i]);
        }
    }
    public void setPanelSize(int size)
    {
        float x = mappingBtnParent.GetComponent<RectTransform>().sizeDelta.x;
        mappingBtnParent.GetComponent<RectTransform>().sizeDelta = new Vector2(x, 46 * size);
    }

    [ContextMenu("saveBtnPosions")]
    //保存测试用
    public void saveBtnPosions()
    {
        // Records the world position of every BusStationNodeBtn in the scene as one new MapBtns
        // entry. Its mapNum equals its index in mapSelect.
        MapBtns mapBtns = new MapBtns();
        mapBtns.btns = new List<BtnPosition>();

        BusStationNodeBtn[] nodeBtns = FindObjectsOfType<BusStationNodeBtn>();
        for (int i = 0; i < nodeBtns.Length; i++)
        {
            BtnPosition btnPosition = new BtnPosition();
            btnPosition.position = nodeBtns[i].transform.position;
            mapBtns.btns.Add(btnPosition);
        }

        mapSelect.Add(mapBtns);
        mapSelect[mapSelect.Count - 1].mapNum = mapSelect.Count - 1;
    }


    [ContextMenu("FreshRange")]
    public void FreshRange()
    {
        // The range becomes the vertical gap between this object and rangePoint. Nothing changes
        // when useRange is off.
        if (useRange)
            range = rangePoint.position.y - transform.position.y;
    }
    void Update()
    {
        FreashPoints();
    }

    public string GetInfo(RectTransform target)
    {
        string info = string.Empty;
        info += "Si:" + target.rect.size.ToString();
        info += " Sc:" + target.localScale.ToString();
        info += " Po:" + target.anchoredPosition.y;
        return info;
    }
    void FreashPoints()
    {
        // Positions are computed in map space and then scaled with the root. Example: with
        // centeroffset (10,0), a point at world x 5 and z 3, and scale 2, the button sits at local
        // (30,6,0).
        mapImageRoot.localScale = Vector3.one * scale;
        for (int i = 0; i < miniMapBtns.Count; i++)
        {
            positionSave.x = points[i].transform.position.x;
            positionSave.y = points[i].transform.position.z;
            miniMapBtns[i].transform.localPosition = (Vector3)(centeroffset + positionSave) * scale * 1;
            // World heading around y turns into a UI z-rotation, negated so the icon turns the
            // same way as seen from above.
            miniMapBtns[i].transform.localEulerAngles = new Vector3(0, 0, -points[i].transform.eulerAngles.y);
        }
        // The player marker is read every frame, so AddPlayerButtonNode must have run before the
        // first Update.
        positionSave.x = playerPoint.transform.position.x;
        positionSave.y = playerPoint.transform.position.z;
        playerPointNode.transform.localPosition = (Vector3)(centeroffset + positionSave) * scale * 1;
        playerPointNode.transform.localEulerAngles = new Vector3(0, 0, -playerPoint.transform.eulerAngles.y);

    }
    /// <summary>
    /// Removing inside a forward loop skips the element that slides into index i. The point's button
    /// goes with it, so buttons stay in step with points.
    /// </summary>
    public void RemovePoint(MiniMapPoint miniPoint)
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                Destroy(points[i].inMiniMapUI);

                points.RemoveAt(i);
                Destroy(miniMapBtns[i]);
                miniMapBtns.RemoveAt(i);
            }
        }
    }
    /// <summary>
    /// Creates a static map tile. It is placed once from the tile's world x/z, with no centeroffset
    /// or scale, and it is not added to points, so FreashPoints never moves it.
    /// </summary>
    public void AddMapKuai(MiniMapKuai miniMapKuai)
    {
        GameObject go = new GameObject();
        go.name = miniMapKuai.gameObject.name;
        miniMapKuai.inMiniMapUI = go.AddComponent<Image>();
        miniMapKuai.inMiniMapUI.sprite = miniMapKuai.mapSprite;
        go.transform.SetParent(map);
        miniMapKuai.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniMapKuai.size, miniMapKuai.size);
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = new Vector3(miniMapKuai.transform.position.x, miniMapKuai.transform.position.z, 0);
        go.transform.localEulerAngles = new Vector3(0, 0, -miniMapKuai.transform.eulerAngles.y);
        // Being the first sibling, the tile is drawn before the other map children and so appears
        // beneath them.
        go.transform.SetAsFirstSibling();
        miniMapKuai.inMiniMapUI.color = miniMapKuai.uiColor;
    }
    public void AddPoint(MiniMapPoint miniPoint)
    {
        // A point already in the list is ignored, so repeat registrations create no second image.
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
                return;
        }

        GameObject go = new GameObject();
        go.name = miniPoint.gameObject.name;
        miniPoint.inMiniMapUI = go.AddComponent<Image>();
        miniPoint.inMiniMapUI.sprite = miniPoint.pointSptite;
        go.transform.SetParent(map);
        miniPoint.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniPoint.width, miniPoint.height);
        go.transform.localScale = Vector3.one;
        miniPoint.inMiniMapUI.color = miniPoint.uiColor;
        // The image takes a button's slot, so FreashPoints places it and later buttons keep their
        // points.
        miniMapBtns.Add(go);
        points.Add(miniPoint);
    }
    public void AddButton(MiniMapPoint miniPoint)
    {
        // Unlike AddPoint, this does not check whether the point is already registered.
        GameObject go = Instantiate(miniMapButtonPrefab);
        go.name = miniPoint.gameObject.name;
        go.transform.SetParent(map);
        go.transform.localScale = Vector3.one;
        // Only mission stations get a station number and an entry in the side list. The list entry
        // starts with a distance and reward of 1000, which openInitMissionPanel later rewrites.
        if(miniPoint.gameObject.GetComponent<BusMissionItem>()!=null)
        {
            stationNum = miniPoint.gameObject.GetComponent<BusMissionItem>().ID;
            go.GetComponent<BusStationNodeBtn>().setBusStationNum(stationNum);
            //根据节点ui创建见面化数据包
            createMappingButton(miniPoint.gameObject.GetComponent<BusMissionItem>().stationName, 1000, 1000, go.GetComponent<BusStationNodeBtn>(), miniPoint);
        }
        miniMapBtns.Add(go);
        points.Add(miniPoint);
    }
    public void AddPlayerButtonNode(MiniMapPoint miniPoint)
    {
        // There is one player marker. A second call replaces the reference, and the earlier
        // instance stays in the map.
        playerPointNode = Instantiate(miniMapButtonPlayerPrefab);
        playerPointNode.name = miniPoint.gameObject.name;
        playerPointNode.transform.SetParent(map);
        playerPointNode.transform.localScale = Vector3.one;
        playerPoint = miniPoint;

    }

    public void createMappingButton(string name, int distance, int reward, BusStationNodeBtn node,MiniMapPoint point)
    {
        mappingBtnCount = mappingBtnCount + 1;//测试用序号组
        GameObject go = Instantiate(MappingBtnPrefab);
        go.SetActive(true);
        go.GetComponent<BusStationMappingButton>().initBtn(name, distance, reward,node,point);

        go.transform.SetParent(mappingBtnParent);
        go.transform.localScale = Vector3.one;
        mappingBtns.Add(go.GetComponent<BusStationMappingButton>());
    }
    /// <summary>
    /// 地图聚焦，大地图点击右侧按钮列表会聚焦到对应节点，左侧节点会聚焦到对应的右侧按钮背景
    /// </summary>
    /// <param name="currentBtn">右侧当前按钮</param>
    /// <param name="node">地图左侧地图节点</param>
    /// <param name="point">任务点对应ui</param>
    public void automaticDragPosition(BusStationMappingButton currentBtn,BusStationNodeBtn node,MiniMapPoint point)
    {        
        // The content is shifted by the node's negated local position over 0.5 s, which brings the
        // node to the content's origin.
        Vector2 nodePos = node.transform.localPosition;
        // The previous node and button are reset before the new ones are stored, so at most one of
        // each stays highlighted through this method.
        if(selectedNode!=null)
        selectedNode.noSelectClick();
        if(selectedBtn!=null)
        selectedBtn.reverseClickBg();
        selectedBtn = currentBtn;

        drager.content.DOLocalMove(new Vector3(-nodePos.x,-nodePos.y,0),0.5f);
        selectedNode = node;
        currentMissionNum = node.stationNum;

        if(currentMiniPoint!=null)
        currentMiniPoint.isCurrentMissionPoint = false;
        currentMiniPoint = point;

        // The current-mission flag moves from the old point to the new one, leaving one flagged
        // point.
        currentMiniPoint.isCurrentMissionPoint = true;
    }
    /// <summary>
    /// 建活地图上点击右侧按钮后在地图左侧会说出现的标志
    /// </summary>
    /// <param name="isstart"></param>
    public void refreshMiniMapPoint(bool isstart=false)
    {
        // The unbraced ifs nest: the current point changes only when isstart is true and the next
        // mission differs from the current one.
        if(isstart== true)
        if(BusMissionManage.single.nowMissionID!= BusMissionManage.single.nextMissionID)
        {
            if(currentMiniPoint!=null)
            currentMiniPoint.isCurrentMissionPoint = false;
            currentMiniPoint = BusMissionManage.single.nextMission.transform.GetComponent<MiniMapPoint>();
            currentMiniPoint.isCurrentMissionPoint = true;
        }

        // The earlier marker is destroyed first, so only one marker exists. It is parented to the
        // current point's UI image so it follows that point as FreashPoints moves it.
        if(currentMiniPointObj!=null)
        Destroy(currentMiniPointObj);

        currentMiniPointObj = Instantiate(minimapPointPrefab);
        currentMiniPointObj.transform.parent = currentMiniPoint.inMiniMapUI.transform;
        currentMiniPointObj.transform.localPosition = Vector3.zero;
        currentMiniPointObj.transform.localScale = Vector3.one;
    }
    /// <summary>
    /// 先把地图聚焦到当前区域，延长1s打开对应的地图任务点
    /// </summary>
    public void initMapPosition()
    {
        DOVirtual.DelayedCall(1, () =>
        {
            automaticDragPosition(mappingBtn, mappingBtn.mappingNode, mappingBtn.point);
        });
    }
    /// <summary>
    /// 初始化当前场景地图
    /// </summary>
    public void openInitMissionPanel()
    {
        #region 调试用
        UITween.HideTween("next");
        // The button hidden at the end of the previous call is shown again before a new one is
        // chosen.
        if(mappingBtn!=null)
        mappingBtn.gameObject.SetActive(true);

        BusMissionManage mm = FindObjectOfType<BusMissionManage>();

        int nextMissionID = mm.nextMissionID;
        // Takes the first button whose station matches the next mission. When none matches,
        // mappingBtn keeps its previous value.
        for(int i=0;i< mappingBtns.Count;i++)
        {
            if(mappingBtns[i].busStationID == nextMissionID)
            {
                mappingBtn = mappingBtns[i];
                break;
            }
        }
        automaticDragPosition(mappingBtn, mappingBtn.mappingNode, mappingBtn.point);

        getAllMissionPointsDistance(mappingBtn);
        // The distance from the chosen station to itself is 0, so after the ascending sort it
        // normally sits at index 0.
        mappingBtns.Sort((x, y) =>
        {
            return x.distance.CompareTo(y.distance);
        });
        drager2.value = 1;
        for (int i=0;i< mappingBtns.Count;i++)
        {
            mappingBtns[i].setBtnBg(i);
            // Index 0 gets no reward. The others take rewards in table order by distance, so with
            // scene2 the second-nearest gets 4000 and the next 5000. Indices past the table's
            // length throw ArgumentOutOfRangeException.
            if (i > 0)
                mappingBtns[i].setReward(currentSceneList[i-1]);
        }
        // The chosen station's own entry is hidden from the list.
        mappingBtn.gameObject.SetActive(false);
        #endregion
    }

    public void SetRewardMulti(int _index)
    {
        string current = Main.Sington().GetUserData().nowScene;
        switch (current)
        {
            case "scene1":
                BusMissionManage.single.passengeMulti = scene1RewardMulti[_index];
                break;
            case "scene2":
                BusMissionManage.single.passengeMulti = scene2RewardMulti[_index];
                break;
            case "scene3":
                BusMissionManage.single.passengeMulti = scene3RewardMulti[_index];
                break;
            default:
                break;
        }
    }
    
    public void setMissionReward()
    {
        SetRewardMulti(nextMissionReward);

    }
    private void getAllMissionPointsDistance(BusStationMappingButton mappingBtn)
    {
        for(int i=0;i< mappingBtns.Count;i++)
        {
            // Distances are straight-line world distances between the two stations' mission
            // points.
            mappingBtns[i].setDistance(getDistance(mappingBtn.point.transform.position, mappingBtns[i].point.transform.position));
        }
    }
    private float getDistance(Vector3 vec1,Vector3 vec2)
    {
        return Vector3.Distance(vec1, vec2);

    }
}
