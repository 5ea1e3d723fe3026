/*
 * After waitTime, loads the scene at build index 1. Because startTitle stays true, Update starts
 * another TitleScreen run on every frame.
 */
using UnityEngine;
using System.Collections;

public class titlescreen : MonoBehaviour {
    bool startTitle;
    public float waitTime;

    void Start () {
        startTitle = true;
    }

    void Update () {
        if (startTitle == true) {
            StartCoroutine("TitleScreen");
        }
    }

    IEnumerator TitleScreen () {
        yield return new WaitForSeconds(waitTime);
        Application.LoadLevel(1);
    }

}
