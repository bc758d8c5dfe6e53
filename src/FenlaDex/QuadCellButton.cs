using UnityEngine;
using System.Collections.Generic;

namespace FenlaDex
{
	[System.Serializable]
	public class QuadCellButton {

		public List<Transform> quad_parent;	//store the quad - transform
		public List<Transform> quad_button; //store the quad button - transform
		//constructor method
		public QuadCellButton(){

		}
	}
}
