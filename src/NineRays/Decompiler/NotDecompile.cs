using System;

namespace NineRays.Decompiler
{
  /// <summary>
  /// Only for Decompiler. The attribute will not be decompiled.
  /// </summary>
  class NotDecompile : Attribute
  {
  }
}
