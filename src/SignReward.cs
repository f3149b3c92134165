/// <summary>
/// One reward of a sign-in day or a pack: what is given and how much.
/// </summary>
public class SignReward
{
	public Enums.Reward Type;
	public int Amount;

	public SignReward(Enums.Reward type, int amount)
	{
		this.Type = type;
		this.Amount = amount;
	}
}
