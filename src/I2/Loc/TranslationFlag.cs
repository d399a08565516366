/*
 * Byte flags in which AutoTranslated_All sets every bit, so it covers both other flags.
 */
using System;

namespace I2.Loc
{
    [Flags]
    public enum TranslationFlag : byte
    {
        AutoTranslated_Normal = 0x01,
        AutoTranslated_Touch = 0x02,
        AutoTranslated_All = 0xff,
    }
}
