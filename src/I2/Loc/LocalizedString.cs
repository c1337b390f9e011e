/*
 * Stores a term with right-to-left options and turns into its translated text, with parameters
 * filled in, whenever it is converted to string.
 */
using UnityEngine;

namespace I2.Loc
{
	[System.Serializable]
	public struct LocalizedString
	{
		public string mTerm;
		public bool   mRTL_IgnoreArabicFix;
		public int  mRTL_MaxLineLength;
		public bool mRTL_ConvertNumbers;

		public static implicit operator string(LocalizedString s)  
		{
			return s.ToString();
		}  

		public static implicit operator LocalizedString(string term)  
		{
			return new LocalizedString(){ mTerm=term };
		}

		public override string ToString ()
		{
			// The flags are inverted, so by default the Arabic fix is applied and numbers are
			// ignored.
			string translation = LocalizationManager.GetTermTranslation(mTerm, !mRTL_IgnoreArabicFix, mRTL_MaxLineLength, !mRTL_ConvertNumbers);
			LocalizationManager.ApplyLocalizationParams (ref translation, null);
			return translation;
		}
	}

}
