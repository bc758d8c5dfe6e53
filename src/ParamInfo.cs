using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The argument an NGUI event hands to its callback: the objects of a power-up animation, the
/// callback's name and the order of an animation.
/// </summary>
public class ParamInfo : Object
{
	public List<UILabel> labels;
	public List<GameObject> pwCells;
	public List<UISprite> pwItems;
	public List<Transform> pwRipples;
	public List<Transform> pwDaubs;
	public string methodName = "";
	public int Order;
}
