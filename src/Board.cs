/*
 * A TerrainObject subtype that adds no members of its own.
 */
using UnityEngine;

public class Board : TerrainObject{
}
