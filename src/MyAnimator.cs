using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using Extensions;

/// <summary>
/// My animator: used to create very powerful tween system using MyEditor.
/// </summary>
public class MyAnimator : MonoBehaviour {
	/// <summary>
	/// Animation event:Rrequired to start your animation.
	/// </summary>
	public enum AnimEvent {None, OnEnable, Custom, OnDisable};

	/// <summary>
	/// The tag.
	/// </summary>
	public string tag;

	/// <summary>
	/// The current animation event.
	/// </summary>
	public AnimEvent animEvent;

	/// <summary>
	/// The current index (which one to play first).
	/// </summary>
	public int index;

	/// <summary>
	/// If the item is locked, unused.
	/// </summary>
	public bool isLocked;

	/// <summary>
	/// Gets or sets the tween object info.
	/// </summary>
	/// <value>The tween object info.</value>
	[System.Serializable]
	public class TweenObjInfo {
		/// <summary>
		/// The game object to tween
		/// </summary>
		public GameObject obj;

		/// <summary>
		/// The list of tweens for the particular object
		/// </summary>
		public List<TweenInfo> tweenInfo;

		/// <summary>
		/// The order in which tweening has to happen
		/// </summary>
		public int Order;

		/// <summary>
		/// Same as Order, but it resets its values at particular order(usually done at Order + 1)
		/// </summary>
		public int isResetAtOrder;

		/// <summary>
		/// If alpha has to be changed
		/// </summary>
		public bool changeAlpha = true;

		/// <summary>
		/// If position has to be changed
		/// </summary>
		public bool changePosition = true;

		/// <summary>
		/// If scale has to be changed
		/// </summary>
		public bool changeScale = true;

		/// <summary>
		/// If rotation has to be changed
		/// </summary>
		public bool changeRotation = true;

		/// <summary>
		/// If height has to be changed
		/// </summary>
		public bool changeHeight = true;

		/// <summary>
		/// If width has to be changed
		/// </summary>
		public bool changeWidth = true;

		/// <summary>
		/// If compoment changeX has to be changed
		/// </summary>
		public bool changeX = true;

		/// <summary>
		/// If component changeY has to be changed
		/// </summary>
		public bool changeY = true;
	}

	/// <summary>
	/// Gets or sets the tween info - the actual tween to be played.
	/// </summary>
	/// <value>The tween info.</value>
	[System.Serializable]
	public class TweenInfo {
		/// <summary>
		/// Type of tween
		/// </summary>
		public TweenType tweenType;

		/// <summary>
		/// When to start the tween, Forward or PingPong
		/// </summary>
		public PlayStyle playStyle;

		/// <summary>
		/// How long should it play for
		/// </summary>
		public float playTime = 1;

		/// <summary>
		/// When delay is 0, delay is not created, if delay > 0, tween starts after delay seconds has passed
		/// </summary>
		public float delay;

		/// <summary>
		/// If tween should let know next tween tp start
		/// </summary>
		public bool playNextOnFinished;

		/// <summary>
		/// The from vector 3 - to tween from
		/// </summary>
		public Vector3 from = new Vector3();

		/// <summary>
		/// The to vector 3 - to tween to
		/// </summary>
		public Vector3 to = new Vector3();

		/// <summary>
		/// If we have to tween alpha, from this..
		/// </summary>
		[Range(0, 1)]
		public float fadeFrom;

		/// <summary>
		/// If we have to tween alpha, tween to this value..
		/// </summary>
		[Range(0, 1)]
		public float fadeTo;

		/// <summary>
		/// If its height or width change, start from this point
		/// </summary>
		public float sizeFrom;

		/// <summary>
		/// If its height or width change, end this point
		/// </summary>
		public float sizeTo;

		/// <summary>
		/// Animation curve to define how tween should take place.
		/// </summary>
		public AnimationCurve animCurve = new AnimationCurve(new Keyframe(0,0,0,1), new Keyframe(1,1,1,0));

		/// <summary>
		/// When this event has finished playing, so that another (chained) tween can be played.
		/// </summary>
		public EventDelegate onFinished;
	}

