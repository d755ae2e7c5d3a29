/*
 * Lets the player toggle cruise mode on the GameManager's truck and step its speed cap by 5 within
 * bounds; OnEnable takes the truck's cap as the ceiling, and Update forces throttle while on.
 */
using UnityEngine;
using UnityEngine.UI;

public class AutoAcceleration : MonoBehaviour
{
    public static AutoAcceleration instance;
    public GameObject autoPilotBtnsObj;
    public float maximumSpeed = 0;
    public float SpeedLimit;
    public RCC_CarControllerV3 carController;
    public bool autoPilot;
    public Text speedtext;
    public Button AutoPilotBtn;
    public float minimumSpeed = 60;

    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {

    }
    private void OnEnable()
    {
            carController = GameManager.instance.myTruck.GetComponent<RCC_CarControllerV3>();
            // Read once as the ceiling for IncreaseSpeed, before any step changes maxspeed.
            maximumSpeed = carController.maxspeed;
       
    }


    public void SetAutoPilotBtnsActive()
    {
        autoPilotBtnsObj.SetActive(true);
    }

    public void AutoPilotBtnClicked()
    {
        autoPilot = !autoPilot;

        // Each toggle, on or off, resets the cap to minimumSpeed; when off, Update then overwrites
        // it with 0.
        carController.maxspeed = minimumSpeed;
    }

    public void IncreaseSpeed()
    {
        // Stops at maximumSpeed: 115 steps to 120, then no higher.
        if (carController.maxspeed <= maximumSpeed - 5)
        {
            carController.maxspeed += 5;
            SpeedLimit = carController.maxspeed;
            speedtext.text = string.Empty + carController.maxspeed + "\n KM/H";
        }
    }

    public void DecreaseSpeed()
    {
        // With minimumSpeed 60, 65 steps to 60, then no lower.
        if (carController.maxspeed >= minimumSpeed + 5)
        {
            carController.maxspeed -= 5;
            SpeedLimit = carController.maxspeed;
            speedtext.text = string.Empty + carController.maxspeed + "\n KM/H";
        }   
    }



    // Update is called once per frame
    void Update()
    {
        Debug.Log("Autopilot::" + autoPilot + "direction::" + carController.direction);

        if (autoPilot)
        {
            AutoPilotBtn.GetComponent<Image>().color = Color.green;
            if (carController.direction == 1)
            {
                // Full throttle only in forward direction.
                carController.gasInput = 1;
            }
        }

        else
        {
            AutoPilotBtn.GetComponent<Image>().color = Color.white;
            // Repeats every frame while off, so the cap stays 0.
            carController.maxspeed = 0;
        }
    }
}
