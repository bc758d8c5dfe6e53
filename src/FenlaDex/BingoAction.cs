using UnityEngine;

namespace FenlaDex
{
	/// <summary>
	/// Binds a cell or button collider to the message sent when it is pressed (mousetype MOUSE_DOWN)
	/// or released (MOUSE_UP).
	/// </summary>
	[System.Serializable]
	public class BingoAction
	{
		public Collider button;
		public string messagename;
		public MouseEvent mousetype = MouseEvent.MOUSE_DOWN;
	}
}
