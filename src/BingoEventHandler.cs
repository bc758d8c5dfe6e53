/*
 * After each frame's updates, this raises the shared Defined.ISEVENT flag when any event object is
 * active and no top UI object is, and mirrors the flag into iseventdisplay.
 */
using UnityEngine;
using System.Collections.Generic;
using FenlaDex;

public class BingoEventHandler : MonoBehaviour {

	public List<GameObject> active_event_gameobjects;
	public List<GameObject> TopUIs;
	public bool iseventdisplay;
	// Use this for initialization
	public BingoEventHandler () {
	
	}

	public void LateUpdate(){

		// An empty event list leaves the flag untouched.
		if(active_event_gameobjects.Count > 0){
			if(IsActive(active_event_gameobjects)  && !IsActive(TopUIs)){
				Defined.ISEVENT = true;
			}else{
				Defined.ISEVENT = false;
			}
		}
		iseventdisplay = Defined.ISEVENT;
	}

	public bool  IsActive(List<GameObject> _gameobjects){

		foreach (GameObject g in _gameobjects) {
			if(g.activeInHierarchy){
				return true;
			}

		}
		return false;
	}
}
