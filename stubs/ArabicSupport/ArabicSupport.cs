// Stand-in for the ArabicSupport plug-in: only its namespace is used (a using in GUILocalize); an empty declaration is enough for the compiler.
namespace ArabicSupport
{
}
