/*
 * Plain data for one translation request: the term, the source text, the language codes and the
 * results.
 */
using UnityEngine;

namespace I2.Loc
{
    public struct TranslationRequest
    {
        public string     Term;
        public string     Text;
        public string     LanguageCode;
        public string[]   TargetLanguagesCode;
        public string[]   Results;
    }
}
