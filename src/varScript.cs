/*
 * Keeps the credit count and twelve per-challenge flags on one object, reached through the static
 * varInst set in Awake. Start copies them all from SaveData, so anything read before that still
 * holds the inspector values.
 */
using UnityEngine;

public class varScript : MonoBehaviour {

	public static varScript varInst;

	public int gameCredits;
	
	public bool isC1;
	public bool isC2;
	public bool isC3;
	public bool isC4;
	public bool isC5;
	public bool isC6;
	public bool isC7;
	public bool isC8;
	public bool isC9;
	public bool isC10;
	public bool isC11;
	public bool isC12;

	void Awake()
	{
		varInst = this;
	}

	void Start()
	{
		isC1 = SaveData.saveC1;
		isC2 = SaveData.saveC2;
		isC3 = SaveData.saveC3;
		isC4 = SaveData.saveC4;
		isC5 = SaveData.saveC5;
		isC6 = SaveData.saveC6;
		isC7 = SaveData.saveC7;
		isC8 = SaveData.saveC8;
		isC9 = SaveData.saveC9;
		isC10 = SaveData.saveC10;
		isC11 = SaveData.saveC11;
		isC12 = SaveData.saveC12;

		gameCredits = SaveData.saveCred;
		
	}
}
