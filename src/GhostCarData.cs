/*
 * Holds a ghost car's recorded positions and rotations; the constructor leaves both lists null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostCarData
{

    public List<BellariaVector3> Positions;
    public List<BellariaQuaternion> Rotations;

    public GhostCarData()
    {

    }
}
