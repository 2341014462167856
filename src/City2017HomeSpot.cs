/*
 * Opens the home screen when the player's car slows inside this trigger, and shows a pin while the
 * car is away. carInSpot and screenIsVisible act as a latch: once the screen opens, it stays open
 * until the car leaves the trigger. isFirstRun ignores the spot until the car first leaves it or
 * Reset is called.
 */
using UnityEngine;
using DG.Tweening;

public class City2017HomeSpot : MonoBehaviour {

    [SerializeField]
    private City2017GUIStartCarSelect carSelect;

	private bool carInSpot, screenIsVisible;
	
    [SerializeField]
	private GameObject pin;
    
    private int _delay;
    
    [SerializeField]
    private VehicleControl car;
    private Rigidbody carRigidbody;
    [SerializeField]
    private City2017CarManager carManager;

    [SerializeField] public bool isVisible = true;
    [SerializeField] private bool isFirstRun = true;

	void Start () {
        
        carRigidbody = car.GetComponent<Rigidbody>();
        
		carInSpot = true;
		pin.transform.DOScale(new Vector3(0, 0, 0), 0).SetEase(Ease.Linear);
	}
	
	void FixedUpdate () {
		  if (isFirstRun)
		  {
		      return;
		  }

		// Below speed 60 the screen opens once; it won't open again until OnTriggerExit clears
		// screenIsVisible.
		if (carInSpot && !screenIsVisible)
		{
			float speed = car.GetSpeed();
			if ( speed < 60 ) {
				
				screenIsVisible = true;
                carSelect.gameObject.SetActive(true);
				carSelect.ShowHome();
			}
		}
		
	}
	
	void OnTriggerEnter(Collider other)
	{
        if (isFirstRun)
        {
            return;
        }   
        
        if ( !carInSpot) {
			carInSpot = true;
			pin.transform.DOScale(new Vector3(0, 0, 0), 0.15f).SetEase(Ease.Linear);
		}
	}

	void OnTriggerExit(Collider other) {

		if (carInSpot)
		{   
            
            // Leaving the spot ends the first-run wait, so later returns are counted.
            isFirstRun = false;
            
            screenIsVisible = false;
			carInSpot = false;
			pin.transform.DOScale(new Vector3(1, 1, 1), 0.25f).SetEase(Ease.Linear);
		}
		
		_delay = 0;
	}

    /// <summary>
    /// Acts as if the car had left: it arms the spot and shows the pin.
    /// </summary>
    public void Reset()
    {
        isFirstRun = false;
        screenIsVisible = false;
        carInSpot = false;
        pin.transform.DOScale(new Vector3(1, 1, 1), 0.5f).SetEase(Ease.Linear);
    }

    /// <summary>
    /// Show and Hide do nothing when isVisible is false.
    /// </summary>
    public void Show()
    {
        if (isVisible)
        {
            gameObject.SetActive(true);
        }
    }
    
    public void Hide()
    {
        if (isVisible)
        {
            gameObject.SetActive(false);
        }
    }
}
