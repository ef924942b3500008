/*
 * Shows one of the child trash variants chosen by index. AddTrashTypes fills trashTypes from the
 * children. SetTrashType wraps the index and activates that child when the parent's name contains
 * "Factory". Otherwise it spawns an active, unparented copy at the child's pose.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrashRandom : MonoBehaviour {
    public int randomIndex;
    public List<GameObject> trashTypes;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("AddTrashTypes")]
    public void AddTrashTypes()
    {
        trashTypes.Clear();
        for(int i = 0; i < transform.childCount; i++)
        {
            trashTypes.Add(transform.GetChild(i).gameObject);
        }
    }

    public void SetTrashType(int targetIndex)
    {
        if(trashTypes.Count == 0)
        {
            return;
                
        }
        // Wraps the index by the list size; for example, 7 with 3 types gives 1.
        randomIndex = targetIndex % trashTypes.Count;
        for (int i = trashTypes.Count-1; i >= 0; i--)
        {
            if (i == randomIndex)
            {
                if (transform.parent.name.Contains("Factory"))
                {
                    trashTypes[i].SetActive(true);
                }
                else
                {
                    GameObject copyTrash=GameObject.Instantiate(trashTypes[i],trashTypes[i].transform.position,trashTypes[i].transform.rotation);
                    copyTrash.transform.parent = null;
                    copyTrash.SetActive(true);
                }
            }
        }
    }
}
