namespace TrollsModel.Rules
{
		/// <summary>Different ways to play death animations.</summary>
		public enum Death
		{
				/// <summary>No death set.</summary>
				None,
				/// <summary>Plays the default death animation.</summary>
				Regular,
				/// <summary>Plays the squash death animation.</summary>
				Squash,
				/// <summary>To be used to play an animation underground.</summary>
				FallHole,
				/// <summary>Plays an animation that turns a unit into ashes.</summary>
				BurnOut,
				/// <summary>Plays the lightning death animation.</summary>
				Lightning,
				/// <summary>Plays the run away death animation.</summary>
				FallForward,
				/// <summary>Plays the stand still impression of final defiance.</summary>
				LastStand,
				Unknown,
				GoldSteal,
				Blocked,
				Dissolve,
				Sacrifice,
				Default = Regular,
		}
}
