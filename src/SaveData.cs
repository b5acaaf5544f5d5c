/// <summary>
/// The values kept between runs: credits and the challenge levels won. A new save holds no credit and
/// no level won.
/// </summary>
public static class SaveData {

	public static int saveCred;

	public static bool saveC1;
	public static bool saveC2;
	public static bool saveC3;
	public static bool saveC4;
	public static bool saveC5;
	public static bool saveC6;
	public static bool saveC7;
	public static bool saveC8;
	public static bool saveC9;
	public static bool saveC10;
	public static bool saveC11;
	public static bool saveC12;
}
