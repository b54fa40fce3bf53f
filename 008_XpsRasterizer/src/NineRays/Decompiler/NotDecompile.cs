/*
 * Declares an empty internal attribute class with a parameterless constructor; it holds no data.
 */
namespace NineRays.Decompiler
{
	using System;

	internal class NotDecompile: Attribute
	{
		public NotDecompile()
		{
		}
	}
}
