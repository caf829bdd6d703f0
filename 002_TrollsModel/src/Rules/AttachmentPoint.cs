namespace TrollsModel.Rules
{
		/// <summary>
		/// None is zero, so an unset point means no attachment. Add new points only at the end so
		/// stored numbers keep their meaning.
		/// </summary>
		public enum AttachmentPoint
		{
				/// <summary>No attachment.</summary>
				None,
				/// <summary>The point at which damage numbers appear.</summary>
				DamageText,
				/// <summary>The point where the bar of someone's number of hitpoints goes.</summary>
				HealthBar,
				/// <summary>The launch point of a projectile.</summary>
				Projectile,
				/// <summary>The point at which overhead icons appear.</summary>
				OverheadIcon,
				/// <summary>The bottom center of the sprite on the ground.</summary>
				Ground,
				/// <summary>The part of the sprite in the middle of the chest..</summary>
				Chest,
				/// <summary>The part of the sprite on the head.</summary>
				Head,
				/// <summary>The part of the back.</summary>
				Back,
				Feet,
		}

}
