using UnityEngine;

/// <summary>
/// The player's candle, under the main camera; enemies hide from it while candleLight is on.
/// </summary>
public class Candle : MonoBehaviour {

	public bool candleLight;
}
