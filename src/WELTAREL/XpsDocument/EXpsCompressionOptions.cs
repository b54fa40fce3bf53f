namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    EXpsCompressionOptions: the compression of a part, with the native values.
    public enum EXpsCompressionOptions
    {
        Compression_NotCompressed = 0,
        Compression_Normal = 1,
        Compression_Small = 2,
        Compression_Fast = 3
    }
}
