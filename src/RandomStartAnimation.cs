/*
 * Waits DelayBeforeStart seconds after the object starts, then plays the default clip of its
 * Animation component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomStartAnimation : MonoBehaviour
{
    public float DelayBeforeStart;
    private void Start()
    {
        StartCoroutine(RandomStart());
    }

    IEnumerator RandomStart()
    {
        yield return new WaitForSeconds(DelayBeforeStart);
        // Expects an Animation component on this same GameObject.
        GetComponent<Animation>().Play();
    }
}
