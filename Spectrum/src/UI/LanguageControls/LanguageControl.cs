namespace UI.LanguageControls
{
    /// <summary>
    /// The languages of the user and patient language settings; a value is stored as the
    /// UserLangID / PatientLangID of a profile (English is 0, as the first profile has it).
    /// </summary>
    public class LanguageControl
    {
        public enum LanguageType
        {
            English
        }
    }
}
