/*
 * On start, keeps the screen awake. When the camera aspect exceeds 1.78, it widens each listed
 * sprite and texture and derives its height from the new width.
 */
using UnityEngine;
using System.Collections.Generic;

public class myStretch : MonoBehaviour {
	public List<UISprite> sprites;
	public List<UITexture> tex;
	
	// Use this for initialization
	void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		float ratio = GetComponent<Camera>().aspect;
		float tempRatio;
		
		if(ratio > 1.78f){
			foreach(UISprite ele in sprites){
				tempRatio = (float)ele.width/(float)ele.height;
				// E.g. 200×100 at aspect 2.0: the width becomes 400/1.77 → 225 and the height
				// becomes 225/1.77 → 127.
				ele.width = (int)((tempRatio * ele.height * ratio)/1.77f);
				ele.height = (int)(ele.width/1.77f);
			}
			
			foreach(UITexture ele in tex){
				tempRatio = (float)ele.width/(float)ele.height;
				ele.width = (int)((tempRatio * ele.height * ratio)/1.77f);
				ele.height = (int)(ele.width/1.77f);
			}

		}
	}
}
