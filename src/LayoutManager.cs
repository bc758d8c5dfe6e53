using UnityEngine;
using System.Linq;
using System.Collections.Generic;

/// <summary>
/// LayoutManager scripts used for saving and loading widgets
/// The storage is done on the basis of aspect ratio
/// </summary>
public class LayoutManager : MonoBehaviour {
	/// <summary>
	/// The current instance of LayoutManager
	/// </summary>
	public static LayoutManager instance;

	// if true widgets are saved(e.g. background widgets) and should be checked only if required
	[Header("Check to Store height and width of widget")]
	public bool saveWidgetInfo;

	// game camera with right orientation
	[Space(10)]
	public Camera cam;

	// Proxy to save widgets
	// Only for internal testing
	[Space(10)]
	public bool save;

	// true if the device is a tablet
	public bool _isTablet;

	// soft buttons bar height reported by the native plugin
	private int result;

	// screen height reported by the native plugin
	private int height;

	// screen width reported by the native plugin
	private int width;

    [HideInInspector]
    public List<GameObject> objList = new List<GameObject>();

	// list of dialogs
	public List<GameObject> dialogList = new List<GameObject>();

	// the objects to alter after they are saved
	public List<string> objnames = new List<string>();

	// list of all widgets to alter on SaveLayout()
	[Space(10)]
	public List<ObjInfo> objInfoList = new List<ObjInfo>();

	// determines the key(i.e. aspect ratio) with which every widget is saved and loaded
	[Space(10)]
	public string key = string.Empty;

	// all the aspect ratios at which widgets are stored
	[HideInInspector]
	public List<string> savedLayouts = new List<string>();

	/// <summary>
	/// Awake this instance saves the current instance 
	/// and retrives a key @ basis of aspect ratio 
	/// so that proper layout comes up
	/// </summary>
	void Awake() {
		// save the current instance
		instance = this;

		// aspect ratio must be stored...
		float ratio = 0;

		// initialize the aspect ratio
		ratio = GetAspectRatio();

		// if the reported width exceeds the screen width, use the camera aspect instead
		if(width > Screen.width) {
			ratio = cam.aspect;
		}

		// tablets - aspect ratio from 1.75, 1.7, 1.55 and 1.3 upwards
		if(IsTablet() == true) {
			if(ratio >= 1.75f) {
				key = "ScreenRatioTab1.777"; 
			}
			else if(ratio >= 1.7f) {
				key = "ScreenRatioTab1.709";
			}
			else if(ratio >= 1.55f) {
				key = "ScreenRatioTab1.600";
			}
			else if(ratio >= 1.3){
				key = "ScreenRatioTab1.333";
			}
		}
		// phone mobile - aspect ratio from 1.7, 1.65, 1.5 and 1.4 upwards
		else { 
			if(ratio >= 1.7f) {
				key = "ScreenRatioMobile1.779";
			}
			else if(ratio >= 1.65f){
				key = "ScreenRatioMobile1.666";
			}
			else if(ratio >= 1.5f) {
				key = "ScreenRatioMobile1.600";
			} 
			else if(ratio >= 1.4f) {
				key = "ScreenRatioMobile1.500";
			}
		}
		LoadLayout(); // load the layout as per the keys
	}

	/// <summary>
	/// Determines whether the device is tablet
	/// </summary>
	/// <returns><c>true</c> if this instance is tablet; otherwise, <c>false</c>.</returns>
	public bool IsTablet() {
		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {

			float width = Screen.width / Screen.dpi;
			float height = Screen.height / Screen.dpi;
			double totalInches = Mathf.Sqrt((Mathf.Pow(width, 2)) + (Mathf.Pow(height, 2)));

			// mark sure that min screen size is atleast 6" for tablet.
			if (totalInches >= 6)
			{
				_isTablet = true;
			}
			else
			{
				_isTablet = false;
			}
		}
		return _isTablet;
	}

	/// <summary>
	/// Initializes and Gets the aspect ratio
	/// </summary>
	/// <returns>aspect ratio</returns>
	public float GetAspectRatio() {
		// the soft-bar plugin is Android's alone; elsewhere the camera gives the ratio
		if(Application.platform != RuntimePlatform.Android) {
			return cam.aspect;
		}
		AndroidJavaClass UnityPlayerClass = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = UnityPlayerClass.GetStatic <AndroidJavaObject> ("currentActivity");
		AndroidJavaClass pluginClass = new AndroidJavaClass ("com.example.softbar.UnityPlay");
		result = pluginClass.CallStatic <int> ("getSoftbuttonsbarHeight", activity);
		width = pluginClass.CallStatic <int> ("GetWidth");
		height = pluginClass.CallStatic <int> ("GetHeight");
		if(height == 0 || width == 0) {
			return cam.aspect;
		}
		return (float)width / (float)height;
	}

