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
      // Random.Range with ints excludes the top, so 1 to Length people raise hands; with nobody
      // waiting handCount is 0.
      int handCount = Random.Range(person.Length > 0 ? 1 : 0, person.Length + 1);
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
