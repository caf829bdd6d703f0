namespace TrollsModel.Push
{
		/// <summary>
		/// Local is zero, so an unset source reads as Local.
		/// </summary>
		public enum PushSource
		{
				/// <summary>
				/// From Unity.
				/// </summary>
				Local,
				/// <summary>
				/// From the remote server, i.e. Microsoft Azure.
				/// </summary>
				Remote,
		}
}
