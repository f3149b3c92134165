/*
 * A TerrainBlock subtype with no members of its own.
 */
using UnityEngine;

public class CheckpointBlock : TerrainBlock {

}
