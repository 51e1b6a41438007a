using UnityEngine;

public class CrossProm : MonoBehaviour
{

		public GameObject Panel;
		public string spriteOn, spriteOff;
		public GameObject[] DwnloadsBtns;
		bool state;
		string[] _urls = 	{"http://store.example/apps/electro-mixer", 
					  	 	"http://store.example/apps/volume-booster", 
							"http://store.example/apps/drum-machine"};

		private void Start ()
		{
				// The editor position is where the panel shows. The tween "from" sits the panel
				// height minus 5 above it, so a height of 300 gives y + 295. PlayForward shows the
				// panel and PlayReverse hides it.
				Vector3 pos = Panel.transform.localPosition;
				Panel.GetComponent<TweenPosition> ().to = pos;
				pos.y += Panel.GetComponent<UIWidget> ().height - 5;
				Panel.GetComponent<TweenPosition> ().from = pos;
				Panel.GetComponent<TweenPosition> ().duration = 1;
		}

		void OnClick ()
		{
				// The first click sets state true and shows the panel, so the panel is treated as
				// hidden at start.
				state = !state;
				if (state) {
						transform.GetChild (0).GetComponent<UISprite> ().spriteName = spriteOn;
						ShowCrossPanel ();
				} else {
						transform.GetChild (0).GetComponent<UISprite> ().spriteName = spriteOff;
						HideCrossPanel ();
				}

		}

		public void ShowCrossPanel ()
		{
				Panel.GetComponent<TweenPosition> ().PlayForward ();
		}

		public void HideCrossPanel ()
		{
				Panel.GetComponent<TweenPosition> ().PlayReverse ();
		}


		/// <summary>
		/// These indexes must match the order of the entries in _urls.
		/// </summary>
		public void GoToURL1(){
			Application.OpenURL (_urls [0]);
		}
		
		public void GoToURL2(){
			Application.OpenURL (_urls [1]);
		}

		public void GoToURL3(){
			Application.OpenURL (_urls [2]);
		}

}
