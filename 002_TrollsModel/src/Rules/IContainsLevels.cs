/*
 * Lets a rule hold a settable list of levels of type T.
 */
using System.Collections.Generic;

namespace TrollsModel.Rules
{
		public interface IContainsLevels<T>
		{
				List<T> Levels { get; set; }
		}
}
