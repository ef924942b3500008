using UnityEngine;

public class HandUP : MonoBehaviour
{
  public bool HandUpFlag = true;
  public DancePeople[] person;
  public GetOnBusNode getOnBusNode;
  public int aa;

  void OnTriggerEnter(Collider other)
  {
    if (other.tag == "Player" && HandUpFlag == true)
    {
      person = getOnBusNode.getInList.ToArray();
      // Random.Range with ints excludes the top, so 1 to Length-1 people raise hands and the last
      // never does; with one or zero people handCount is 0 or 1 and may index an empty array.
      int handCount = Random.Range(1, person.Length);
      aa = handCount;
      for (int i = 0; i < handCount; i++)
      {
        person[i].HandUp();
      }
      // One raise per pass: the flag resets only when the player leaves the trigger.
      HandUpFlag = false;
    }
  }

  void OnTriggerExit(Collider other)
  {
    if (other.tag == "Player")
    {
      HandUpFlag = true;
    }
  }

}
