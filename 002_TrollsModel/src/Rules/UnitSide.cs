namespace TrollsModel.Rules
{
		public enum UnitSide
		{
				/// <summary>
				/// None is zero, so an unset side belongs to neither Player nor Enemy.
				/// </summary>
				None,
				Player,
				Enemy,
		}
}
