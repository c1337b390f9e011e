/*
 * Runs the player character: Awake parks the configured push force and idles, and StartRunning
 * restores it so FixedUpdate can drive the body rightwards. While grounded and not inside an
 * action's 0.15 s window, FixedUpdate adds force and caps the x speed, and it ends the game if the
 * body drops below y -10. Collectibles call ApplyAction, which sets the velocity outright, marks
 * the character airborne and restarts GroundCheck. GroundCheck waits for a collision to set
 * IsGrounded, then plays landing and running again. Die runs once, guarded by IsAlive, and stops
 * movement, animation, customization particles and the ground check.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Character : SingletonBehaviour<Character>
{
	public bool IsAlive { get; private set; }

	public float m_force;
	public float m_maxSpeed;

	/// <summary>
	/// Holds the inspector force while m_force is zero, until StartRunning copies it back.
	/// </summary>
	private float m_currentForce;

	public SpriteRenderer[] m_spritesToColor;

	private CharAnimController m_charAnimController;

	public CharacterEyes m_eyes;
	public GameObject m_face;
	public HingeJoint[] m_scarfRoots;
	public bool m_hideFace;

	public enum Action
	{
		Jump,
		Attack,
		AirAttack,
		Flip
	}

	/// <summary>
	/// Filled by ReColor from the child skinned mesh renderers, then every entry gets the new
	/// color.
	/// </summary>
	private List<Material> m_materialsToColor = new List<Material>();

	public override void Awake()
	{
		base.Awake();
		m_rb = GetComponent<Rigidbody>();
		IsAlive = true;
		// The copy must come before the zeroing, or StartRunning would restore zero and the
		// character would never move.
		m_currentForce = m_force;
		m_force = 0;
		m_charAnimController = GetComponentInChildren<CharAnimController>();
		m_charAnimController.Idle();
		if (m_hideFace)
		{
			if (m_face)
			{
				m_face.SetActive(false);
			}
		}
	}

	public void StartRunning()
	{
		m_charAnimController.Run();
		m_force = m_currentForce;
		SingletonBehaviour<CharacterCustomization>.Instance.StartRun();
	}

	private Rigidbody m_rb;
	private Coroutine m_actionRoutine;
	private Coroutine m_groundCheckRoutine;
	private bool m_actionApplied;
	/// <summary>
	/// Seconds during which OnCollisionEnter ignores contacts. ApplyAction sets it to 0.05 and
	/// FixedUpdate counts it down.
	/// </summary>
	private float m_groundingCooldown;

	private void FixedUpdate()
	{
		if (!IsAlive)
		{
			return;
		}

		// Check grounding
		m_groundingCooldown -= Time.fixedDeltaTime;

		// Move right
		if (IsGrounded && SingletonBehaviour<GameManager>.Instance.State != GameState.GameOver && !m_actionApplied)
		{
			m_rb.AddForce(Vector3.right * m_force * Time.deltaTime);

			// Reset max velocity
			if (m_rb.velocity.x > m_maxSpeed && IsAlive)
			{
				// Removes exactly the excess speed. For example, with m_maxSpeed 8 and velocity.x
				// 10 the change is -2, leaving 8, and y and z are untouched.
				m_rb.AddForce(new Vector3(m_maxSpeed - m_rb.velocity.x, 0, 0), ForceMode.VelocityChange);
			}
		}

		if (transform.position.y < -10)
		{
			// Uses the same true flag that the collectible failures pass; LevelEndNode passes
			// false on success.
			SingletonBehaviour<GameManager>.Instance.GameOver(true);
		}
	}

	public void FinishLevel()
	{
		m_force = 0;
		// With no push left, drag 0.5 lets the character coast to a stop.
		m_rb.drag = 0.5f;
	}

	public void ReColor(Color c)
	{
		for (int i = 0; i < m_spritesToColor.Length; i++)
		{
			m_spritesToColor[i].color = c;
		}

		SkinnedMeshRenderer[] meshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();

		for (int i = 0; i < meshRenderers.Length; i++)
		{
			m_materialsToColor.Add(meshRenderers[i].material);
		}

		for (int i = 0; i < m_materialsToColor.Count; i++)
		{
			m_materialsToColor[i].color = c;
		}
	}

	public void Die()
	{
		if (!IsAlive)
		{
			return;
		}

		// Stops a pending GroundCheck so landing and running animations can't play after death.
		if(m_groundCheckRoutine != null) StopCoroutine(m_groundCheckRoutine);

		Time.timeScale = 1;

		for (int i = 0; i < m_scarfRoots.Length; i++)
		{
			// Destroying the HingeJoint components lets the scarf pieces fall loose.
			Destroy(m_scarfRoots[i]);
		}

		m_eyes.Die();
		m_force = 0;
		m_rb.drag = 1.5f;
		m_charAnimController.Die();
		SingletonBehaviour<CharacterCustomization>.Instance.Stop();

		IsAlive = false;

		SingletonBehaviour<AudioManager>.Instance.PlayDeath();
		SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.punch, 1f, 1f);
	}

	public void ApplyAction(Action action, Vector3 force)
	{
		// Blocks the rightward push in FixedUpdate until GroundCheck clears it 0.15 s later.
		m_actionApplied = true;

		if (action == Action.Jump)
		{
			m_charAnimController.Jump();
		}
		else if (action == Action.Flip)
		{
			m_charAnimController.Flip();
		}
		else if (action == Action.Attack)
		{
			m_charAnimController.Attack();
		}
		else if (action == Action.AirAttack)
		{
			m_charAnimController.AirAttack();
		}

		ChangeVelocity(force);

		// Without the 0.05 s cooldown, the contact still touching the ground at take-off could set
		// IsGrounded straight back to true.
		IsGrounded = false;
		m_groundingCooldown = 0.05f;

		// Only one GroundCheck runs at a time, so chained actions don't land twice.
		if (m_groundCheckRoutine != null)
		{
			StopCoroutine(m_groundCheckRoutine);
		}

		m_groundCheckRoutine = StartCoroutine(GroundCheck());
	}

	IEnumerator GroundCheck()
	{
		yield return new WaitForSeconds(0.15f);
		m_actionApplied = false;

		while (!IsGrounded)
		{
			yield return null;
		}

		if(!IsAlive)
		{
			yield break;
		}

		// One extra frame passes after touching down before the landing animation and sound.
		yield return null;
		m_charAnimController.Land();
		SingletonBehaviour<AudioManager>.Instance.PlaySFX(SingletonBehaviour<AudioManager>.Instance.Clips.land, 1f, 1f);
		yield return new WaitForSeconds(0.4f);
		m_charAnimController.Run();
	}

	public bool IsGrounded { get; private set; }

	/// <summary>
	/// Any collision counts as ground, with no tag check. IsGrounded is cleared only by
	/// ApplyAction.
	/// </summary>
	private void OnCollisionEnter(Collision col)
	{
		if (m_groundingCooldown > 0)
		{
			return;
		}

		IsGrounded = true;
	}

	private void ChangeVelocity(Vector3 force)
	{
		// The velocity ends up exactly equal to force. For example, target (5,8,0) with velocity
		// (7,-1,0) gives a change of (-2,9,0).
		Vector3 deltaVel = (force - m_rb.velocity);
		m_rb.AddForce(deltaVel, ForceMode.VelocityChange);
	}
}
