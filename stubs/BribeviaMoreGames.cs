// Stand-in for the maker's cross-promotion (BribeviaMoreGames): there is no store page to open, so
// ShowMoreGames writes to the log.
using UnityEngine;

public class BribeviaMoreGames : MonoBehaviour
{
	public static BribeviaMoreGames mee;

	void Awake() => mee = this;

	public void ShowMoreGames() => Debug.Log("More games");
}
