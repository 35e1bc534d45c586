namespace UI.LanguageControls
{
    /// <summary>
    /// The languages of the user and patient language settings. A value is a LangID of the
    /// Languages table.
    /// </summary>
    public class LanguageControl
    {
        public enum LanguageType
        {
            English = 1
        }
    }
}
