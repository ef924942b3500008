using UnityEngine;
using UnityEngine.UI;

public class MiniMapKuai : MonoBehaviour {
	public Image inMiniMapUI;
	public Sprite mapSprite;

	public float size = 130;
	public Color uiColor = Color.white;
	// Use this for initialization
	void Start () {
		// Start and OnEnable both register, so each enable may create a second tile image; only
		// the latest is kept in inMiniMapUI.
		if (MiniMap.single != null)
		{
			MiniMap.single.AddMapKuai(this);
		}
	}
	void OnEnable()
	{
		if (MiniMap.single != null)
		{
			MiniMap.single.AddMapKuai(this);
		}
	}

	void OnDisable()
	{
		if (MiniMap.single != null)
		{
			// Only the most recent tile image is destroyed here.
			Destroy(inMiniMapUI.gameObject);
		}
	}
}
