using UnityEngine;
using UnityEngine.UI;

public class MiniMapKuai : MonoBehaviour {
	public Image inMiniMapUI;
	public Sprite mapSprite;

	public float size = 130;
	public Color uiColor = Color.white;
	// Use this for initialization
	void Start () {
		// Registers here only if OnEnable could not, so each enable makes one tile image.
		if (MiniMap.single != null && inMiniMapUI == null)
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
			MiniMap.single.kuais.Remove(this);
			Destroy(inMiniMapUI.gameObject);
		}
	}
}
