/*
 * Kinds of value a JSON node can hold, numbered from one.
 */
using System;

namespace Umeng
{
	public enum JSONNodeType
	{
		Array = 1,
		Object = 2,
		String = 3,
		Number = 4,
		NullValue = 5,
		Boolean = 6,
		None = 7
	}       
}
