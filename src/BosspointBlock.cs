/*
 * A TerrainBlock subtype, BosspointBlock, with no members of its own.
 */
using UnityEngine;

public class BosspointBlock : TerrainBlock {
}
