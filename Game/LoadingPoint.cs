/*
 * Animates a loading label by cycling prefix with one, two, three and then no dots, moving on
 * every 20th frame; enabling restarts at one dot.
 */
using UnityEngine;

public class LoadingPoint : MonoBehaviour {

	public UILabel loadLabel;

	private int cout;
	public string prefix = "Loading";

	void OnEnable () {
		cout = 0;
		Cut ();
	}

	void Update () {
		if (Time.frameCount % 20 == 0) {
			Cut ();
		}
	}
	void Cut(){
		switch (cout){
			case 0:
				loadLabel.text = prefix+".";
				cout = 1;
				break;
			case 1:
				loadLabel.text = prefix+"..";
				cout = 2;
				break;
			case 2:
				loadLabel.text = prefix+"...";
				cout = 3;
				break;
			case 3:
				loadLabel.text = prefix+"";
				cout = 0;
				break;
		}
	}
}
