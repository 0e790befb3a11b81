/// <summary>
/// Holds static flags and a counter shared by the game's scripts; being static, they keep their
/// values across scene loads.
/// </summary>
public class Global {

	public static bool isSucess = false;
	public static bool isPause = false;
	public static bool attack = false;
	public static bool attackOnPlayer = false;
	public static bool selectGuns = false;
	public static bool perachute = false;
	public static bool ads = false;
	public static bool gun2 = false;
	public static bool gun3 = false;
	public static bool gun4 = false;
	public static int enemyCounter = 0;
}
