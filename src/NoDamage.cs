/// <summary>
/// An objective kind that adds nothing to the inherited completion flag.
/// </summary>
public class NoDamage : Objective {
}
