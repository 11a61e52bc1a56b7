/*
 * Builds a flat fan-shaped mesh that opens upward in the x-y plane and colours it green or red
 * each frame, depending on whether the player is inside. It then calls the owner's AttackAim or
 * AttackNone to match. SetOwner must come before SetProperty, which reads the owner's facing to
 * lay out the rim. Both must come before the first Update, since DrawArea reads the lists
 * SetProperty fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyAttackRange : MonoBehaviour
{
    [SerializeField]
    private float degreeResolution;

    private Enemy owner;

    private float fireDir;
    private float degree;
    private float distance;

    Mesh viewMesh;
    List<Vector3> viewPoints;
    List<int> traiangles;
    List<Vector2> uvs;

    bool inactive;

    float fireCheckTime;


    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (inactive || gameObject.activeSelf == false)
            return;

        DrawArea();
    }

    public void SetOwner(Enemy enemy)
    {
        owner = enemy;
    }

    /// <summary>
    /// Appends to the lists rather than clearing them, so a second call would add a second fan;
    /// Patrol makes the call only when the range is first found.
    /// </summary>
    public void SetProperty(float dir, float degree, float distance)
    {
        this.fireDir = dir;
        this.degree = degree;
        this.distance = distance;

        if (viewPoints == null)
            viewPoints = new List<Vector3>();
        viewPoints.Add(transform.position);

        if (traiangles == null)
            traiangles = new List<int>();

        if (uvs == null)
            uvs = new List<Vector2>();
        uvs.Add(Vector2.zero);

        // The rim has step+1 points and step triangles: resolution 0.5 and 60 degrees give step
        // 30, 31 rim points and 32 vertices counting the centre.
        int step = (int)(degreeResolution * degree);
        // Start and end sit halfway between a side and straight up; facing right gives start
        // (-0.5, 0.5, 0) and end (0.5, 0.5, 0), swapped when the owner faces left.
        var start = Vector3.Lerp((owner.transform.right == Vector3.right ? Vector3.left : Vector3.right), Vector3.up, 0.5f);
        var end = Vector3.Lerp(owner.transform.right, Vector3.up, 0.5f);

        for (int i = 0; i <= step; ++i)
        {
            // t runs evenly from 0 at the first rim point to 1 at the last, whatever the degree.
            float t = i / (float)Mathf.Max(1, step);

            var rimDir = Vector3.Lerp(start, end, t);

            var ray = new Ray(transform.position, rimDir);
            viewPoints.Add(ray.origin + (ray.direction.normalized * distance));
            uvs.Add(new Vector2(ray.origin.x / distance, ray.origin.z / distance));

            if (i < step)
            {
                int j = i;

                // Vertex 0 is the centre and rim point i is vertex i+1, so each triangle joins the
                // centre to two neighbouring rim points.
                traiangles.Add(0);
                traiangles.Add(j + 1);
                traiangles.Add(j + 2);
            }
        }

    }

    /// <summary>
    /// True when pos (on the x-y plane) lies within distance of the fan's centre and between the
    /// directions of its first and last rim points.
    /// </summary>
    public bool IsInside(Vector3 pos)
    {
        var offset = pos - transform.position;
        if (viewPoints == null || offset.magnitude > distance)
            return false;

        var first = viewPoints[1] - viewPoints[0];
        var last = viewPoints[viewPoints.Count - 1] - viewPoints[0];
        // Facing right, the first rim direction lies at 135 degrees and the last at 45, so a
        // player straight above at 90 counts as inside; Min and Max make the order of the ends
        // irrelevant.
        var from = Mathf.Atan2(first.y, first.x);
        var to = Mathf.Atan2(last.y, last.x);
        var angle = Mathf.Atan2(offset.y, offset.x);
        return angle >= Mathf.Min(from, to) && angle <= Mathf.Max(from, to);
    }

    private void DrawArea()
    {
        var meshFilter = GetComponent<MeshFilter>();

        var meshRenderer = GetComponent<MeshRenderer>();
        meshRenderer.material.SetFloat("_Angle", (owner.transform.right == Vector3.right) ? 45 : -45);

        if (viewMesh == null)
            viewMesh = new Mesh();

        viewMesh.vertices = viewPoints.ToArray();
        viewMesh.uv = uvs.ToArray();
        viewMesh.triangles = traiangles.ToArray();

        meshFilter.mesh = viewMesh;

        // Aiming only happens while the player is alive. A dead player counts as out of range.
        if(Player.instance != null && Player.instance.IsDie == false)
        {
            if (IsInside(Player.instance.transform.position))
            {
                meshRenderer.material.SetColor("_FactColor", Color.green);
                if (owner != null)
                    owner.AttackAim();
            }
            else
            {
                meshRenderer.material.SetColor("_FactColor", Color.red);
                if (owner != null)
                    owner.AttackNone();
            }
        }
        else
        {
            meshRenderer.material.SetColor("_FactColor", Color.red);
            if (owner != null)
                owner.AttackNone();
        }
    }
}
