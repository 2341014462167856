/*
 * Runs the screens shown when a car can't be afforded: it hides the car, shows the oops screen
 * and, once that closes, shows the special offer screen when ads are allowed and ready, then
 * restores the car and hides itself. Each child's hide event is subscribed right before its Show
 * and removed in the handler, so only one handler is attached per showing. Hide raises
 * noMoneyScreenHide before the car reappears.
 */
using UnityEngine;

public class City2017GuiCarNoMoney : MonoBehaviour
{
    [SerializeField]
    private City2017CarManager carManager;
    [SerializeField]
    private City2017GuiCarShopOpps oppsScreen;
    [SerializeField]
    private City2017GuiCarShopSpecial specialScreen;

    public delegate void noMoneyDelegate();
    public event noMoneyDelegate noMoneyScreenHide;

    private string carCodeName;

    private bool showAdAvaliable = true;

    // Use this for initialization
    void Start()
    {
        // Starts hidden; Show reactivates the object.
        gameObject.SetActive(false);
    }

    public void Show(bool showAd, string carName)
    {
        carCodeName = carName;

        City2017Stats.SendNewEvent("Screen - CarNoMoney - Show");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - Show - " + carCodeName);

        showAdAvaliable = showAd;

        carManager.HideCar();

        gameObject.SetActive(true);

        // Subscribed before Show so the handler is in place whenever the oops screen closes;
        // OppsScreenHide removes it so repeated shows don't stack handlers.
        oppsScreen.oppsScreenHide += OppsScreenHide;
        oppsScreen.Show();
    }

    public void Hide()
    {
        City2017Stats.SendNewEvent("Screen - CarNoMoney - Hide");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - Hide - " + carCodeName);

        noMoneyScreenHide();

        carManager.ShowCar();

        gameObject.SetActive(false);
    }

    void OppsScreenHide()
    {
        Debug.Log("OppsScreenHide");
        oppsScreen.oppsScreenHide -= OppsScreenHide;

        // The offer screen needs both the caller's permission and a ready ad; otherwise the flow
        // ends directly in Hide.
        if (showAdAvaliable)
        {
            if (City2017ADS.AdsRewardedIsAvailable() || City2017ADS.AdsIsAvailable())
            {
                Debug.Log("OppsScreenHide specialScreen");
                ShowSpecialScreen();
                return;
            }
        }

        City2017Stats.SendNewEvent("Screen - CarNoMoney - OppsScreenHide");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - OppsScreenHide - " + carCodeName);


        Hide();
    }

    void ShowSpecialScreen()
    {
        City2017Stats.SendNewEvent("Screen - CarNoMoney - ShowSpecialScreen");
        City2017Stats.SendNewEvent("Screen - CarNoMoney - ShowSpecialScreen - " + carCodeName);

        specialScreen.specialScreenHide += SpecialScreenHide;
        specialScreen.Show(2000, carCodeName);
    }

    void SpecialScreenHide()
    {
        Debug.Log("SpecialScreenHide");
        // Removed first so the next Show attaches exactly one handler again.
        specialScreen.specialScreenHide -= SpecialScreenHide;

        Hide();
    }
}
