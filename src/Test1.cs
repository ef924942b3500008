/*
 * Lets a UI element pass pointer down, up and click events to the element beneath it. Each handler
 * hands the event to PassEvent, which raycasts at the pointer and forwards the event to the first
 * hit that is not the current raycast target.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;

/// <summary>
/// 地图上需要响应的碰撞检测
/// 因为地图是每一个右侧按钮和城市按钮都是一个大button，但这个button会覆盖下级的点击事件，所以在上级Image上要挂上这个脚本实现下级响应
/// </summary>
public class Test1 : MonoBehaviour,IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    

    public void OnPointerDown(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerDownHandler);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerUpHandler);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        PassEvent(eventData, ExecuteEvents.pointerClickHandler);
    }
    /// <summary>
    /// The generic parameter lets the same forwarding serve any handler type. ExecuteEvents.Execute
    /// calls the matching interface on the target object.
    /// </summary>
    public void PassEvent<T>(PointerEventData data, ExecuteEvents.EventFunction<T> function)
        where T : IEventSystemHandler
    {
        List<RaycastResult> results = new List<RaycastResult>();
        //将点击位置的射线所碰撞到的所有物体存入result
        EventSystem.current.RaycastAll(data, results);
        // The hit being skipped is the object the event system already chose, so forwarding to it
        // would deliver the event twice.
        GameObject current = data.pointerCurrentRaycast.gameObject;
        for (int i = 0; i < results.Count; i++)
        {
            // Results come in raycast order, so the first different object is the nearest one
            // beneath. The loop stops after one delivery, so at most one other object receives
            // each event.
            if (current != results[i].gameObject)
            {
                //调用了另一个版本的Execute方法来发送事件
                //第一个参数是目标对象，此处，我们传入results中的GameObject，也就是射线碰撞检测到的UI元素
                //第二个参数是要处理的事件，传入了data，类型是PointerEventData，记录了当前事件相关的数据
                //第三个参数是要处理的事件回调
                ExecuteEvents.Execute(results[i].gameObject, data, function);
                //往其他图层传一次就结束，Execute会自己往下找所有的组件传，如果传一次不行就换同一行的别的图层再传
                //所以结束循环，然后就是让其他图层接收事件，不是不会retrunEvent，是因为往下传的时候还会碰到这个物体，
                //直接返回
                break;
            }
        }
    }
    
}
