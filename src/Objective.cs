/// <summary>
/// Base for objectives. It holds only a settable flag that marks completion.
/// </summary>
public abstract class Objective {
	public bool Done {
		get;
		set;
	}
}
