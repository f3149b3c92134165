/*
 * Gift pack save record: id, reclaim counts, a time window and a cycle window, with the cycle as
 * an int.
 */
using System;

public class SerializableGiftPack{
    public int id { get; set;}
	public int maxReclaim { get; set;}
	public int reclaimed { get; set;}
	public DateTime startTime { get; set;}
	public DateTime endTime { get; set;}
	public int cycle { get; set;}
	public DateTime cycleStartTime { get; set;}
	public DateTime cycleEndTime { get; set;}
}
