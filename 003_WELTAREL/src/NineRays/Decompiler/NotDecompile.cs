namespace NineRays.Decompiler
{
    using System;

    /// <summary>
    /// Marks type or member not intended to be decompiled in VS IDE
    /// </summary>
    internal class NotDecompile : Attribute
    {
    }
}
