/*
 * A stream-backed part that only marks its data as a color profile: both constructors forward to
 * StreamPartBase and it adds no members, so its only effect is that checks such as as
 * IPartColorProfile and is IPartColorProfile recognise it.
 */
using System.IO;
using System.Windows.Markup;
using WELTAREL.XpsDocument;

namespace XpsInternal
{
    internal class ColorProfilePart : StreamPartBase, IPartColorProfile, IPartBase
    {
        public ColorProfilePart(Stream stream, string uri,  EXpsCompressionOptions compression) 
                                                               : base(stream,uri,compression)
        {
         }
        public ColorProfilePart(string uri, EXpsCompressionOptions compression, out Stream stream)
                                                                 : base(uri, compression,out stream)
        {
            
        }
    }
}
