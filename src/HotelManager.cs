/*
 * Runs the hotel panel. Each time the panel is enabled, it draws a room price at random from
 * hotelRoomCost and shows it. The sleep button charges that price and starts a sleep bar that
 * Update fills each frame, and once the bar is full the close button resets the panel and hides
 * it.
 */
using UnityEngine;
using UnityEngine.UI;

public class HotelManager : MonoBehaviour
{

    public static HotelManager instance;

    public int[] hotelRoomCost;

    public Text HotelRoomCosttext;

    public bool isSleeping;

    public GameObject CloseBtn;

    public GameObject HotelObj;

    public Slider sleepFillBar;

    public GameObject HotelSleepPrompt;

    int roomCost;

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        // Random.Range with ints excludes its upper bound, so any entry can be drawn, and the
        // array needs at least one entry.
        roomCost = hotelRoomCost[Random.Range(0, hotelRoomCost.Length)];
        HotelRoomCosttext.text = "$" + roomCost;
    }

    public void TakeSleepBtnClicked()
    {
        // The room is paid at the shown price; with fewer coins the sleep does not start.
        if (roomCost > GameEnums.TotalCoins)
            return;
        GameEnums.TotalCoins -= roomCost;

        HotelSleepPrompt.SetActive(false);
        HotelObj.SetActive(true);
        isSleeping = true;

    }

    public void CancelBtnClicked()
    {
        this.gameObject.SetActive(false);
    }

    public void CloseBtnClicked()
    {
        HotelObj.SetActive(false);
        HotelSleepPrompt.SetActive(true);
        CloseBtn.SetActive(false);
        sleepFillBar.value = 0;

        // Hiding the object means the next enable runs OnEnable again and draws a new price.
        this.gameObject.SetActive(false);

    }

    void Update()
    {
        if (isSleeping)
        {
            sleepFillBar.value += 0.15f;
            // The bar gains 0.15 per frame, about 667 frames from 0, and finishing needs the
            // slider to clamp at a max value of 100.
            if (sleepFillBar.value == 100)
            {
                isSleeping = false;
                CloseBtn.SetActive(true);
            }
        }

    }




}
