/*
 * Gives mouse-over feedback on this object's renderer: plain objects swap between hoverTex and
 * mainTex, and buttons are tinted green and back to white. OnMouseEnter and OnMouseExit need a
 * collider.
 */
using UnityEngine;

public class TextureHover : MonoBehaviour {
    public Texture hoverTex;
    public Texture mainTex;
    public bool isButton;

    void Start () {
    }

    void OnMouseEnter () {
        if (isButton == false) {
            gameObject.GetComponent<Renderer>().material.mainTexture = hoverTex;
        } else {
            gameObject.GetComponent<Renderer>().material.color = Color.green;
        }
    }

    void OnMouseExit () {
        if (isButton == false) {
            gameObject.GetComponent<Renderer>().material.mainTexture = mainTex;
        } else {
            gameObject.GetComponent<Renderer>().material.color = Color.white;
        }
    }
}
