using UnityEngine;

/// <summary>
/// Abstract base whose subclasses supply a read-only ID, path and index.
/// </summary>
public abstract class base_character  {

	public abstract string ID {
		get;
	}

	public abstract string path { 
		get;
	}

	public abstract int index {
		get;
	}
}
