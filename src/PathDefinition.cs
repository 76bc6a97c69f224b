using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Describes a single path for the platform to travel.
/// </summary>
public class PathDefinition : MonoBehaviour
{
    public Transform[] Points;

    /// <summary>
    /// Retrieve an enumerator that yields each point in the path. The path will
    /// not stop when it gets to the last point, it will reverse and travel back
    /// to the first, and repeat.
    /// </summary>
    public IEnumerator<Transform> GetPathEnumerator()
    {
        // No points means the enumerator yields nothing.
        if (Points == null || Points.Length < 1)
            yield break;

        var direction = 1;   // 1=forward, -1=backward
        var index = 0;

        // Never ends, so callers must step it with MoveNext rather than loop to completion. With 3
        // points it yields 0, 1, 2, 1, 0, 1, and so on.
        while (true)
        {
            yield return Points[index];

            // A single point is yielded forever.
            if (Points.Length == 1)
                continue;

            if (index <= 0)
                direction = 1;
            else if (index >= Points.Length - 1)
                direction = -1;

            index = index + direction;
        }
    }

    public void OnDrawGizmos()
    {
    }

}
