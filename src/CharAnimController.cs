/*
 * Switches the character's legacy Animation component between idle, run, attack, air attack, jump,
 * flip, land and death clips. Each clip is crossfaded by its name with its own blend time.
 */
using UnityEngine;
#pragma warning disable 0649

public class CharAnimController : MonoBehaviour
{
    public Animation m_animator;
    public AnimationClip m_clipIdle, m_clipRun, m_clipAttack, m_clipJump, m_clipAttackAir,
        m_clipDeath, m_clipFlip, m_clipLand;

    public void Idle()
    {
        PlayAnimation(m_clipIdle, 0.25f);
    }

    public void Run()
    {
        PlayAnimation(m_clipRun, 0.15f);
    }

    public void Attack()
    {
        // Stopping first rewinds every clip, so an attack started while one plays restarts from
        // the beginning; AirAttack, Jump and Flip do the same.
        m_animator.Stop();
        PlayAnimation(m_clipAttack, 0.1f);
    }

    public void AirAttack()
    {
        m_animator.Stop();
        PlayAnimation(m_clipAttackAir, 0.1f);
    }

    public void Jump()
    {
        m_animator.Stop();
        PlayAnimation(m_clipJump, 0.1f);
    }

    public void Flip()
    {
        m_animator.Stop();
        PlayAnimation(m_clipFlip, 0.25f);
    }

    public void Land()
    {
        // A zero fade switches to the landing clip immediately.
        PlayAnimation(m_clipLand, 0f);
    }

    public void Die()
    {
        PlayAnimation(m_clipDeath, 0.1f);
    }

    void PlayAnimation(AnimationClip clip, float fadeTime = 0.25f)
    {
        m_animator.CrossFade(clip.name, fadeTime);
    }
}
