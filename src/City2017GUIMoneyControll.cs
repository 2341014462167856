/*
 * Forwards add, spend and reset money requests to City2017DataStore and toggles a button group
 * that starts hidden.
 */
using UnityEngine;

public class City2017GUIMoneyControll : MonoBehaviour
{
    [SerializeField]
    private GameObject buttons;
    // Use this for initialization
    void Start()
    {
        HideButtons();
    }

    public void AddMoney(float money)
    {
        City2017DataStore.AddMoney(money);
    }

    public void SpendMoney(float money)
    {
        City2017DataStore.SpendMoney(money);
    }

    public void ResetMoney()
    {
        City2017DataStore.ResetMoney();
    }

    public void ShowHideButtons()
    {
        // Toggles on the group's own active flag, so each call flips the visibility.
        if (buttons.active)
        {
            HideButtons();
        }
        else
        {
            ShowButtons();
        }
    }

    public void ShowButtons()
    {
        buttons.active = true;
    }

    public void HideButtons()
    {
        buttons.active = false;
    }
}
