using UnityEngine;
using UnityEngine.UI;

// this script colours the buttons of the challenge levels that have been won
public class buttonLevel : MonoBehaviour {

	public static buttonLevel buttonInstance; // set in Awake, used when a level is won

	public GameObject[] buttons; // the level buttons, 1 to 12 in order
	private Color32 wonColour = new Color32(98,225,98,255); // green for a level won

	void Awake () {
		buttonInstance = this;
	}

	// Levels won in an earlier run are coloured when the list first opens.
	void Start () {
		buttonColour();
	}

	public void buttonColour () {
		varScript v = varScript.varInst;
		bool[] won = {v.isC1, v.isC2, v.isC3, v.isC4, v.isC5, v.isC6, v.isC7, v.isC8, v.isC9, v.isC10, v.isC11, v.isC12};
		for (int i = 0; i < buttons.Length; i++) {
			if (won[i]) {
				buttons[i].GetComponent<Image>().color = wonColour;
			}
		}
	}
}
