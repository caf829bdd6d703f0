using UnityEngine;

namespace Brimedor
{
	/// <summary>
	/// The point a tutorial arrow, tap hand, focus or text points at for a UI element or entity.
	/// </summary>
	public class TutorialElement : BehaviourExt
	{
		[SerializeField]
		private Transform arrowPoint;

		/// <summary>
		/// Falls back to this object's transform when no point is set.
		/// </summary>
		public Transform ArrowPoint
		{
			get { return arrowPoint != null ? arrowPoint : Transform; }
		}
	}
}
