/*
 * Editor helper that collects every descendant of the given objects into one shared list and
 * searches it for sprites, fonts, widgets, labels or event triggers, keeping each result list in
 * its own field. Several methods then edit those results in bulk: fonts, depths, and the labels of
 * the group chosen by index. Each search refills the shared list first, so results always reflect
 * the objects passed to the latest call. Context menu items reset saved player data and clear the
 * locked rooms.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class LabelGroupByFont {						
		public List<UILabel> labelList = new List<UILabel>();		
}
public class DummyScript : MonoBehaviour {
	
	public enum CompType {
		mLabel,
		mWidget
	}		
	
	public List<UILabel> _labels = new List<UILabel>();		
	public List<UIWidget> widgets = new List<UIWidget>();
	public List<UIPanel> panels = new List<UIPanel>();
	public List<LabelGroupByFont> labelGroups = new List<LabelGroupByFont>();
	public List<UISprite> missingOldSprites = new List<UISprite>();
	public string replaceSpriteName = string.Empty;

	public UIFont _font;
	public UIAtlas atlas;
	public int newDepth;

	public int _fontsize;
	/// <summary>
	/// Shared by every search and refilled by GetChildList on each call.
	/// </summary>
	private List<GameObject> childsOfGameobject = new List<GameObject>();
		
	public CompType compType;
    [SerializeField]
    int mCount;
	[SerializeField]
    int totalChild;
	public int index;
	public List<int> distinctFontSize;
	public List<UISprite> missingSprites;
	public List<UISprite> spritesFound;
	
    public string spriteName;
	
	/// <summary>
	/// Collects only the descendants of each given object, not the objects themselves, and records
	/// their count in totalChild.
	/// </summary>
	public void GetChildList(GameObject[] objs) {
		childsOfGameobject.Clear();
		foreach (GameObject g in objs) {		
			GetAllChilds(g);
		}
		this.totalChild = childsOfGameobject.Count;
	}

	public void FindMissingSprites(GameObject[] objs) {
		GetChildList(objs);
		UISprite sprite = null;
		missingSprites = new List<UISprite>();
		foreach (GameObject g in childsOfGameobject) {			
			sprite = g.GetComponent<UISprite>();			
			// Keeps sprites whose atlas lookup returns null, skipping those already listed in
			// missingOldSprites and any duplicates.
			if (sprite != null && !missingOldSprites.Contains(sprite) && !missingSprites.Contains(sprite) && sprite.GetAtlasSprite() == null) {				
				missingSprites.Add(sprite);
			}
		}
	}

    public void SearchSprite(GameObject[] objs) {		
		GetChildList(objs);
		UISprite sprite = null;
		spritesFound = new List<UISprite>();
		foreach (GameObject g in childsOfGameobject) {						
			sprite = g.GetComponent<UISprite>();			
            if (sprite != null && !spritesFound.Contains(sprite) && sprite.spriteName == spriteName) {				                    
                spritesFound.Add(sprite);                               
                // With replaceSpriteName set, each matching sprite is renamed while it is found.
                if (!string.IsNullOrEmpty(replaceSpriteName)) {
                    sprite.spriteName = replaceSpriteName;
                }
            }                        
		}
        // Clearing the replacement name means the next SearchSprite only searches unless a new
        // name is entered.
        replaceSpriteName = string.Empty;
	}

	public void SearchFont(GameObject[] objs) {						
		GetChildList(objs);
		UILabel label = null;
		_labels = new List<UILabel>();
		foreach (GameObject g in childsOfGameobject) {						
			label = g.GetComponent<UILabel>();			
			// Lists the labels whose bitmap font is _font, so SetFont can later reassign that same
			// list.
			if (label != null && !_labels.Contains(label) && label.bitmapFont == _font) {
				_labels.Add(label);
			}
		}
	}
                		
	public void GetComp(GameObject[] objs) {		
		UILabel label = null;
		UIWidget widget = null;
        UIPanel panel = null;

		widgets.Clear();
		_labels.Clear();
		distinctFontSize.Clear();		
		labelGroups.Clear();
		
		try {
			GetChildList(objs);
			switch (compType) {
				case CompType.mLabel: {
						foreach (GameObject g in childsOfGameobject) {							
							label = g.GetComponent<UILabel>();							
							// In label mode, only labels with no bitmap font are collected.
							if (!_labels.Contains(label) && label != null && label.bitmapFont == null) {
								_labels.Add(label);
							}							
						}						
						break;
					}
				case CompType.mWidget: {
						foreach (GameObject g in childsOfGameobject) {
							widget = g.GetComponent<UIWidget>();
							if (!widgets.Contains(widget) && widget != null) {
								widgets.Add(widget);
							}                           
						}						                      
						break;
					}
				default:
					break;
			}
		} catch {
			Console.WriteLine(string.Format("NO Labels Found"));    		
		}
	}
	[ContextMenu("Change Depth")]
	public void ChangeDepth() {
		foreach (UIWidget widget in widgets) {
			// Adds newDepth instead of setting it: depth 5 with newDepth 10 becomes 15, and
			// running it twice makes 25.
			widget.depth += newDepth;
		}
	}
    
	/// <summary>
	/// Each child is added after all of its own descendants, so the list ends with the direct
	/// children of the searched object.
	/// </summary>
	private List<GameObject> GetAllChilds(GameObject transformForSearch) {
		List<GameObject> tmpList = new List<GameObject>();
		foreach (Transform child in transformForSearch.transform) {			
			GetAllChilds(child.gameObject);
			childsOfGameobject.Add(child.gameObject);
		}
		return tmpList;
	}

	public void SetFont() {
		foreach (UILabel label in _labels) {
			label.bitmapFont = _font;
		}
	}	

	public void SetFontSize() {
		// index must be a valid position in labelGroups; SetFontSize, RemoveEffects, FillLabel and
		// ClearLabel all act on that one group.
		foreach (UILabel label in labelGroups[index].labelList)
		{
			label.fontSize = _fontsize;
		}
	}

	public void RemoveEffects() {
		foreach (UILabel label in labelGroups[index].labelList) {
			label.effectStyle = UILabel.Effect.None;
			label.color = Color.black;
		}
	}

	public void FillLabel() {
		foreach (UILabel label in labelGroups[index].labelList) {
			// The upper bound of the integer Random.Range is exclusive, so labels get 1 to 75.
			label.text = UnityEngine.Random.Range(1, 76).ToString();
		}
	}
	
	public void ClearLabel() {
		foreach (UILabel label in labelGroups[index].labelList) {
			label.text = string.Empty;
		}
	}

	public List<UIEventTrigger> compList = new List<UIEventTrigger>();
	public void FindComponent(GameObject[] objs) {		
		compList.Clear();
		GetChildList(objs);
		UIEventTrigger etrigger;
		foreach (GameObject g in childsOfGameobject) {					
			etrigger = g.GetComponent<UIEventTrigger>();			            
			if (etrigger != null) {
				compList.Add(etrigger);
			}
		}
	}

	public void GetTextureCoord2(UITexture tex) {
		Vector3 relHitPoint = tex.transform.InverseTransformPoint(UICamera.lastHit.point);
		Vector2 textureCoords;
		// Divides the hit point, taken in the texture's local space, by its size: an x of 50 on a
		// 200-wide texture gives 0.25.
		textureCoords.x = relHitPoint.x / (float)tex.width;
		textureCoords.y = relHitPoint.y / (float)tex.height;
		Debug.Log(textureCoords);
	}

	[ContextMenu("ResetTickets")]
	public void ResetTickets() {
		FenlaDex.PlayerSession.resetValues();
	}

	[ContextMenu("PlayerPrefsDeleteAll")]
	public void PlayerPrefsDeleteAll() {
		MyPrefs.DeleteAll();
	}

    [ContextMenu("UnLock All Rooms")]
    public void UnLockAllRooms() {        
        ObjManager.LockedRoomsList.Clear();
    }

}
