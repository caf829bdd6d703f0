namespace TrollsModel.Rules
{
		public enum UnitSide
		{
				/// <summary>
				/// None is zero, so an unset side belongs to neither Trolls nor Vikings.
				/// </summary>
				None,
				Trolls,
				Vikings,
				Troll = Trolls,
				Viking = Vikings,
				Neutral = None,
		}
}
