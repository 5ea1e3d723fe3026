/*
 * Acts either as a slot that counts tagged blocks entering and leaving its trigger in
 * ChallengeManager.blocksPlaced, or as an indicator that turns yellow once that count reaches
 * myNumber.
 */
using UnityEngine;

public class ChallengeBlock : MonoBehaviour {
	
	ChallengeManager manager;
	public bool isIndicator;
	public int	myNumber;

	void Start () 
	{
		manager = GameObject.Find ("Manager").GetComponent<ChallengeManager> ();
	}
	
	void Update () 
	{
		if(isIndicator)
		{
			// With myNumber 3, the indicator lights at three placed blocks and goes white again if
			// one is removed.
			if(manager.blocksPlaced >= myNumber)
			{
				this.gameObject.GetComponent<Renderer>().material.color = Color.yellow;
			}
			else
			{
				this.gameObject.GetComponent<Renderer>().material.color = Color.white;
			}
		}
	}

	void OnTriggerEnter (Collider other)
	{
		if(!isIndicator && other.gameObject.tag == "Destructible&Dragable")
		{
			manager.blocksPlaced = manager.blocksPlaced + 1;
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if(!isIndicator && other.gameObject.tag == "Destructible&Dragable")
		{
			manager.blocksPlaced = manager.blocksPlaced - 1;
		}
	}
}
