/*
 * Drives the in-game HUD. Show records the two button groups' resting local positions and pushes
 * them off the screen edges by width-scaled offsets. It then picks either the wheel or the left
 * and right buttons from the steering type, activates the HUD and tweens both groups back in.
 * SpeedLimitClick toggles the car's speed limit and sets the icon from the resulting state, and
 * ShowTicket passes tickets to the ticket widget.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class City2017GUIHUD : MonoBehaviour
{
    [SerializeField]
    private City2017GUITicket ticket;
    [SerializeField]
    private Sprite speedLimitOn;
    [SerializeField]
    private Sprite speedLimitOff;
    [SerializeField]
    private Image speedLimit;
    [SerializeField]
    private GameObject leftButtons;
    [SerializeField]
    private GameObject rightButtons;
    [SerializeField]
    private GameObject leftButton;
    [SerializeField]
    private GameObject rightButton;
    [SerializeField]
    private GameObject wheel;
    [SerializeField]
    private GameObject bonus;
    private Vector3 leftPosition;
    private Vector3 leftPositionHide;
    private Vector3 rightPosition;
    private Vector3 rightPositionHide;
    // Use this for initialization
    void Start()
    {
        // The icon starts as On; after that, SpeedLimitClick sets it from the car's actual state.
        speedLimit.sprite = speedLimitOn;
        City2017Stats.SendNewEvent("HUD - SpeedLimit - On");
        this.gameObject.SetActive(false);
    }

    public void Show(City2017UserSteeringType sterringType)
    {
        // Resting positions are read again on every Show and used as the tween targets below.
        leftPosition = new Vector3(leftButtons.GetComponent<RectTransform>().localPosition.x, leftButtons.GetComponent<RectTransform>().localPosition.y, leftButtons.GetComponent<RectTransform>().localPosition.z);
        rightPosition = new Vector3(rightButtons.GetComponent<RectTransform>().localPosition.x, rightButtons.GetComponent<RectTransform>().localPosition.y, rightButtons.GetComponent<RectTransform>().localPosition.z);

        // Offsets scale with screen width against a 960 reference: on a 1920-wide screen the left
        // group moves 630 units left and the right group 512 units right.
        leftPositionHide = new Vector3(leftPosition.x - 315f * Screen.currentResolution.width / 960f, leftPosition.y, leftPosition.z);
        rightPositionHide = new Vector3(rightPosition.x + 256f * Screen.currentResolution.width / 960f, rightPosition.y, rightPosition.z);

        leftButtons.GetComponent<RectTransform>().localPosition = leftPositionHide;
        rightButtons.GetComponent<RectTransform>().localPosition = rightPositionHide;


        // The wheel type shows the wheel instead of the left and right buttons; any other type
        // shows the buttons.
        if (sterringType == City2017UserSteeringType.Wheel)
        {
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            wheel.SetActive(true);
        }
        else
        {
            leftButton.SetActive(true);
            rightButton.SetActive(true);
            wheel.SetActive(false);
        }

        this.gameObject.SetActive(true);

        // Both groups wait 0.5 s, then ease back over 0.5 s.
        leftButtons.GetComponent<RectTransform>().DOLocalMove(leftPosition, 0.5f).SetDelay(0.5f).SetEase(Ease.OutQuint);
        rightButtons.GetComponent<RectTransform>().DOLocalMove(rightPosition, 0.5f).SetDelay(0.5f).SetEase(Ease.OutQuint);
    }

    public void SpeedLimitClick()
    {
        City2017CarSettings.ChangeSpeedLimit();
        City2017Stats.SendNewEvent("HUD - SpeedLimit - Press");
        // The icon follows the state after ChangeSpeedLimit, not a local flag.
        if (City2017CarSettings.IsSpeedLimit())
        {
            speedLimit.sprite = speedLimitOn;
            City2017Stats.SendNewEvent("HUD - SpeedLimit - On");
        }
        else
        {
            City2017Stats.SendNewEvent("HUD - SpeedLimit - Off");
            speedLimit.sprite = speedLimitOff;
        }
    }

    public void ShowTicket(float price, string text)
    {
        ticket.ShowTicket(price, text);
    }
}
