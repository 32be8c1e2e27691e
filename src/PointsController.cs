/*
 * Collects every Point under this object into corners during Awake, so other scripts can read it
 * in Start; with no points corners is empty, not null.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointsController : MonoBehaviour
{
    public List<Point> corners;

	void Awake () 
    {
        GetAllCornersOnScene();
	}

    void GetAllCornersOnScene()
    {
        Point[] pointArr = transform.GetComponentsInChildren<Point>();
        corners = new List<Point>();

        if (pointArr.Length <= 0)
            return;

        foreach (Point point in pointArr)
        {
            corners.Add(point);
        }
    }
}
