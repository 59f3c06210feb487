/*
 * Each click on the change button activates the next object in Players and deactivates the rest,
 * starting from the first.
 */
using UnityEngine;

public class ChangeCharactor : MonoBehaviour {
	public GameObject[] Players;
	public GameObject changePlayerButton;
	public int playerIndex;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(changePlayerButton).onClick += Clicked;
		// Only the first player is left active, so Players needs at least one element.
		for(int i=0;i<Players.Length;i++)
			Players[i].SetActive(false);
		Players[0].SetActive(true);
		playerIndex = 0;
	}
	void Clicked(GameObject Go){
		if(Go.name == changePlayerButton.name){
			// The index wraps from 3 back to 0, so with four players the clicks go 0, 1, 2, 3, 0.
			if(playerIndex == 3){
				playerIndex = 0;
				for(int i= 0;i<Players.Length;i++){
					if(playerIndex == i)
						Players[i].SetActive(true);
					else
						Players[i].SetActive(false);
				}
			}
			else{
				playerIndex++;
				for(int i= 0;i<Players.Length;i++){
					if(playerIndex == i)
						Players[i].SetActive(true);
					else
						Players[i].SetActive(false);
				}
			}
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
