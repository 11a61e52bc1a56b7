/*
 * Each frame, uses the horizontal layout when the screen is wider than tall, and the vertical one
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LionStudios.GDPR
{
	public class GDPRScreenTwoControl : MonoBehaviour 
	{
		[SerializeField]
		private VerticalLayoutGroup _vertical;
		[SerializeField]
		private HorizontalLayoutGroup _horizontal;

		private void Start() {
			EnforceScreen();
		}

		private void Update() {
			EnforceScreen();
		}

		private void EnforceScreen() {

			// A square screen counts as portrait.
			if(Screen.width > Screen.height) {
                //Landscape
				_vertical.enabled = false;
				_horizontal.enabled = true;
			}
            else
            {
                //Portrait
				_vertical.enabled = true;
			    _horizontal.enabled = false;
            }
		}
	}

}
