/*
 * Abstract base for server documents that carry an id and a creation time.
 */
using System;

public abstract class Doc
{
	public string _id;

	public DateTime Created;
}
