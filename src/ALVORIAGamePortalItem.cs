/*
 * Fills one portal entry: it sets the image from a downloaded texture and the description text,
 * and adds link buttons made from a prefab under m_buttonContainer.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using Pathfinding.Serialization.JsonFx;

public class ALVORIAGamePortalItem : MonoBehaviour
{
	public Image m_imagePlaceHolder;
	public Text m_description;
	public GameObject m_buttonPrefab;
	public Transform m_buttonContainer;

	
	public void CreateTexture(Texture2D tex)
	{
		// The sprite covers the whole texture, with its pivot at the bottom-left corner.
		m_imagePlaceHolder.sprite = Sprite.Create(tex, new Rect(0,0,tex.width, tex.height), Vector2.zero);
	}

	public void SetDescription(string desc)
	{
		m_description.text = desc;
	}

	public void CreateButton(string text, string url)
	{
		GameObject b_go = UnityEngine.Object.Instantiate(m_buttonPrefab);
		// After parenting, the scale is reset and the button is placed at the container's
		// position, as the initializer does for entries.
		b_go.transform.SetParent(m_buttonContainer);
		b_go.transform.localScale = Vector3.one;
		b_go.transform.position = m_buttonContainer.position;
		ALVORIAGamePortalButton b_con = b_go.GetComponent<ALVORIAGamePortalButton>();
		b_con.SetTexts(text, url);
	}
}
