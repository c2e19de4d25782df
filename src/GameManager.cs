/// <summary>
/// Choices that live across scenes. Sounds is 1 for on and 0 for off; Vehicle is the chosen car, 1 to 10.
/// </summary>
public class GameManager {

	public static GameManager Instance = new GameManager();

	public int Sounds;
	public int Vehicle;
}
