/*
 * Produces a vertical offset that ramps from zero to BobAmount over BobDuration seconds, then back
 * to zero over the same time. Callers run DoBobCycle as a coroutine and read Offset each frame.
 */
using System;
using System.Collections;
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    [Serializable]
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


        public IEnumerator DoBobCycle()
        {
            // make the camera move down slightly
            float t = 0f;
            // Each step waits for a fixed update but advances t by Time.deltaTime. t/BobDuration
            // runs from 0 to just under 1.
            while (t < BobDuration)
            {
                m_Offset = Mathf.Lerp(0f, BobAmount, t/BobDuration);
                t += Time.deltaTime;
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
            // Snaps to exactly zero, because the last lerp step ends just short of neutral.
            m_Offset = 0f;
        }
    }
}
