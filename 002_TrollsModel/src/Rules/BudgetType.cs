using System;

namespace TrollsModel.Rules
{
		/// <summary>
		/// Used to determine whether to consider targeting special or normal units.
		/// </summary>
		public enum BudgetType
		{
				/// <summary>Enum default.</summary>
				Normal = 0,
				/// <summary>Use special for targeting.</summary>
				Special = 1 << 0,
		}
}
