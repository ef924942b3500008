/*
 * Draws a minimap in the UI and switches it between a small corner view and an enlarged, draggable
 * view. Registered MiniMapPoint markers and MiniMapKuai tiles each get a generated Image under
 * map. Every frame, FreashPoints maps their world X and Z to anchored positions multiplied by
 * scale, pans map to keep the player centred, and can rotate center with the player's heading.
 * OpenBigMap and CloseBigMap use DOTween to tween scale, size and position independently of time
 * scale, and inTweening blocks overlapping calls. Opening can also pause the game through
 * TimeManager.scale.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using DG.Tweening;

public class MiniMap : MonoBehaviour, IPointerDownHandler
{
    public List<MiniMapPoint> points;
    public List<MiniMapKuai> kuais = new List<MiniMapKuai>();
    /// <summary>
    /// Current zoom, applied to mapImageRoot and to every marker offset; tweened between
    /// closeMapScale and openMapScale.
    /// </summary>
    public float scale = 1;
    public float closeMapScale = 0.5f;
    /// <summary>
    /// Awake replaces the close size and position with the rect's own values, so closing returns to
    /// the authored layout.
    /// </summary>
    public Vector2 closeMapSize = new Vector2(160, 160);
    public Vector2 closeMapAnchorPosition = new Vector2(90, -90);

    public float openMapScale = 1.0f;
    public Vector2 openMapSize = new Vector2(600, 350);
    public Vector2 openMapAnchorPosition = new Vector2(400, -240);
    public bool isBigMapFollowPlayerAngle = true;
    public float tweenDuration = 0.5f;

    /// <summary>
    /// World-space bounds used by FreashPoints: index 0 caps y from above, 1 from below, 2 caps x
    /// from the left, 3 from the right.
    /// </summary>
    public Transform[] limits;
    public RectTransform mapImageRoot;
    public Vector3 mapImageRootScale;
    public RectTransform map;
    public RectTransform center;
    public ScrollRect drager;
    /// <summary>
    /// Added to each world X/Z before scaling; for example, offset (10,-5), world (20,30) and scale
    /// 0.5 give an anchored position of (15,12.5).
    /// </summary>
    public Vector2 centeroffset;

    public bool followPlayer = false;
    public bool isAngleFollowPlayer = false;
    /// <summary>
    /// Saved by OpenBigMap and restored into isAngleFollowPlayer by CloseBigMap.
    /// </summary>
    bool oldAngleFollowPlayer;
    private bool inTweening = false;
    public bool setTimeScale = true;
    private RectTransform _rectTransform;

    public static MiniMap single;

    /// <summary>
    /// When set, alwaysShow markers in the small view are kept inside a circle of radius range
    /// around center instead of the rectangular limits.
    /// </summary>
    public bool useRange = false;
    public float range = 1;
    public Transform rangePoint;
    public Button closeButton;
    public GameObject[] closeFlags;
    public Button openButton;
    public GameObject[] openFlags;

    Vector2 oldPos;
    Vector2 oldSize;
    bool isOpen = false;
    /// <summary>
    /// Looks up and caches the component on first use, so it works even when called before Awake.
    /// </summary>
    RectTransform GetRectTransform
    {
        get
        {
            if (this._rectTransform == null)
            {
                this._rectTransform = GetComponent<RectTransform>();
            }
            return this._rectTransform;
        }
    }
    /// <summary>
    /// Sets single so markers and tiles can register; the drag ScrollRect stays off until the big
    /// map opens.
    /// </summary>
    void Awake()
    {
        _rectTransform = GetComponent<RectTransform>();
        single = this;
        this.drager.enabled = false;
        if (closeButton != null)
        {
            this.closeButton.onClick.AddListener(this.OnClose);
            this.closeButton.gameObject.SetActive(false);
        }
        oldPos = GetRectTransform.anchoredPosition;
        oldSize = GetRectTransform.sizeDelta;
        this.scale = closeMapScale;
        closeMapSize = GetRectTransform.sizeDelta;
        closeMapAnchorPosition = GetRectTransform.anchoredPosition;
    }

    // Use this for initialization
    void Start()
    {
        FreshRange();
        // Sizes map to the image root's rect times openMapScale, so the drag area fits the fully
        // zoomed map.
        this.map.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, this.mapImageRoot.rect.size.x * openMapScale);
        this.map.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, this.mapImageRoot.rect.size.y * openMapScale);
        // Starts closed: the close button and flags are hidden, and the open ones are shown.
        ToggleMapState(false);
    }
    [ContextMenu("FreshRange")]
    public void FreshRange()
    {
        // range becomes the vertical world distance from this object to rangePoint, re-measured on
        // each call.
        if (useRange)
            range = rangePoint.position.y - transform.position.y;
    }
    // Update is called once per frame
    void Update()
    {
        FreashPoints();
    }
    [ContextMenu("Open")]
    public void OpenBigMap()
    {
        // Ignored while any open or close tween runs; only the OnComplete callbacks clear
        // inTweening.
        if (inTweening)
            return;
        inTweening = true;
        // Kills running tweens on center, the rect and this object without completing them, so the
        // new tweens do not compete with old ones.
        center.DOKill(false);
        GetRectTransform.DOKill(false);
        this.DOKill(false);
        DOTween.To(() => scale, x => scale = x, openMapScale, tweenDuration).SetUpdate(true);
        this.oldAngleFollowPlayer = isAngleFollowPlayer;
        isOpen = true;
        // When the big map should not turn with the player, following is switched off and center
        // rotates back to zero.
        if (!isBigMapFollowPlayerAngle)
        {
            isAngleFollowPlayer = false;
            center.DORotate(Vector3.zero, tweenDuration).SetUpdate(true);
        }
        // Resets the pan so the map starts centred before the ScrollRect lets the player drag it.
        this.map.anchoredPosition = Vector2.zero;
        this.center.anchoredPosition = Vector2.zero;
        drager.enabled = true;
        GetRectTransform.DOSizeDelta(openMapSize, tweenDuration, false).SetUpdate(true);
        GetRectTransform.DOAnchorPos(openMapAnchorPosition, tweenDuration, false).OnComplete(OpenOver).SetUpdate(true);
        // Game time stops while open; the tweens still run because SetUpdate(true) makes them
        // ignore time scale.
        if (setTimeScale)
            TimeManager.scale = 0;
        ToggleCloseFlag(isOpen);
        ToggleOpenFlag(!isOpen);
    }

    /// <summary>
    /// Runs when the move tween ends: unlocks toggling and stops the per-frame player panning,
    /// which would otherwise override dragging.
    /// </summary>
    private void OpenOver()
    {
        inTweening = false;
        followPlayer = false;
        if (closeButton != null)
        {
            closeButton.gameObject.SetActive(true);
        }
        if (setTimeScale)
            TimeManager.scale = 0;
    }

    /// <summary>
    /// true shows the close button and flags and hides the open ones; false does the reverse.
    /// </summary>
    public void ToggleMapState(bool openStateFalg)
    {
        ToggleCloseFlag(openStateFalg);
        ToggleOpenFlag(!openStateFalg);
    }
    void ToggleOpenFlag(bool flag)
    {
        if (openButton != null)
        {
            ToggleButton(openButton.gameObject, flag);
        }
        for (int i = 0; i < openFlags.Length; i++)
        {
            ToggleButton(openFlags[i], flag);
        }
    }
    void ToggleCloseFlag(bool flag)
    {
        if (closeButton != null)
        {
            ToggleButton(closeButton.gameObject, flag);
        }

        for (int i = 0; i < closeFlags.Length; i++)
        {
            ToggleButton(closeFlags[i], flag);
        }
    }
    /// <summary>
    /// Calls SetActive only when the state actually changes; null targets are skipped.
    /// </summary>
    public void ToggleButton(GameObject target, bool flag)
    {
        if (target != null && target.activeSelf != flag)
            target.SetActive(flag);
    }
    [ContextMenu("Close")]
    public void CloseBigMap()
    {
        if (inTweening)
            return;
        inTweening = true;
        center.DOKill(false);
        GetRectTransform.DOKill(false);
        this.DOKill(false);
        DOTween.To(() => scale, x => scale = x, closeMapScale, tweenDuration).SetUpdate(true);
        // Restores the rotation mode saved on opening, then turns center to the player's heading
        // or to zero.
        isAngleFollowPlayer = oldAngleFollowPlayer;
        drager.enabled = false;
        isOpen = false;
        GetRectTransform.DOSizeDelta(closeMapSize, tweenDuration, false).SetUpdate(true);
        GetRectTransform.DOAnchorPos(closeMapAnchorPosition, tweenDuration, false).OnComplete(CloseBigMapOver).SetUpdate(true);
        this.map.anchoredPosition = Vector2.zero;
        this.center.anchoredPosition = Vector2.zero;
        if (isAngleFollowPlayer)
        {
            // Only a Player marker sets the rotation target, which is the negated rotation of its
            // icon.
            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].type == MiniMapPoint.MiniPointType.Player)
                    center.DORotate(-points[i].inMiniMapUI.transform.localEulerAngles, tweenDuration).SetUpdate(true);
            }
        }
        else
        {
            center.DORotate(Vector3.zero, tweenDuration).SetUpdate(true);
        }
        // Panning follows the player again at once, while the open button and flags reappear only
        // in CloseBigMapOver.
        followPlayer = true;
        if (closeButton != null)
        {
            closeButton.gameObject.SetActive(false);
        }
        TimeManager.scale = 1f;
        ToggleCloseFlag(isOpen);
    }
    public void CloseBigMapOver()
    {
        inTweening = false;
        ToggleOpenFlag(!isOpen);
    }

    /// <summary>
    /// Runs every frame: applies the zoom, places tiles and markers, clamps alwaysShow markers, and
    /// then pans and rotates the view.
    /// </summary>
    void FreashPoints()
    {
        this.mapImageRoot.localScale = Vector3.one * this.scale;
        for (int i = 0; i < kuais.Count; i++)
        {
            positionSave.x = kuais[i].transform.position.x;
            positionSave.y = kuais[i].transform.position.z;
            // World X and Z become UI X and Y. Tiles also take the zoom as their scale; markers do
            // not.
            kuais[i].inMiniMapUI.rectTransform.anchoredPosition = (centeroffset + positionSave) * scale;
            kuais[i].inMiniMapUI.transform.localScale = Vector3.one * scale;
        }
        for (int i = 0; i < points.Count; i++)
        {
            positionSave.x = points[i].transform.position.x;
            positionSave.y = points[i].transform.position.z;
            points[i].inMiniMapUI.rectTransform.anchoredPosition = (centeroffset + positionSave) * scale;
            // The icon turns opposite to the object's Y rotation, because yaw seen from above and
            // UI Z rotation run in opposite directions.
            points[i].inMiniMapUI.transform.localEulerAngles = new Vector3(0, 0, -points[i].transform.eulerAngles.y);
            // Only the player and the current mission point are visible; other markers get zero
            // scale but stay in the list.
            if (points[i].isCurrentMissionPoint || points[i].type == MiniMapPoint.MiniPointType.Player)
            {
                points[i].inMiniMapUI.transform.localScale = Vector3.one;
            }
            else
            {
                points[i].inMiniMapUI.transform.localScale = Vector3.zero;
            }

            // alwaysShow markers are pulled back to the edge instead of leaving the visible area.
            if (points[i].alwaysShow)
            {
                vec3Save = points[i].inMiniMapUI.transform.position;
                // Uses the rectangle of limits in the big map or when useRange is off, and the
                // circle otherwise.
                if (!useRange || isOpen)
                {
                    if (vec3Save.y > limits[0].position.y)
                    {
                        vec3Save.y = limits[0].position.y;
                    }
                    if (vec3Save.y < limits[1].position.y)
                    {
                        vec3Save.y = limits[1].position.y;
                    }
                    if (vec3Save.x < limits[2].position.x)
                    {
                        vec3Save.x = limits[2].position.x;
                    }
                    if (vec3Save.x > limits[3].position.x)
                    {
                        vec3Save.x = limits[3].position.x;
                    }
                }
                else
                {
                    FreshRange();
                    if (Vector3.Distance(vec3Save, center.position) > range)
                    {
                        // Moves the icon onto the circle along its direction from center; for
                        // example, with range 100, an icon 150 units to the right ends up 100
                        // units to the right.
                        vec3Save = center.position + (vec3Save - center.position).normalized * range;
                    }
                }
                points[i].inMiniMapUI.transform.position = vec3Save;
            }

            if (followPlayer && points[i].type == MiniMapPoint.MiniPointType.Player)
            {
                // Pans map by the negative player position, so the player sits at the view's
                // centre.
                this.map.anchoredPosition = -points[i].inMiniMapUI.rectTransform.anchoredPosition;
            }
            if (isAngleFollowPlayer)
            {
                // In the big map, the view rotates with the player only if
                // isBigMapFollowPlayerAngle is set.
                if (!isOpen || isBigMapFollowPlayerAngle)
                {
                    if (points[i].type == MiniMapPoint.MiniPointType.Player)
                        center.localEulerAngles = -points[i].inMiniMapUI.transform.localEulerAngles;
                }
            }
        }
    }
    /// <summary>
    /// Static scratch values shared by every MiniMap; FreashPoints overwrites them for each item
    /// before reading them.
    /// </summary>
    private static Vector2 positionSave = Vector2.zero;
    private static Vector3 vec3Save = Vector3.zero;
    private static float angleSave = 0;
    /// <summary>
    /// Destroys the marker's generated icon and removes the marker from points.
    /// </summary>
    public void RemovePoint(MiniMapPoint miniPoint)
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                Destroy(points[i].inMiniMapUI.gameObject);
                points.RemoveAt(i);
            }
        }
    }
    public void AddMapKuai(MiniMapKuai miniMapKuai)
    {
        // Map tiles are kept in kuais; FreashPoints places and sizes them with the markers' zoom and
        // offset.
        kuais.Add(miniMapKuai);
        GameObject obj = new GameObject();
        obj.name = miniMapKuai.gameObject.name;
        miniMapKuai.inMiniMapUI = obj.AddComponent<Image>();
        miniMapKuai.inMiniMapUI.sprite = miniMapKuai.mapSprite;
        obj.transform.SetParent(this.map);
        miniMapKuai.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniMapKuai.size, miniMapKuai.size);
        obj.transform.localScale = Vector3.one;
        // Initial placement only; FreashPoints overwrites the anchored position every frame.
        obj.transform.localPosition = new Vector3(miniMapKuai.transform.position.x, miniMapKuai.transform.position.z, 0);
        obj.transform.localEulerAngles = new Vector3(0, 0, -miniMapKuai.transform.eulerAngles.y);
        // As first sibling, the tile draws behind all marker icons under map.
        obj.transform.SetAsFirstSibling();
        miniMapKuai.inMiniMapUI.color = miniMapKuai.uiColor;
    }
    /// <summary>
    /// Returns early for a marker already in points, so calls from both Start and OnEnable create
    /// only one icon.
    /// </summary>
    public void AddPoint(MiniMapPoint miniPoint)
    {
        for (int i = 0; i < points.Count; i++)
        {
            if (points[i] == miniPoint)
            {
                return;
            }
        }
        GameObject obj = new GameObject();
        obj.name = miniPoint.gameObject.name;
        miniPoint.inMiniMapUI = obj.AddComponent<Image>();
        miniPoint.inMiniMapUI.sprite = miniPoint.pointSptite;
        obj.transform.SetParent(this.map);
        miniPoint.inMiniMapUI.rectTransform.sizeDelta = new Vector2(miniPoint.width, miniPoint.height);
        obj.transform.localScale = Vector3.one;
        miniPoint.inMiniMapUI.color = miniPoint.uiColor;
        points.Add(miniPoint);
    }

    /// <summary>
    /// A press on the small map opens the big one; presses while it is open do nothing here.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if (!isOpen)
        {
            OpenBigMap();
        }

    }
    public void OnClose()
    {
        CloseBigMap();
    }
}
