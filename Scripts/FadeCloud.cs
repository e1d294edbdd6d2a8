/*
 * Loops a CS_Cloud's Fading from 1 down to 0 over duration seconds, holds for waitDuration, then
 * fades back to 1 and holds again, without end. OnEnable starts this loop only when the same
 * object has a CS_Cloud and logs a message otherwise.
 */
using UnityEngine;
using System.Collections;
using Edelweiss.CloudSystem;

[System.Serializable]
public class FadeCloud : MonoBehaviour
{
	public float duration;
	public float waitDuration;

	private float m_PassedTime = 0;
	private CS_Cloud m_Cloud;

	public FadeCloud()
	{
		duration = 10;
		waitDuration = 3;
	}

	public void OnEnable()
	{
		m_Cloud = GetComponent<CS_Cloud>();
		if (m_Cloud != null)
			StartCoroutine(Fading());
		else
			print("FadeCloud script is not in a GameObject that contains a CS_Cloud!");
	}

	public IEnumerator Fading()
	{
		// wait until the cloud is made up before fading out and reconstructing
		yield return null;
		while (true)
		{
			// fade out from a solid cloud to fully erased
			m_PassedTime = 0;
			while (m_PassedTime < duration)
			{
				// Example: with duration 10, after 2.5 seconds Fading is 1 - 0.25 = 0.75.
				m_Cloud.Fading = 1f - m_PassedTime / duration;
				m_PassedTime += Time.deltaTime;
				yield return null;
			}
			// The loop stops on elapsed time alone, and its last frame can leave Fading just above
			// 0, so it is set to exactly 0 here; the fade-in is likewise set to exactly 1.
			m_Cloud.Fading = 0;
			yield return new WaitForSeconds(waitDuration);

			// fade back in to a solid cloud
			m_PassedTime = 0;
			while (m_PassedTime < duration)
			{
				m_Cloud.Fading = m_PassedTime / duration;
				m_PassedTime += Time.deltaTime;
				yield return null;
			}
			m_Cloud.Fading = 1f;
			yield return new WaitForSeconds(waitDuration); // give the cloud time to reconstruct
		}
	}
}
