/*
 * Fills the Format string, using the Value array as positional arguments.
 */
using Brimedor.UI;
using System;

[Serializable]
public class ObjectFormatLabel : ValueLabel<object[]>
{
	protected override string CreateFormat()
	{
		return string.Format(Format, Value);
	}
}
