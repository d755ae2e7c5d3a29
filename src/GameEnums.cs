/*
 * Holds static game settings: each property reads or writes its PlayerPrefs key on every access
 * and falls back to a default when the key is unset, while the plain static fields last only for
 * the current run.
 */
using UnityEngine;

public class GameEnums : MonoBehaviour
{
    public static string VehicleUnlockedRef = "111111111111111";
    public static int LevelsUnlockedRef = 15;
    /// <summary>
    /// These two are not saved, so they return to 1 whenever the game restarts; GameManager uses
    /// currentVehicleNum directly as an index into playerTrucks.
    /// </summary>
    public static int currentLevelNumber = 1;
    public static int currentVehicleNum = 1;

    public static int TotalCoins
    {
        get
        {
            return PlayerPrefs.GetInt("coins", 0);
        }
        set
        {
            PlayerPrefs.SetInt("coins", value);
        }
    }

    public static string VehiclesUnlocked
    {
        get
        {
            // The default is a 15-character string whose only '1' is its first character.
            return PlayerPrefs.GetString("vehicle", "100000000000000");
        }
        set
        {
            PlayerPrefs.SetString("vehicle", value);
        }
    }

    public static int LevelsUnlocked
    {
        get
        {
            return PlayerPrefs.GetInt("levels", 1);
        }
        set
        {
            PlayerPrefs.SetInt("levels", value);
        }

    }

    public static int LatestLevelUnlocked
    {
        get
        {
            return PlayerPrefs.GetInt("latestlevelunlocked", 0);
        }
        set
        {
            PlayerPrefs.SetInt("latestlevelunlocked", value);
        }

    }

    public static int Sound
    {
        get
        {
            return PlayerPrefs.GetInt("sound", 0);
        }
        set
        {
            PlayerPrefs.SetInt("sound", value);
        }

    }


    public static int selectedTruck
    {
        get
        {
            return PlayerPrefs.GetInt("selectedtruck", 1);
        }
        set
        {
            PlayerPrefs.SetInt("selectedtruck", value);
        }

    }


    public static int Help
    {
        get
        {
            // Zero means the help panel has not been dismissed; GameManager shows it on start
            // while this stays 0 and sets it to 1 on continue.
            return PlayerPrefs.GetInt("help", 0);
        }
        set
        {
            PlayerPrefs.SetInt("help", value);
        }
    }
}
