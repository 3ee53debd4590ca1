using UnityEngine;

/// <summary>
/// Roaming area for the bosses. X is the full width centred on the parent. Y is the depth below it.
/// </summary>
public class boxForMoveSize : MonoBehaviour {

	public float boxForMoveX = 4;				//куда параметр движения
	public float boxForMoveY = 4;				//куда параметр движения


}
