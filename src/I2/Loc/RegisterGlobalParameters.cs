/*
 * Adds itself once to the global parameter managers while enabled and relocalizes everything when
 * it registers. The base lookup returns null, so subclasses supply the values.
 */
using UnityEngine;

namespace I2.Loc
{
	public class RegisterGlobalParameters : MonoBehaviour, ILocalizationParamsManager
	{
		public virtual void OnEnable()
		{
			if (!LocalizationManager.ParamManagers.Contains (this))
			{
				LocalizationManager.ParamManagers.Add (this);
				LocalizationManager.LocalizeAll(true);
			}
		}

		public virtual void OnDisable()
		{
			LocalizationManager.ParamManagers.Remove (this);
		}

		public virtual string GetParameterValue( string ParamName )
		{ return null; }
	}
}
