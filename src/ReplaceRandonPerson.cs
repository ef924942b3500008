/*
 * Calls RandomPerson at start; its body is empty, so nothing changes.
 */
using UnityEngine;

public class ReplaceRandonPerson : MonoBehaviour
{
  public PeoplePositions peoplePositions;
  // Use this for initialization
  void Start()
  {
    RandomPerson();
  }

  public void RandomPerson()
  {

  }
}
