/*
 * Finds the enabled collider under the mouse on the frame the left button is pressed or released.
 * Results only come back while the static is_Event flag and Defined.ISEVENT are both true, and
 * both triggers share one raycast helper.
 */
using UnityEngine;

namespace FenlaDex
{
	public class BingoEvent 
	{		
		public UnityEngine.Camera camera;
		public static bool is_Event = false;
		public BingoEvent ()
		{

		}

		private Collider getCollider(MouseEvent event_type)
		{
			RaycastHit hit = new RaycastHit();

			// Any camera set in the public field is replaced here on every call by
			// ThemeManager.uicamera.
			camera = ThemeManager.uicamera;
			Ray ray = camera.ScreenPointToRay(Input.mousePosition);
			switch(event_type)
			{
				case MouseEvent.MOUSE_DOWN :
				
				if(Defined.ISEVENT == true && Physics.Raycast(ray,out hit) && hit.collider != null && hit.collider.enabled == true)
				{
					return hit.collider;
				}
				break;

				case MouseEvent.MOUSE_UP :
				if(Defined.ISEVENT == true && Physics.Raycast(ray, out hit) && hit.collider != null && hit.collider.enabled == true)
				{
					return hit.collider;
				}

				break;

				case MouseEvent.NONE :
				return null;
			}	
			return null;
		}

		/// <summary>
		/// Returns null on every frame except the one where the button goes down, and whenever
		/// is_Event is false.
		/// </summary>
		public Collider MouseTriggeredDown()
		{
			if(Input.GetMouseButtonDown(0))
			{
				if(is_Event)
					return getCollider(MouseEvent.MOUSE_DOWN);

			}
			return null;
		}

		public Collider MouseTriggeredUp()
		{
			if(Input.GetMouseButtonUp(0))
			{
				if(is_Event)
					return getCollider(MouseEvent.MOUSE_UP);					
			}
			return null;
		}
	
	
	}
}
