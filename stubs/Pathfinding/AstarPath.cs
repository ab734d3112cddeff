// Stand-in for A* Pathfinding Project (AstarPath): the scene's pathfinder with one walkable grid of width x depth nodes around center.
using Pathfinding;
using UnityEngine;

public class AstarPath : MonoBehaviour
{
    public static AstarPath active;

    public Vector3 center;
    public int width = 100;
    public int depth = 100;
    public float nodeSize = 1f;

    public NNInfo GetNearest(Vector3 position)
    {
        var halfWidth = width * nodeSize * 0.5f;
        var halfDepth = depth * nodeSize * 0.5f;
        var x = Mathf.Clamp(position.x, center.x - halfWidth, center.x + halfWidth);
        var z = Mathf.Clamp(position.z, center.z - halfDepth, center.z + halfDepth);
        return new NNInfo(new Vector3(x, center.y, z));
    }

    private void Awake()
    {
        active = this;
    }

    private void OnEnable()
    {
        active = this;
    }

    private void OnDestroy()
    {
        if (active == this)
        {
            active = null;
        }
    }
}
