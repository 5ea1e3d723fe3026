/*
 * Loads the saved music and SFX volumes into two sliders on awake and writes the slider values
 * back to PlayerPrefs every frame. The other buttons return to the menu or pick a quality level.
 */
using UnityEngine;

public class Options : MonoBehaviour {
    public GameObject[] slider;
    
	void Awake(){
	 slider[0].GetComponent<UnityEngine.UI.Slider>().value = PlayerPrefs.GetFloat("MusicVolume");
	 slider[1].GetComponent<UnityEngine.UI.Slider>().value = PlayerPrefs.GetFloat("SFXVolume");
	}
	
	void Update(){
	 PlayerPrefs.SetFloat("MusicVolume", slider[0].GetComponent<UnityEngine.UI.Slider>().value);
	 PlayerPrefs.SetFloat("SFXVolume", slider[1].GetComponent<UnityEngine.UI.Slider>().value);
	}
	
    public void MainMenu(){
     Application.LoadLevel("Menu");
    }
    
    public void Low(){
     // The number is an index into the project's quality levels; true also applies the changes
     // that are costly to switch.
     QualitySettings.SetQualityLevel(0, true);
    }
    
    public void Normal(){
     QualitySettings.SetQualityLevel(2, true);
    }
    
    public void High(){
     QualitySettings.SetQualityLevel(5, true);
    }
}
