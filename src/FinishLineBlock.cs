/*
 * Marker block that RalvarexGenerator adds to boss battles to place the finish line.
 */
using UnityEngine;

public class FinishLineBlock : TerrainBlock {
}
