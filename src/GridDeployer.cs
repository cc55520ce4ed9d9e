using UnityEngine;

/// <summary>
/// Lays the direct children out in rows of Limit, Space.x apart to the right and Space.y apart
/// downward, the first child at the local origin.
/// </summary>
public class GridDeployer : MonoBehaviour
{
    public enum PivotType
    {
        /// <summary>The first child sits at the origin.</summary>
        First,
    }

    public PivotType NextPivot = PivotType.First;
    public Vector2 Space = Vector2.zero;
    // One row unless set: LevelSelectMenu's root lays its pages side by side.
    public int Limit = int.MaxValue;

    public void Deploy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).localPosition = new Vector3(i % Limit * Space.x, -(i / Limit) * Space.y, 0);
        }
    }
}
