/*
 * Holds the segments a vehicle may take next from this point, picks one of them at random, and
 * draws a line to each one in the scene view.
 */
using System.Collections.Generic;
using FluffyUnderware.Curvy;
using UnityEngine;

public class TrafficPointInfo : MonoBehaviour
{
    public List<CurvySplineSegment> nextSegments = new List<CurvySplineSegment>();

    public CurvySplineSegment GetNextTarget()
    {
        return nextSegments[UnityEngine.Random.Range(0, nextSegments.Count)];
    }

    void OnDrawGizmos()
    {
        Gizmos.color = new Color(0f, 1f, 0f, 0.5f);
        for (var i = 0; i < nextSegments.Count; i++)
        {
            if (nextSegments[i] != null)
            {
                Gizmos.DrawLine(transform.position, nextSegments[i].transform.position);
            }
        }
    }
}
