/*
 * A reward tagged as a ticket whose grant action does nothing.
 */
namespace FreakData
{
	public class TicketReward:Reward
	{
		public TicketReward()
		{
		}
		
		public override Enums.Reward RewardType {
			get {
				return Enums.Reward.Ticket;
			}
		}

		public override void GetReward ()
		{
		}
	}
}
