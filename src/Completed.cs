/*
 * Objective variant that adds no data or behaviour to its base.
 */
using UnityEngine;
using FreakData;

public class Completed : Objective{

	public Completed(){
	}
}
