/*
 * Lets a rule hold a settable list of level names.
 */
using System.Collections.Generic;

namespace TrollsModel.Rules
{
		public interface ILevelContainer
		{
				List<string> LevelNames { get; set; }
		}
}