	/// <summary>
	/// The tween object info list: essentially its a list of tweens to play
	/// </summary>
	public List<TweenObjInfo> tweenObjInfo = new List<TweenObjInfo>();

	/// <summary>
	/// The object info list to tween currently
	/// </summary>
	private List<TweenObjInfo> objsToTween = new List<TweenObjInfo>();

	/// <summary>
	/// The objects to reset before performing tween
	/// </summary>
	private List<TweenObjInfo> objsToReset = new List<TweenObjInfo>();

	/// <summary>
	/// The temporary tweens to reset on disable of the object
	/// </summary>
	private List<UITweener> tweensToReset = new List<UITweener>(); 

	/// <summary>
	/// The current list of EventDelegates
	/// </summary>
	private List<EventDelegate> delList = new List<EventDelegate>();

	/// <summary>
	/// The del, the current EventDelegate
	/// </summary>
	private EventDelegate del;

	/// <summary>
	/// The minimum and maximum index; on case of execution, maximum index is always gets executed.
	/// </summary>
	private int minIndex, maxIndex, currentIndex;

	/// <summary>
	/// Resets the object to start tween again. To avoid this errors, do not touch.
	/// </summary>
	public void Reset() {
		minIndex = 0;
		maxIndex = 0;
		currentIndex = 0;
		ResetAllTweens();
		objsToReset.Clear();
		foreach(TweenObjInfo curInfo in tweenObjInfo) {
			ResetObjs.Reset(curInfo.obj);
		}
		if(animEvent == AnimEvent.OnDisable) {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// OnEnable this instance if animEvent = OnEnable
	/// </summary>
	void OnEnable() {
		if(animEvent == AnimEvent.OnEnable) {
			Play();
		}
	}

	/// <summary>
	/// OnDisable this instance does the overall reset if animEvent != Custom.
	/// </summary>
	void OnDisable() {
		if(animEvent != AnimEvent.Custom) {
			Reset();
		}
	}

	/// <summary>
	/// Plays the game objects based on tweenObjInfo.
	/// </summary>
	public void Play() {
		if(tweenObjInfo.Count == 0)
			return;

		// sort the list
		tweenObjInfo = tweenObjInfo.OrderBy(t => t.Order).ToList();
		minIndex = tweenObjInfo.First().Order;
		maxIndex = tweenObjInfo.Last().Order;
		currentIndex = minIndex;
		PlayNext();
	}

	/// <summary>
	/// Plays the next tween info from the beginning
	/// </summary>
	private void PlayNext() {
		// if game object does not  exist or set inactive
		if(!gameObject.activeSelf) {
			return;
		}

		// reset the gameObjects to tween and bring them to right starting position.
		ResetToBeginning();

		// sort the list based upon playing order
		objsToTween = tweenObjInfo.Where(t => t.Order == currentIndex).ToList();

		// set each object from the list objsToTween
		foreach(TweenObjInfo objInfo in objsToTween) {
			// if object exists
			if(objInfo.obj != null) {

				// track all the objects set, on disabling all the objects are set to proper starting position again.
				ResetObjs.Add(objInfo.obj);

				// if tweeninfo exists, enable it only after the first tween has reached its delay time 
				// therefore story board like animation will form from the objects
				if(objInfo.tweenInfo.Count > 0) {
					StartCoroutine(WaitAndEnableObj(objInfo.obj, objInfo.tweenInfo.OrderBy(t => t.delay).Take(1).ToArray()[0].delay));
				} else {
					objInfo.obj.SetActive(true);
				}
				objInfo.obj.SetActive(true);

				// run tween object
				foreach(TweenInfo tweenInfo in objInfo.tweenInfo) {
					delList.Clear();
					
					// execute the onFinished items...
					if(tweenInfo.playStyle == PlayStyle.Forward) {

						if(tweenInfo.onFinished != null) {
							tweenInfo.onFinished.oneShot = true;
							delList.Add(tweenInfo.onFinished);
						}

						if(tweenInfo.playNextOnFinished) {
							del = new EventDelegate(this, "ExecuteOnFinished");
							del.oneShot = true;
							ParamInfo pInfo = new ParamInfo();
							pInfo.Order = objInfo.Order;
							EventDelegate.Parameter p1 = new EventDelegate.Parameter(pInfo, "Order");
							del.parameters.SetValue(p1, 0);
							delList.Add(del);
						}
					}

					tweensToReset.Add(objInfo.obj.SetTween(tweenInfo.tweenType, tweenInfo.playStyle, tweenInfo.playTime, tweenInfo.delay, tweenInfo.from, tweenInfo.to, tweenInfo.sizeFrom, tweenInfo.sizeTo, tweenInfo.fadeFrom, tweenInfo.fadeTo, tweenInfo.animCurve, delList));
				}
			}
		}
	}

	private System.Collections.IEnumerator WaitAndEnableObj(GameObject go, float waitTime) {
		yield return new WaitForSeconds(waitTime);
		if(go != null) {
			go.SetActive(true);
		}
	}

	/// <summary>
	/// Executes the on finished EventDelegate on the basis of Order
	/// </summary>
	private void ExecuteOnFinished(ParamInfo p) {
		if(p.Order != currentIndex || currentIndex == maxIndex) {
			if(currentIndex == maxIndex) {
				Reset();
			}
			return;
		}
		currentIndex = tweenObjInfo.Select(t => t.Order).Where(t => t > currentIndex).First();
		PlayNext();
	}

	/// <summary>
	/// Resets the gameObject to make sure that when reserved for the first time, everything happen proper
	/// </summary>
	private void ResetToBeginning() {
		objsToReset.Clear(); // clear all gameObjects

		UIWidget widget = null;
		objsToReset = tweenObjInfo.Where(t => t.isResetAtOrder == currentIndex).ToList(); // store all the objects to reset based by index

		// reset all the objects
		foreach(TweenObjInfo curTweenObj in objsToReset) {
			foreach(TweenInfo info in curTweenObj.tweenInfo) {
				widget = null;
				if(curTweenObj.obj != null) {
					// track all objects to reset
					ResetObjs.Add(curTweenObj.obj);

					// make sure that position and scale is set.(type = None)
					switch (info.tweenType) {
					case TweenType.None:
						break;
					case TweenType.TweenAlpha:
						if(curTweenObj.changeAlpha) {
							widget = curTweenObj.obj.GetComponent<UIWidget>();
							if(widget != null) {
								widget.alpha = info.fadeFrom;
							}
						}
						break;
					case TweenType.TweenHeight:
						if(curTweenObj.changeHeight) {
							widget = curTweenObj.obj.GetComponent<UIWidget>();
							if(widget != null) {
								widget.height = (int)info.sizeFrom;
							}
						}
						break;
					case TweenType.TweenPosition:
						if(curTweenObj.changePosition) {
							curTweenObj.obj.transform.localPosition = info.from;
						}
						break;
					case TweenType.TweenHop:
						if(curTweenObj.changePosition) {
							curTweenObj.obj.transform.localPosition = info.from;
						}
						break;
					case TweenType.TweenRotation:
						if(curTweenObj.changeRotation) {
							curTweenObj.obj.transform.localRotation = Quaternion.Euler(info.from);
						}
						break;
					case TweenType.TweenScale:
						if(curTweenObj.changeScale) {
							curTweenObj.obj.transform.localScale = info.from;
						}
						break;
					case TweenType.TweenWidth:
						if(curTweenObj.changeWidth) {
							widget = curTweenObj.obj.GetComponent<UIWidget>();
							if(widget != null) {
								widget.width = (int)info.sizeFrom;
							}
						}
						break;
					case TweenType.TweenX:
						if(curTweenObj.changeX) {
							curTweenObj.obj.transform.localScale += Vector3.right * (info.sizeFrom - curTweenObj.obj.transform.localScale.x);
						}
						break;
					case TweenType.TweenY:
						if(curTweenObj.changeY) {
							curTweenObj.obj.transform.localScale += Vector3.up * (info.sizeFrom - curTweenObj.obj.transform.localScale.y);
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Resets all tweens, List of temporary tweens will be reset.
	/// </summary>
	private void ResetAllTweens() {
		foreach(UITweener temp in tweensToReset) {
			if(temp != null) {
				temp.enabled = false;
				temp.onFinished.Clear();
			}
		}
		tweensToReset.Clear();
	}
}
