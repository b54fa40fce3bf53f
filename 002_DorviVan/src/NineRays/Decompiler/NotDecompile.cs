/*
 * Declares an empty attribute class that has no members or behaviour of its own.
 */
using System;

namespace NineRays.Decompiler
{
	class NotDecompile : System.Attribute { }
}
