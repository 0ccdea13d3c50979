/// <summary>
/// Serializable wrapper holding one DemoData, created at construction so it starts non-null.
/// </summary>
[System.Serializable]
public class UserData
{
	public DemoData _iUser = new DemoData();
}
