/*
 * Holds named parameter values on a GameObject for localization. It answers lookups by name and
 * runs that object's Localize component again when a value changes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace I2.Loc
{
	public class LocalizationParamsManager : MonoBehaviour, ILocalizationParamsManager
	{
		[System.Serializable]
		public struct ParamValue
		{
			public string Name, Value;
		}

		[SerializeField]
		public List<ParamValue>	_Params = new List<ParamValue>();


		public string GetParameterValue( string ParamName )
		{
			// Linear search: the first entry with a matching name wins, and an unknown name or a
			// null list gives null.
			if (_Params!=null)
				for (int i=0, imax=_Params.Count; i<imax; ++i)
				if (_Params[i].Name == ParamName)
					return _Params[i].Value;

			return null;
		}

		public void SetParameterValue( string ParamName, string ParamValue, bool localize=true )
		{
			bool found = false;
			for (int i=0, imax=_Params.Count; i<imax; ++i)
				if (_Params[i].Name == ParamName)
				{
					// ParamValue is a struct, so the copy is changed and then written back into
					// the list.
					LocalizationParamsManager.ParamValue p = _Params[i];
					p.Value = ParamValue;
					_Params[i] = p;
					found = true;
					break;
				}
			
			if (!found)
				_Params.Add( new LocalizationParamsManager.ParamValue{ Name=ParamName, Value=ParamValue} );

			// Passing localize=false lets several values be set before a single refresh.
			if (localize)
				OnLocalize();
		}
		
		
		public void OnLocalize()
		{
			Localize cmp = GetComponent<Localize>();
			if (cmp!=null)
				cmp.OnLocalize(true);
		}
	}

}
