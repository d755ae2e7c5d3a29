// Stand-in for the vehicle-physics asset (RCC_*), which can't be had here, written from this game's
// calls alone. No wheel physics: a running engine given gas burns fuel and moves the car forward.
using System;
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>The speed limit, km/h.</summary>
    public float maxspeed;
    /// <summary>1 in drive.</summary>
    public int direction = 1;
    /// <summary>0 to 1, read once a frame like the pedal it stands for.</summary>
    public float gasInput;
    public float fuelTank;
    public float fuelTankCapacity;
    public float fuelConsumptionRate;
    public bool engineRunning = true;

    void OnEnable()
    {
        RCC_SceneManager.Instance.activePlayerVehicle = this;
    }

    public void KillEngine()
    {
        engineRunning = false;
    }

    void LateUpdate()
    {
        if (gasInput > 0)
        {
            engineRunning = true;
            fuelTank = Math.Max(0, fuelTank - fuelConsumptionRate * gasInput * Time.deltaTime);
            if (!GetComponent<Rigidbody>().isKinematic)
                transform.position += transform.rotation * new Vector3(0, 0, maxspeed / 3.6f * gasInput * Time.deltaTime);
        }
        gasInput = 0;
    }
}

public class RCC_SceneManager
{
    public static readonly RCC_SceneManager Instance = new RCC_SceneManager();
    public RCC_CarControllerV3 activePlayerVehicle;
}

public class RCC_CameraConfig : MonoBehaviour
{
    public bool automatic = true;
    public float distance;
    public float height;
}

public class RCC_TruckTrailer : MonoBehaviour { }

public class RCC_WheelCollider : MonoBehaviour { }
