/// <summary>
/// Serializable record of a saved state: player and camera coordinates, timers, flags, counters,
/// score and a name.
/// </summary>
[System.Serializable]
public class DemoData
{
	public float x;

	public float y;

	public float z;

	public float camX;

	public float camY;

	public float camZ;

	public float restSeconds;

	public bool hasKey;

	public int numberOfClicks;

	public int slowTimeLeft = 0;

	public int score = 0;

	public bool showWatch;

	public string name;
}
