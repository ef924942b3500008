/*
 * Links the end control points of splines at a crossing: nextPoints lists where a vehicle may go
 * and prePoints where it came from. AddNextSegments fills both sides of a link at once.
 * GetTrafficCrossPointInfo keeps this component only on a first or last control point, adding it
 * when it is missing or clearing its links on request.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class TrafficCrossPointInfo : MonoBehaviour
{
    CurvySplineSegment _controlPoint;

    public TrafficCross targetTrafficCross;

    /// <summary>
    /// Finds the CurvySplineSegment on the same object on first use and caches it.
    /// </summary>
    public CurvySplineSegment controlPoint
    {
        get
        {
            if (_controlPoint == null)
            {
                _controlPoint = gameObject.GetComponent<CurvySplineSegment>();
            }
            return _controlPoint;
        }
    }

    public List<CurvySplineSegment> nextPoints = new List<CurvySplineSegment>();
    public List<CurvySplineSegment> prePoints = new List<CurvySplineSegment>();

    /// <summary>
    /// Unity calls Reset when the component is added or reset in the editor, so the cache is filled
    /// early.
    /// </summary>
    public void Reset()
    {
        _controlPoint = controlPoint;
    }

    public CurvySplineSegment GetNextTarget()
    {
        // Int Range excludes its maximum, so every index is valid, but an empty list throws.
        return nextPoints[UnityEngine.Random.Range(0, nextPoints.Count)];
    }

    public void AddNextSegments(TrafficCrossPointInfo next)
    {
        nextPoints.Add(next.controlPoint);
        next.prePoints.Add(controlPoint);
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0f, 1f, 0f, 0.5f);
        for (var i = 0; i < nextPoints.Count; i++)
        {
            if (nextPoints[i] != null)
            {
                Gizmos.DrawLine(transform.position, nextPoints[i].transform.position);
            }
        }
    }

    public static TrafficCrossPointInfo GetTrafficCrossPointInfo(CurvySplineSegment segment, bool clearflag)
    {
        var isEndPoint = segment.IsFirstControlPoint || segment.IsLastControlPoint;
        var info = segment.GetComponent<TrafficCrossPointInfo>();
        // A middle point loses its component. Unity's == then treats the destroyed info as null,
        // so the method returns null for it.
        if (isEndPoint == false && info != null)
        {
            UnityEngine.Object.DestroyImmediate(info);
        }

        if (info != null)
        {
            if (clearflag)
            {
                info.ClearPoints();
            }
        }
        else if (isEndPoint)
        {
            info = segment.gameObject.AddComponent<TrafficCrossPointInfo>();
        }
        return info;
    }

    public void ClearPoints()
    {
        prePoints.Clear();
        nextPoints.Clear();
    }
}
