/*
 * Finds a scene object by name and returns its Camera component, throwing when no object matches.
 */
using UnityEngine;
using System;

namespace FenlaDex
{
	public class ThemeManager
	{
		public static Camera uicamera=null;
		public static Camera getCamera(string name)
		{
			GameObject go=GameObject.Find(name);
		
			if(go==null)
			{
				throw new System.Exception("Not Find Game Object ");
				
			}
			return go.GetComponent(typeof(Camera)) as Camera;
		}
	}
}
