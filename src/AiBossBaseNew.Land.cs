using UnityEngine;

public partial class AiBossBaseNew
{
    /// <summary>
    /// Casts from pos along dir; on the first terrain hit (a name containing "Terrain", as the
    /// other casts of this class) pos is moved 2 units above the hit point and true is returned.
    /// </summary>
    bool DoRayForLand(Vector3 dir, float dist, ref Vector3 pos)
    {
        RaycastHit2D[] hits = Physics2D.RaycastAll(pos, dir, dist);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform.name.Contains("Terrain"))
            {
                pos = new Vector3(hits[i].point.x, hits[i].point.y + 2f, pos.z);
                return true;
            }
        }

        return false;
    }
}
