/*
 * Runs the main menu: button handlers fire Animator triggers to switch panels, load scenes, and
 * handle GameJolt sign-in, sign-out and trophies. On start it fetches a yes/no flag from
 * canViewUrl, and only on yes does it load the news text into the label. Sign-in and sign-out
 * record PlayerPrefs PlayerLoggedIn, which the trophy code checks before unlocking.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using GameJolt.API;
using GameJolt.API.Core;
using GameJolt.UI;

[RequireComponent(typeof(Animator))]

[AddComponentMenu("Animator")]

public class Menu : MonoBehaviour {

    private Animator anim;
    private Text news;
    public GameObject newsObject;
    private WWW www;
    public string newsUrl = "http://news.example/boombox/news.html";
    public string canViewUrl = "http://news.example/boombox/canview.html";

    void Awake()
    {
        anim = gameObject.GetComponent<Animator>();
        news = newsObject.GetComponent<Text>();
        // Placeholder shown until the fetch in Start replaces it.
        news.text = "Loading News..";
    }

    // Use this for initialization
    IEnumerator Start() {
		
	   WWW www = new WWW(canViewUrl);
        yield return www;
        print("Can view news: " + www.text);
        // Only an exact yes loads the news; a reply other than yes, no, null or empty leaves the
        // placeholder showing.
        if (www.text == "yes")
        {
            StartCoroutine(SecondStart());
        }else if(www.text == "no" || www.text == "null" || www.text == string.Empty){
            news.text = "Unable to load news!";
        }
	}

    IEnumerator SecondStart()
    {
        WWW www = new WWW(newsUrl);
        yield return www;
        print(www.text);
        news.text = www.text;
        yield return new WaitForSeconds(3);
	
	news.text = www.text;
	
	if(news.text != www.text || news.text == string.Empty){
	    news.text = "Unable to load news!";
	}
    }

    // Update is called once per frame
    void Update() {
	   
    }
	
	public void SingleplayerMenu () {
	    anim.SetTrigger("Singleplayer");
	}
	
	public void OptionsMenu () {
	    anim.SetTrigger("Options");
	}
	
	public void MultiplayerMenu () {
		anim.SetTrigger("Multiplayer");
	}
	
	public void ExitGame () {
		Application.Quit();
	}

    public void StartSingleplayer()
    {
        Application.LoadLevel("EnterTheBox");
    }

    public void MainMenu(){
        anim.SetTrigger("Main");
    }

    public void Gamejolt(){
	// Opens the same Multiplayer panel as MultiplayerMenu.
	anim.SetTrigger("Multiplayer");
    }

    public void GamejoltLogin()
    {
	    MonoSingleton<GameJolt.UI.Manager>.Instance.ShowSignIn(delegate(bool success) 
		{
			if ( success )
			{
				Debug.Log("The user signed in!");
				PlayerPrefs.SetInt("PlayerLoggedIn", 1);
			}
			else
			{
				Debug.Log("The user failed to signed in or closed the window :(");
			}
		});
   }

    public void GamejoltSignout()
    {
		// Sign-out runs, and clears the flag, only when a user is signed in.
		if (MonoSingleton<GameJolt.API.Manager>.Instance.CurrentUser != null)
		{
			MonoSingleton<GameJolt.API.Manager>.Instance.CurrentUser.SignOut();
			PlayerPrefs.SetInt("PlayerLoggedIn", 0);
		}
    }

    public void GamejoltTrophies()
    {
		MonoSingleton<GameJolt.UI.Manager>.Instance.ShowTrophies();
    }
}
