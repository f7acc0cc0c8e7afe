/// <summary>
/// Holds one stored setting under a key, as a float, int or string.
/// </summary>
internal class PlayerData
{
	public string key;
	public float fValue;
	public int iValue;
	public string sValue;
}
