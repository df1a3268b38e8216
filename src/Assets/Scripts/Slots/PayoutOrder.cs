/// <summary>
/// Selects the reel end from which line payouts are counted.
/// </summary>
[System.Serializable]
public enum PayoutOrder
{
	fromLeft,
	fromRight
}
