namespace WELTAREL.XpsDocument
{
    // filterpipeline.h
    //    EXpsFontOptions: whether a font part is stored obfuscated, with the native values.
    public enum EXpsFontOptions
    {
        Font_Normal = 0,
        Font_Obfusticate = 1
    }
}
