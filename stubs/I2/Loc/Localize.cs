// Working replacement for I2 Localization's Localize component (shows its term's translation on the Text of its object).
using UnityEngine;
using UnityEngine.UI;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        public string Term;
        public string SecondaryTerm;

        void OnEnable()
        {
            OnLocalize(false);
        }

        public void SetTerm(string primary, string secondary)
        {
            Term = primary;
            SecondaryTerm = secondary;
            OnLocalize(true);
        }

        /// <summary>
        /// Only a UI Text is updated and SecondaryTerm goes unused, unlike I2's Localize.
        /// </summary>
        public void OnLocalize(bool Force = false)
        {
            Text text = GetComponent<Text>();
            if (text == null || string.IsNullOrEmpty(Term))
                return;
            string translation = LocalizationManager.GetTermTranslation(Term);
            if (translation == null)
                translation = Term;
            LocalizationManager.ApplyLocalizationParams(ref translation, gameObject);
            text.text = translation;
        }
    }
}
