/*
 * Keeps lists of FFD control transforms and path numbers. While Editable, it prunes destroyed
 * controls every frame, in the editor as well.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class Puppet2D_FFDStoreData : MonoBehaviour {

	[HideInInspector]
	public bool Editable=true;

	public List<Transform> FFDCtrls = new List<Transform>();

	public List<int> FFDPathNumber = new List<int>();

	void Update () {
		if(Editable){
			// Walking backwards keeps the remaining indices valid while entries are removed.
			for(int i = FFDCtrls.Count-1;i>=0;i--){
				if(FFDCtrls[i]==null){
					FFDCtrls.RemoveAt(i);
				}
			}		
		}
		
	}
}
