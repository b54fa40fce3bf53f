/*
 * Declares an empty attribute class whose only member is a parameterless constructor.
 */
using System;

namespace NineRays.Decompiler
{
    class NotDecompile : System.Attribute
    {
        public NotDecompile()
        {
        }
    }
}
