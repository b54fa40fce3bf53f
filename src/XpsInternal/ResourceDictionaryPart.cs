/*
 * Resource dictionary part that adds no members of its own. One constructor wraps a given stream,
 * and the other returns a stream from the base constructor through its out parameter.
 */
namespace XpsInternal
{
    using WELTAREL.XpsDocument;
    using System.IO;

    internal class ResourceDictionaryPart : StreamPartBase, IPartResourceDictionary, IPartBase
    {
        public ResourceDictionaryPart(Stream stream, string uri, EXpsCompressionOptions compression) : base(stream, uri, compression)
        {
        }

        public ResourceDictionaryPart(string uri, EXpsCompressionOptions compression, out Stream stream) : base(uri, compression, out stream)
        {
        }
    }
}
