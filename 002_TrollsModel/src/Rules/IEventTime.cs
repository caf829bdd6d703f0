/*
 * Lets an event report whether it is available at a time.
 */
using System;

namespace TrollsModel.Rules
{
		public interface IEventTime
		{
				bool AvailableAt(DateTime dateTime);
		}
}
