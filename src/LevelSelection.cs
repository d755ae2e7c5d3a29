using UnityEngine;

/// <summary>
/// The level chosen on the level-selection screen, which the play scene builds.
/// </summary>
public class LevelSelection : MonoBehaviour
{
	public static int levelToLoad = 1;
}
