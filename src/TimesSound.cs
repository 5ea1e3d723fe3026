/*
 * Waits waitTime, plays this object's AudioSource, waits the clip's length, and then loads the
 * scene named "Scene". The AudioSource must have a clip.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TimesSound : MonoBehaviour {
    public float waitTime;

    IEnumerator Start () {
        yield return new WaitForSeconds(waitTime);
        gameObject.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(gameObject.GetComponent<AudioSource>().clip.length);
        Application.LoadLevel("Scene");

    }
}
