// Stand-in for TDGAAccount and AccountType (TalkingData game analytics SDK): keeps the account it is given; sends nothing.
using System.Collections.Generic;

public enum AccountType
{
	ANONYMOUS
}

public class TDGAAccount
{
	static readonly Dictionary<string, TDGAAccount> accounts = new Dictionary<string, TDGAAccount>();

	readonly string accountId;
	AccountType type;

	TDGAAccount(string accountId) { this.accountId = accountId; }

	public static TDGAAccount SetAccount(string accountId)
	{
		TDGAAccount account;
		if (!accounts.TryGetValue(accountId, out account)) accounts[accountId] = account = new TDGAAccount(accountId);
		return account;
	}

	public void SetAccountType(AccountType type) { this.type = type; }
}
