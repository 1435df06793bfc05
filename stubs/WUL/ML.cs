// Stand-in for the maker's UI library WUL: no language files ship, so every text is the default
// its caller hands in.
namespace WUL.Localization
{
    public static class ML
    {
        public static void LoadDefaultLanguages(string searchPattern)
        {
        }

        public static void LoadLangResById(string languageId)
        {
        }

        public static string GetText(string id, string defaultText)
        {
            return defaultText;
        }
    }
}
