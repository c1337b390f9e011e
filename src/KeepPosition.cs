using UnityEngine;

/// <summary>
/// Follows the target on x only, keeping y and z fixed.
/// </summary>
public class KeepPosition : MonoBehaviour
{
	public Transform m_target;
	private Vector3 m_offset;

	private void Start()
	{
		// The offset is this object's position less the target's, so it follows from where it stands.
		m_offset = transform.position - m_target.position;
	}

	private void Update()
	{
		Vector3 pos = m_target.position;
		pos.x = m_target.position.x + m_offset.x;
		pos.y = m_offset.y;
		pos.z = m_offset.z;

		transform.position = pos;
	}
}
