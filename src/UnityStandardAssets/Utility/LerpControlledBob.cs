using System.Collections;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

namespace UnityStandardAssets.Utility
{
	// Produces an offset that lerps to BobAmount and back over BobDuration each
	[System.Serializable]
	public class LerpControlledBob
	{
		public float BobDuration;
		public float BobAmount;

		private float m_Offset = 0f;


		// provides the offset that can be used
		public float Offset()
		{
			return m_Offset;
		}


		/// <summary>
		/// The offset rises from 0 to BobAmount over BobDuration, then falls back. For example,
		/// with BobDuration 0.5 and t = 0.25, the offset is half of BobAmount. With BobDuration 0
		/// both loops are skipped.
		/// </summary>
		public IEnumerator DoBobCycle()
		{
			// move the offset towards BobAmount
			float t = 0f;
			while (t < BobDuration)
			{
				m_Offset = Mathf.Lerp(0f, BobAmount, t/BobDuration);
				t += Time.deltaTime;
				// Time advances by the frame delta, but each step waits for the fixed update.
				yield return new WaitForFixedUpdate();
			}
			// make it move back to neutral
			t = 0f;
			while (t < BobDuration)
			{
				m_Offset = Mathf.Lerp(BobAmount, 0f, t/BobDuration);
				t += Time.deltaTime;
				yield return new WaitForFixedUpdate();
			}
			// Sets the offset exactly to neutral, since the last loop step stops short of 0.
			m_Offset = 0f;
		}
	}
}
