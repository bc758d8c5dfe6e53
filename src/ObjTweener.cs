/*
 * Moves a ring of widgets through a fixed set of slots, tweening each object to a neighbouring
 * slot's recorded position, scale and colour. Assign TweenObj (which records the count),
 * optionally call SetOrder, then call GetDimensions to snapshot each object's values into parallel
 * arrays indexed by slot. Tweening starts tweens from those arrays and, for rotating styles, calls
 * UpdateArr so each index again names the object heading to that slot. Reveal sets _revealFlag and
 * the next BallMovement consumes and clears it.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class ObjTweener
{
	public GameObject[] _tweenObj;

	public Vector3[] _posArr;

	public Vector3[] _scaleArr;

	public Color[] _colorArr;

	private Vector3[] tempPosArr;

	private Vector3[] tempScaleArr;

	public int[] _depth;

	/// <summary>
	/// Written only by the TweenObj setter; every loop and UpdateArr rely on it.
	/// </summary>
	private int _length;

	private float _duration = 1f;

	/// <summary>
	/// Vertical distance in local units used by the QuickShotStart and QuickShotEnd slides.
	/// </summary>
	public int _offset = 200;

	public bool _revealFlag;

	public Dir _direction;

	public GameObject[] TweenObj
	{
		get
		{
			return _tweenObj;
		}
		set
		{
			_tweenObj = value;
			_length = _tweenObj.Length;
		}
	}

	public float Duration
	{
		get
		{
			return _duration;
		}
		set
		{
			_duration = value;
		}
	}

	public void Tweening(TweenStyle _tweenStyle)
	{
		TweenPosition tweenPosition = null;
		TweenScale tweenScale = null;
		Vector3 localScale = _scaleArr[0];
		Vector3 localPosition = _posArr[0];
		switch (_tweenStyle)
		{
		case TweenStyle.Normal:
		{
			int num = 0;
			// Forward sends object i to slot i+1, wrapping the last to 0; with 4 objects the
			// targets are 1,2,3,0, and Backward gives 3,0,1,2.
			for (int i = 0; i < _length; i++)
			{
				if (_direction == Dir.Forward)
				{
					if (i < _length - 1)
					{
						num = i + 1;
					}
					else
					{
						num = 0;
					}
				}
				else if (_direction == Dir.Backward)
				{
					if (i > 0)
					{
						num = i - 1;
					}
					else
					{
						num = _length - 1;
					}
				}
				tweenPosition = TweenPosition.Begin(_tweenObj[i], _duration, _posArr[num]);
				tweenScale = TweenScale.Begin(_tweenObj[i], _duration, _scaleArr[num]);
				TweenColor tweenColor = TweenColor.Begin(_tweenObj[i], _duration, _colorArr[num]);
			}
			// Rotating the array to match keeps index i pointing at the object that now occupies
			// slot i.
			UpdateArr();
			break;
		}
		case TweenStyle.BallMovement:
			// The last object jumps to slot 0 and grows from zero, the second-to-last shrinks
			// away, and the rest shift one slot forward.
			_tweenObj[_length - 1].transform.localPosition = _posArr[0];
			if (_revealFlag)
			{
				// After a Reveal, slot 0 becomes slot 2 reflected away from slot 3: x2=100, x3=150
				// gives x=50. This needs at least 4 slots.
				_posArr[0] = new Vector3(2f * _posArr[2].x - _posArr[3].x, _posArr[2].y, _posArr[2].z);
				_scaleArr[0] = _scaleArr[1];
			}
			tweenScale = TweenScale.Begin(_tweenObj[_length - 1], _duration, _scaleArr[0]);
			if (NumberDisplay.instance.CellCount != 1)
			{
				tweenScale.delay = 0.1f;
			}
			tweenScale.from = Vector3.zero;
			tweenScale = TweenScale.Begin(_tweenObj[_length - 2], _duration, Vector3.zero);
			tweenScale.from = _scaleArr[_length - 2];
			for (int j = 0; j < _length - 2; j++)
			{
				tweenPosition = TweenPosition.Begin(_tweenObj[j], _duration, _posArr[j + 1]);
				tweenPosition.from = _posArr[j];
				tweenScale = TweenScale.Begin(_tweenObj[j], _duration, _scaleArr[j + 1]);
				tweenScale.from = _scaleArr[j];
			}
			UpdateArr();
			// Puts back the slot 0 values saved on entry, so the substitute slot serves a single
			// call.
			if (_revealFlag)
			{
				_scaleArr[0] = localScale;
				_posArr[0] = localPosition;
				_revealFlag = false;
			}
			break;
		case TweenStyle.QuickShotStart:
		{
			for (int k = 0; k < _length; k++)
			{
				tweenPosition = TweenPosition.Begin(_tweenObj[k], _duration, _posArr[k]);
				// With _offset 200 and slot y 0, the object drops from y 200 to y 0.
				tweenPosition.from = _posArr[k] + Vector3.up * _offset;
			}
			break;
		}
		case TweenStyle.QuickShotEnd:
		{
			for (int l = 0; l < _length; l++)
			{
				// No start value is set, so each object slides down from wherever it currently is.
				tweenPosition = TweenPosition.Begin(_tweenObj[l], _duration, _posArr[l] - Vector3.up * _offset);
			}
			break;
		}
		case TweenStyle.QuickShotStartNew:
		{
			for (int m = 0; m < _length; m++)
			{
				tweenScale = TweenScale.Begin(_tweenObj[m], _duration, _scaleArr[m]);
				tweenScale.from = Vector3.zero;
			}
			break;
		}
		case TweenStyle.QuickShotEndNew:
		{
			for (int n = 0; n < _length; n++)
			{
				tweenScale = TweenScale.Begin(_tweenObj[n], _duration, Vector3.zero);
				tweenScale.from = _scaleArr[n];
			}
			break;
		}
		case TweenStyle.Reveal:
		{
			_revealFlag = true;
			// The array is rotated before tweening here, so each index is paired with the temp
			// slots it moves between.
			UpdateArr();
			int num = 0;
			for (int i = 0; i < _length; i++)
			{
				if (_direction == Dir.Forward)
				{
					if (i < _length - 1)
					{
						num = i + 1;
					}
					else
					{
						num = 0;
					}
				}
				else if (_direction == Dir.Backward)
				{
					if (i > 0)
					{
						num = i - 1;
					}
					else
					{
						num = _length - 1;
					}
				}
				tweenPosition = TweenPosition.Begin(_tweenObj[i], _duration, tempPosArr[num]);
				tweenPosition.from = tempPosArr[i];
				tweenScale = TweenScale.Begin(_tweenObj[i], _duration, tempScaleArr[num]);
				tweenScale.from = tempScaleArr[i];
			}
			break;
		}
		case TweenStyle.Fade:
			break;
		}
	}

	public void UpdateArr()
	{
		GameObject gameObject = null;
		if (_direction == Dir.Forward)
		{
			gameObject = _tweenObj[_length - 1];
			// [A,B,C,D] becomes [D,A,B,C]; the Backward branch gives [B,C,D,A].
			Array.Copy(_tweenObj, 0, _tweenObj, 1, _length - 1);
			_tweenObj[0] = gameObject;
		}
		else if (_direction == Dir.Backward)
		{
			gameObject = _tweenObj[0];
			Array.Copy(_tweenObj, 1, _tweenObj, 0, _length - 1);
			_tweenObj[_length - 1] = gameObject;
		}
	}

	public void GetDimensions()
	{
		int num = 0;
		tempPosArr = new Vector3[_length];
		tempScaleArr = new Vector3[_length];
		_posArr = new Vector3[_length];
		_scaleArr = new Vector3[_length];
		_colorArr = new Color[_length];
		_depth = new int[_length];
		// The current order of _tweenObj defines slot numbering; each object needs UISprite and
		// UIWidget components.
		foreach (GameObject gameObject in _tweenObj)
		{
			_posArr[num] = gameObject.transform.localPosition;
			_scaleArr[num] = gameObject.transform.localScale;
			_colorArr[num] = gameObject.GetComponent<UISprite>().color;
			_depth[num] = gameObject.GetComponent<UIWidget>().depth;
			tempPosArr[num] = _posArr[num];
			tempScaleArr[num] = _scaleArr[num];
			num++;
		}
		// Slot 1 of the temp arrays gets the same reflected point BallMovement uses. With fewer
		// than 4 objects the index error is caught and the temp arrays keep the plain copies.
		try
		{
			tempPosArr[1] = new Vector3(2f * _posArr[2].x - _posArr[3].x, _posArr[2].y, _posArr[2].z);
			tempScaleArr[1] = _scaleArr[2];
		}
		catch (Exception)
		{
		}
	}

	public void SetOrder(OrderBy _orderBy)
	{
		switch (_orderBy)
		{
		case OrderBy.xPos:
			// Sorts by world position, not the local positions recorded as slots; the count is
			// unchanged, so _length stays valid.
			_tweenObj = _tweenObj.OrderBy((GameObject go) => go.transform.position.x).ToArray();
			break;
		case OrderBy.yPos:
			_tweenObj = _tweenObj.OrderBy((GameObject go) => go.transform.position.y).ToArray();
			break;
		case OrderBy.Name:
			_tweenObj = _tweenObj.OrderBy((GameObject go) => go.transform.name).ToArray();
			break;
		case OrderBy.Tag:
			_tweenObj = _tweenObj.OrderBy((GameObject go) => go.transform.tag).ToArray();
			break;
		}
	}
}
