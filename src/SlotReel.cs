using UnityEngine;

/// <summary>
/// One reel of the bonus slot; its Animator spins while the "Spin" bool is set.
/// </summary>
public class SlotReel : MonoBehaviour
{
	Animator animator;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	public void StartReelAnimation(float delay)
	{
		Invoke("SpinOn", delay);
	}

	public void StopReelAnimation(float delay)
	{
		Invoke("SpinOff", delay);
	}

	void SpinOn()
	{
		animator.SetBool("Spin", true);
	}

	void SpinOff()
	{
		animator.SetBool("Spin", false);
	}
}
