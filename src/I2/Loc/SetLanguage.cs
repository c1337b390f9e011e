/*
 * Switches the current language to _Language when clicked or when ApplyLanguage is called,
 * provided that language exists.
 */
using UnityEngine;

namespace I2.Loc
{
	[AddComponentMenu("I2/Localization/SetLanguage")]
	public class SetLanguage : MonoBehaviour 
	{
		public string _Language;
		
		void OnClick()
		{
			ApplyLanguage();
		}
		
		public void ApplyLanguage()
		{
			// An unknown language leaves the current one unchanged.
			if (LocalizationManager.HasLanguage(_Language, true, true))
				LocalizationManager.CurrentLanguage = _Language;
		}
	}
}
