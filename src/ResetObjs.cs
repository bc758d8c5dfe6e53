/*
 * Snapshots the local position, scale, active state and a text tag of game objects so they can
 * later be put back, singly, by tag or after a delay. The two static lists run in parallel and are
 * shared by every method. Each reset restores the saved values and then drops the entry, so an
 * object must be added again before it can be reset again. Delayed resets run as coroutines
 * started through ScreenHandler.instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResetObjs {

	/// <summary>
	/// Index i in objInfoList describes the object at index i in objList, so every add and remove
	/// changes both lists together.
	/// </summary>
	public static List<ObjInfo> objInfoList = new List<ObjInfo>();
	public static List<GameObject> objList = new List<GameObject>();


	public static void Add(GameObject obj)
	{
		Add(obj, string.Empty);
	}

	/// <summary>
	/// A new object whose local scale is zero is not registered at all. Adding an object that is
	/// already registered keeps its first position and scale but replaces the saved tag and active
	/// flag.
	/// </summary>
	public static void Add(GameObject obj, string tag){
		if( !objList.Contains(obj) ) {
			if( obj.transform.localScale == Vector3.zero ) return ;
			
			ObjInfo data = new ObjInfo();
			data.objName = obj.name;
			data.xPos = obj.transform.localPosition.x;
			data.yPos = obj.transform.localPosition.y;
			data.xScale = obj.transform.localScale.x;
			data.yScale = obj.transform.localScale.y;
			data.isActive = obj.activeSelf;
			data.custom = tag;
			
			objInfoList.Add(data);
			objList.Add(obj);
		} else {
			int i = objList.FindIndex( t => t == obj );
			objInfoList[i].custom = tag;
			objInfoList[i].isActive = obj.activeSelf;

		}
		
	}

	/// <summary>
	/// Through Add(obj), this overload sets the tag to empty, even for an object already registered
	/// under another tag.
	/// </summary>
	public static void Add(GameObject obj, float resetTime){
		ResetObjs.Add(obj);
		Reset(obj, resetTime);
	}
	
	
	public static void Reset(GameObject obj){
		if( obj != null && objList.Contains(obj) ) {
			int i = objList.FindIndex( t => t == obj );
			obj.transform.localPosition = new Vector3(objInfoList[i].xPos, objInfoList[i].yPos, 0);
			// Only x and y are saved, so z is rebuilt: equal scales (2,2) give (2,2,2), while
			// (2,3) gives (2,3,1). Position z always becomes 0.
			obj.transform.localScale = new Vector3(objInfoList[i].xScale, objInfoList[i].yScale, objInfoList[i].xScale == objInfoList[i].yScale ? objInfoList[i].xScale : 1);
			objInfoList.Remove(objInfoList[i]);
			objList.Remove(objList[i]);
		}
	}
	
	public static void FullReset(GameObject obj){
		if( obj != null && objList.Contains(obj) ) {
			int i = objList.FindIndex( t => t == obj );
			obj.SetActive(objInfoList[i].isActive);
			obj.transform.localPosition = new Vector3(objInfoList[i].xPos, objInfoList[i].yPos, 0);
			obj.transform.localScale = new Vector3(objInfoList[i].xScale, objInfoList[i].yScale, objInfoList[i].xScale == objInfoList[i].yScale ? objInfoList[i].xScale : 1);
			objInfoList.Remove(objInfoList[i]);
			objList.Remove(objList[i]);
		}
	}
	
	public static void FullReset(string tag){
		while( objInfoList.Exists( t => t.custom == tag ) ){
			int i = objInfoList.FindIndex( t => t.custom == tag );
			GameObject obj = objList[i];
			// Reset(obj) ignores a null object, so an entry whose object is gone must be removed
			// here, or the loop would find it again forever.
			if( obj == null ) { objInfoList.RemoveAt(i); objList.RemoveAt(i); continue; }
			FullReset(obj);
		}
	}
	
	public static void Reset(string tag){
		while( objInfoList.Exists( t => t.custom == tag ) ){
			int i = objInfoList.FindIndex( t => t.custom == tag );
			GameObject obj = objList[i];
			if( obj == null ) { objInfoList.RemoveAt(i); objList.RemoveAt(i); continue; }
			Reset(obj);
		}
	}

	public static void Reset(string tag, bool resetTween){
		while( objInfoList.Exists( t => t.custom == tag ) ){
			int i = objInfoList.FindIndex( t => t.custom == tag );
			GameObject obj = objList[i];
			if( obj == null ) { objInfoList.RemoveAt(i); objList.RemoveAt(i); continue; }
			if( resetTween ) {
				UITweener[] twList = obj.GetComponents<UITweener>();
				if( twList.Length > 0 ) {
					foreach( UITweener tw in twList ) tw.enabled = false;
				}
			}
			Reset(obj);
		}
	}

	public static void Reset(string tag, float waitTime){
		// Only the first entry with this tag is scheduled.
		int i = objInfoList.FindIndex( t => t.custom == tag );
		if( i < 0 ) return ;
		GameObject obj = objList[i];
		Reset(obj, waitTime);
	}
	
	public static void Reset(GameObject obj, float waitTime){
		ScreenHandler.instance.StartMyCoroutine(WaitandResetRoutine(obj, waitTime));
	}
	
	/// <summary>
	/// If the entry was already reset or removed when the wait ends, Reset finds nothing and
	/// changes nothing.
	/// </summary>
	static IEnumerator WaitandResetRoutine(GameObject obj, float waitTime){
		yield return new WaitForSeconds(waitTime);
		Reset(obj);
	}
}