	/// <summary>
	/// Saves the layout.
	/// </summary>
	public void SaveLayout() {
		UIWidget widget = null; // to temporarily store UIWidget component
		objList.RemoveAll(t => t == null); // remove not true widgets
		objList = objList.OrderBy(t => t.transform.name).ToList(); // sort all objects in the objList

		// update layout only if new widget is added in the game object list
		if(objnames.Count < objList.Count) {
			List<GameObject> templist = new List<GameObject>();

			// extract all the objects which have specially been added to the list
			// therefore the list count will not be equal
			templist = objList.Where(t => !objnames.Contains(t.name)).ToList();

			// resave the widgets after the newly added widgets 
			foreach(string str in savedLayouts) {
				// clear the currently saved widget list
				objInfoList.Clear();

				// reload the widget info from stored aspect ratio
				objInfoList.AddRange(MyPrefs.Load<List<ObjInfo>>(str, true));

				// add the newly added widgets manually
				foreach(GameObject objname in templist) {
					objInfoList.Add(new ObjInfo {objName = objname.name});
				}

				// sort the list
				objInfoList = objInfoList.OrderBy(t => t.objName).ToList();

				// resave the list
				MyPrefs.Save<List<ObjInfo>>(objInfoList, str, true);
			}
		}

		objInfoList.Clear(); // clear all objects 
		objnames.Clear(); // clear all objects
		ObjInfo objInfo; // temporary variableS


		// add all new objects to the list
		foreach(GameObject go in objList) {
            objnames.Add(go.transform.name); // track all objects
			objInfo = new ObjInfo(); // create new object
			objInfo.isChanged = true; // it has changed
			objInfo.objName = go.transform.name; // object name
			objInfo.xPos = go.transform.localPosition.x; // keep x local pos info
			objInfo.yPos = go.transform.localPosition.y; // keep y local pos info
			objInfo.xScale = go.transform.localScale.x; // keep x local scale info
			objInfo.yScale = go.transform.localScale.y; // keep y local scale info
			objInfo.isActive = go.activeSelf; // store the activeself state

			// if the widget has to be stored
			if(saveWidgetInfo) {
				widget = go.GetComponent<UIWidget>(); // get the widget component
				
				// if widget exists
				if(widget != null) {
					objInfo.height = widget.height; // keep height info
					objInfo.width = widget.width; // keep width info
					objInfo.isWidget = true; // it is widget
				}

				// store if not a widget
				else {
					objInfo.isWidget = false; // it is not widget
				}
			}
			objInfoList.Add(objInfo); // add all the info to the list
		}

		// save it on the basis of aspect ratio
		MyPrefs.Save(objInfoList, key, true);
	}

	/// <summary>
	/// Loads the layout.
	/// </summary>
	public void LoadLayout() {
		UIWidget widget = null; // to hold temporary UIWidget
		objInfoList.Clear(); // clear all the info
		objInfoList.AddRange(MyPrefs.Load<List<ObjInfo>>(key, true)); // load data
		int i = 0; // set increment counter


		// re-initialize all loaded objects
		foreach(ObjInfo obj in objInfoList) {
			if(objList[i].transform.name == obj.objName && obj.isChanged) {
				objList[i].transform.localPosition = new Vector3(obj.xPos, obj.yPos, 0); // initialize local position

				// here is the catch..
				// if x position and y position are not equal then only make z value to 1
				// this is done to keep right widths of UISprites.
				objList[i].transform.localScale = new Vector3(obj.xScale, obj.yScale, obj.xScale == obj.yScale ? obj.xScale : 1); // initialize local scale
				objList[i].SetActive(obj.isActive); // set active or inactive only _if isChanged is set to 1

				if(obj.isWidget) {
					widget = objList[i].GetComponent<UIWidget>(); // get reference to widget
					widget.height = obj.height; // set the height
					widget.width = obj.width; // set the width
				}
			}
			i++;
        }
		Invoke("SetAllDialogs", 0.1f); // initialize dialogs
	}

    /// <summary>
    /// Updates the layout info if some new objects are added to the object list
    /// </summary>
	public void UpdateLayoutInfo() {
		// there must be some items in the saved list, else this function should not work
		if(objnames.Count > 0 && savedLayouts.Count > 0) {
			int index = 0; // track index of the desired items
			List<int> getIndex = new List<int>(); // store index of the desired non equal items
			List<int> removeIndex = new List<int>(); // store index of the removed items

			// track all changed items
			foreach(GameObject go in objList) {
                if (go == null)
                {
                    removeIndex.Add(index);
                    index++;
                    continue;
                }

				if(index >= objnames.Count)
					break;

				// if names dont match, track that index
				if(go.name != objnames[index]) {
					getIndex.Add(index);
				}
				index++;
			}

			// remove from the back so that the remaining indices stay valid
			removeIndex.Reverse();

			foreach(string str in savedLayouts) {
				objInfoList.Clear();
				objInfoList.AddRange(MyPrefs.Load<List<ObjInfo>>(str, true));

				// rename obj names which dont match
				foreach(int curIndex in getIndex) {
					objInfoList[curIndex].objName = objList[curIndex].name;
					objnames[curIndex] = objList[curIndex].name;
				}

				// remove obj names which are null
				foreach(int curIndex in removeIndex) {
					objInfoList.RemoveAt(curIndex);
				}

				// sort all objects
				objInfoList = objInfoList.OrderBy(t => t.objName).ToList();
				MyPrefs.Save<List<ObjInfo>>(objInfoList, str, true); // resave the widletts
			}
			foreach(int curIndex in removeIndex) {
				objList.RemoveAt(curIndex);
				objnames.RemoveAt(curIndex);
			}

			// if you have to sort, sort the lists
			if(getIndex.Count > 0 || removeIndex.Count > 0) {
				objList = objList.OrderBy(t => t.name).ToList();
				objnames = objnames.OrderBy(t => t).ToList();
			}
		}
	}

	/// <summary>
	/// Initializes the Dialogs to the right sizes
	/// </summary>
	public void SetAllDialogs() {
		foreach(GameObject go in dialogList) {
			go.transform.localPosition = ObjManager.ShopMenu.transform.localPosition;
			go.transform.localScale = ObjManager.ShopMenu.transform.localScale;
		}
		ObjectRefs.instance.gameRewardMenuRefs.gameRewardMenu.transform.localPosition -= new Vector3(0, 45f, 0);
		ObjectRefs.instance.gameRewardMenuRefs.rewardCamera.transform.localPosition += new Vector3(0, 45f, 0);

	}
}
