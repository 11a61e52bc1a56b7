/*
 * Moves a follower along a chain of BezierPoint objects using cubic Bezier segments built from
 * each point's two handle transforms. The GetBezierPosition overload that takes a follower keeps
 * the caller's point index and interpolation value up to date. When that value reaches 0.5, it
 * advances to the next point and runs that point's actions through PointExecute. SetBezierPath
 * caches the positions of enabled, active points, and OnDrawGizmos draws them with their handles.
 */
using System.Collections.Generic;
using UnityEngine;

public class BezierPath : MonoBehaviour
{
    [SerializeField] BezierPoint[] bezierPoints = null;
    /// <summary>
    /// Cached world positions of the points, filled by SetBezierPath; it stays null until that
    /// method first runs.
    /// </summary>
    List<Vector3> positions = null;
    Dictionary<int, int> pointExcutes = null;


    private void OnDrawGizmos()
    {
        // Refreshes the cache on every gizmo pass, so points moved in the editor show at once.
        SetBezierPath();

        for (int i = 0; i < positions.Count; ++i)
        {
            Gizmos.color = Color.gray;
            Gizmos.DrawSphere(positions[i], 0.2f);
            Gizmos.color = Color.white;
            Gizmos.DrawSphere(positions[i], 0.2f);
        }

        for (int i = 0; i < bezierPoints.Length; ++i)
        {
            // Handle lines need a following cached position, so the loop stops at the last one.
            if (i + 1 >= positions.Count)
                break;

            Gizmos.color = Color.gray;
            Gizmos.DrawSphere(bezierPoints[i].First, 0.2f);
            Gizmos.DrawSphere(bezierPoints[i].Second, 0.2f);

            Gizmos.color = Color.white;
            Gizmos.DrawSphere(bezierPoints[i].First, 0.2f);
            Gizmos.DrawSphere(bezierPoints[i].Second, 0.2f);

            Gizmos.color = Color.gray;
            Gizmos.DrawLine(positions[i], bezierPoints[i].First);
            Gizmos.DrawLine(positions[i + 1], bezierPoints[i].Second);

            Gizmos.color = Color.white;
            Gizmos.DrawLine(positions[i], bezierPoints[i].First);
            Gizmos.DrawLine(positions[i + 1], bezierPoints[i].Second);
        }

    }


    public void SetBezierPath()
    {
        if (positions == null)
            positions = new List<Vector3>();

        for (int i = 0; i < bezierPoints.Length; i++)
        {
            if (!bezierPoints[i].enabled)
                continue;

            if (!bezierPoints[i].gameObject.activeSelf)
                continue;

            SetBezierPosition(i, bezierPoints[i].transform.position);
        }
    }
    /// <summary>
    /// A position already in the list is ignored, and an index past the end appends, so slots can
    /// shift: with point 0 disabled, point 1 lands in slot 0.
    /// </summary>
    public void SetBezierPosition(int no, Vector3 position)
    {
        if (positions.Contains(position))
        {
            return;
        }
        if (no < positions.Count)
            positions[no] = position;
        else
            positions.Add(position);
    }

    /// <summary>
    /// pointNo and magnitude hold the caller's progress; once magnitude reaches 0.5 the index
    /// advances and the new point's actions run before the position is computed.
    /// </summary>
    public Vector3 GetBezierPosition(GameObject follower, ref int pointNo, ref float magnitude)
    {
        // Past the end, clamps to the last point and returns its Second handle without moving the
        // follower.
        if (pointNo > bezierPoints.Length - 1)
        {
            pointNo = bezierPoints.Length - 1;
            return bezierPoints[pointNo].Second;
        }

        Vector3 pos;

        if (magnitude >= 0.5f)
        {
            pointNo++;
            PointExecute(pointNo, follower);

            if (pointNo > bezierPoints.Length - 1)
            {
                pointNo = bezierPoints.Length - 1;
                pos = bezierPoints[pointNo].Second;
                return pos;
            }
            else if (pointNo > 0 && (bezierPoints.Length - 1) > pointNo)
            {
                // With t set to 0, the curve below returns the follower's own position, so the
                // follower holds still for this call.
                magnitude = 0;

                pos = GetBezierPosition(follower.transform.position, bezierPoints[pointNo].Second, bezierPoints[pointNo - 1].First,
                    bezierPoints[pointNo].First, magnitude);
            }
            else
            {
                // The last point curves from the previous point's First handle, as the interior points do.
                pos = GetBezierPosition(follower.transform.position, bezierPoints[pointNo].Second, bezierPoints[pointNo - 1].First,
                    bezierPoints[pointNo].First, magnitude);
            }
        }
        else
        {
            // Both control points equal the end points, so this yields a point on the straight
            // line from First to Second.
            pos = GetBezierPosition(bezierPoints[pointNo].First, bezierPoints[pointNo].Second, bezierPoints[pointNo].First,
              bezierPoints[pointNo].Second, magnitude);
        }

        if (follower.transform.eulerAngles.y >= 0)
        {
            follower.transform.position = Vector3.Lerp(follower.transform.position, pos, magnitude);
        }

        Debug.Log("normalizedTime :: " + magnitude);

        return pos;
    }

    /// <summary>
    /// Returns the last valid index, not the number of points.
    /// </summary>
    public int GetBezierPointCount()
    {
        return bezierPoints.Length - 1;
    }

    public void PointExecute(int no, GameObject follower)
    {
        if (bezierPoints.Length - 1 < no)
            return;

        // Deactivating the point makes SetBezierPath skip it from then on.
        if (bezierPoints[no].gameObject.activeSelf)
            bezierPoints[no].gameObject.SetActive(false);

        bezierPoints[no].Excute(follower);
    }

    /// <summary>
    /// Cubic Bezier by repeated lerps: t=0 gives current, t=1 gives next, and first and second pull
    /// the curve between them.
    /// </summary>
    public static Vector3 GetBezierPosition(Vector3 current, Vector3 next, Vector3 first, Vector3 second, float t)
    {
        Vector3 a = Vector3.Lerp(current, first, t);
        Vector3 b = Vector3.Lerp(first, second, t);
        Vector3 c = Vector3.Lerp(second, next, t);

        Vector3 d = Vector3.Lerp(a, b, t);
        Vector3 e = Vector3.Lerp(b, c, t);

        Vector3 result = Vector3.Lerp(d, e, t);

        return result;
    }
}
