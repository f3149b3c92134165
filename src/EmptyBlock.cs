/*
 * Marker block; RalvarexGenerator checks for this type to lay an empty terrain piece.
 */
using UnityEngine;

public class EmptyBlock : TerrainBlock {
}
