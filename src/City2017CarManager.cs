/*
 * Shows a car in the shop view and swaps the player's car body for it. ShowShop hides the game
 * GUIs, turns on the shop camera and starts an asynchronous load of the "Car_" resource for the
 * chosen name. On a shop load the instance pops in with a scale and spin tween, and a repeating
 * invoke then swings it back and forth until HideShop stops it. ChangeCar copies the loaded
 * instance's body onto the player car and rebuilds its door, lights, exhaust, client and fuel
 * points, wheels and collider. LoadHomeCar runs the same load with the home flag, so ChangeCar
 * runs right away and the preview instance is destroyed.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class City2017CarManager : MonoBehaviour 
{
	[SerializeField] private City2017HomeSpot homeSpot;
	[SerializeField] private GameObject shopCamera;
	[SerializeField] private GameObject shopCar;
	[SerializeField] private GameObject gui3d;
	[SerializeField] private GameObject phoneGui;
	[SerializeField] private GameObject hudGui;
	[SerializeField] private City2017GuiCarShop guiCarShop;
	
	[SerializeField] private GameObject playerCar;
	[SerializeField] private GameObject playerCarBody;
	[SerializeField] private GameObject playerCarBodyMesh;
	[SerializeField] private GameObject playerCarBodyDoor;
	[SerializeField] private GameObject playerCarBodyLights;
	[SerializeField] private GameObject playerCarBodyTurbo1;
	[SerializeField] private GameObject playerCarBodyTurbo2;
	[SerializeField] private GameObject playerCarClient;
	[SerializeField] private GameObject playerCarClientOut;
	[SerializeField] private GameObject playerCarFuelPistol;
	[SerializeField] private GameObject playerCarBodyCollider;

	[SerializeField] private GameObject carPrefabGameObject;
	[SerializeField] private City2017TireController tireController;
	[SerializeField] private GameObject carColliderGameObject;
	[SerializeField] private Transform carPositon;
	/// <summary>
	/// Set from shopCar in ChangeCar; the wheel positions, wheel scales and tire vectors come from
	/// it, while every other part comes from the new body copy.
	/// </summary>
	private City2017CarPrefab carPrefab;
	[SerializeField] private City2017CarLights carLights;
	
	/// <summary>
	/// Set only by ShowShop and cleared by LoadHomeCar and ChangeCar. While it is non-null,
	/// ChangeCar treats the change as a purchase: it destroys this object and saves the car's data
	/// under its name.
	/// </summary>
	private GameObject _carCovered;
	
	/// <summary>
	/// The shop values passed to ShowShop, shown by guiCarShop and written to PlayerPrefs under the
	/// car name when a purchase goes through.
	/// </summary>
	private float _carPrice;
	private float _carSpeed;
	private float _carFuel;
	private float _carCondition;
	
	private string carName = string.Empty;

	/// <summary>
	/// Read by ChangeCar: when true, the player car is moved to a fixed position; when false, the
	/// home spot is switched on instead.
	/// </summary>
	public static bool IsHome = true;

	void Start () 
	{
		shopCamera.SetActive(false);
	}
	

	void Update () 
	{

	}

	private IEnumerator loadFromResourcesFolder(bool isHome = false)
	{
		// The resource path is "Car_" plus carName, for example "Car_Sedan" for carName "Sedan",
		// so a prefab with that exact name must sit in a Resources folder.
		ResourceRequest request = Resources.LoadAsync($"Car_{carName}", typeof(GameObject));

        yield return request;

        if (request.asset != null)
        {

			Debug.Log("Prefab loaded");

            var car = Instantiate(request.asset) as GameObject;

			car.transform.parent = carPositon.parent;

			car.transform.localPosition = carPositon.localPosition;

			car.transform.localScale = carPositon.localScale;
			
			// The instance starts inactive, so on a home load it is never seen before ChangeCar
			// copies it and it is destroyed.
			car.active = false;

			shopCar = car;

			if(!isHome)
			{

				// The target scale is read here before the scale is set to zero below; once the
				// 0.5 s delay has passed, the car grows from zero to its original scale.
				shopCar.transform.DOScale(new Vector3(car.transform.localScale.x,car.transform.localScale.y,car.transform.localScale.z),1).SetDelay(0.5f).SetEase(Ease.OutBack);
			
				// 755 degrees is two full turns plus 35, so the spin ends at the same 35 degree
				// heading that ShowStartPosition turns back to.
				shopCar.transform.DOLocalRotate(new Vector3(0,755,0),1.2f).SetDelay(0.5f).SetEase(Ease.OutBack);

				shopCar.transform.localScale = Vector3.zero;

				shopCar.active = true;

				// Flares are switched off while the car grows and switched back on 0.6 s later,
				// just after the tweens have started.
				LensFlare[] lensFlare = shopCar.GetComponentsInChildren<LensFlare>();

				foreach (LensFlare item in lensFlare)
				{
					item.enabled = false;
				}

				Invoke("ShowCarLensFlares",0.6f);
				
				guiCarShop.Invoke("StartShowAnimation",1);
				
				// Trace from load: a cycle starts at 1 s, ShowBack runs at 2 s, ShowStartPosition
				// at 5 s, and the next cycle starts at 7 s.
				InvokeRepeating("StartCarAnimation",1,6);
			}
			else
			{
				// ChangeCar copies what it needs out of shopCar before it is destroyed, and
				// Destroy only takes effect at the end of the frame.
				ChangeCar();
				
				Destroy(shopCar);
			}

			

        }
        else
        {
            // A missing prefab only logs this warning; on a shop load the shop stays open with no
            // car in it.
            Debug.LogWarning("Prefab not found");
        }
		
	}

	private void ShowCarLensFlares()
	{
		LensFlare[] lensFlare = shopCar.GetComponentsInChildren<LensFlare>();

		foreach (LensFlare item in lensFlare)
		{
			item.enabled = true;
		}
	}

	/// <summary>
	/// Stores the car's data first, since both the GUI and the coroutine started here read it.
	/// </summary>
	public void ShowShop(GameObject carCoveredGameObject,string carCodeName,float carPrice, float carSpeed, float carFuel, float carCondition)
	{
		_carCovered = carCoveredGameObject;
		_carPrice = carPrice;
		_carSpeed = carSpeed;
		_carFuel = carFuel;
		_carCondition = carCondition;
		carName = carCodeName;

		gui3d.SetActive(false);
		phoneGui.SetActive(false);
		hudGui.SetActive(false);
		
		shopCamera.SetActive(true);

		guiCarShop.Show(_carPrice,carCodeName,_carSpeed,_carFuel,_carCondition);

		StartCoroutine(loadFromResourcesFolder());
	}

	/// <summary>
	/// Stops a preview load and flare call still pending, so a shop closed before they ran shows no
	/// preview later; StartCarAnimation is cancelled before the pending rotations so no new cycle
	/// queues more.
	/// </summary>
	public void HideShop()
	{
		StopAllCoroutines();
		CancelInvoke("ShowCarLensFlares");
		if(shopCar)
		{
			shopCar.SetActive(false);
		}
		shopCamera.SetActive(false);
		gui3d.SetActive(true);
		phoneGui.SetActive(true);
		hudGui.SetActive(true);

		CancelInvoke("StartCarAnimation");
		
		CancelAnimation();

		// The preview was deactivated above, so it disappears at once even though Destroy only
		// acts at the end of the frame.
		Destroy(shopCar);
	}

	/// <summary>
	/// Rebuilds the player car from shopCar: body, door, lights, exhaust, client and fuel points,
	/// wheels and collider. Requires shopCar to hold a City2017CarPrefab, found even while the
	/// home car's instance is inactive.
	/// </summary>
	public void ChangeCar()
	{
		// Only true on a purchase made through ShowShop, so loading the home car never writes to
		// PlayerPrefs.
		if(_carCovered)
		{
			Destroy(_carCovered);

			_carCovered = null;
			
			PlayerPrefsX.SetBool(string.Format("Car_{0}_is_bought",carName), true);
			PlayerPrefs.SetString("Car_player_name",carName);
			PlayerPrefs.SetFloat(string.Format("Car_{0}_speed",carName), _carSpeed);
			PlayerPrefs.SetFloat(string.Format("Car_{0}_fuel",carName), _carFuel);
			PlayerPrefs.SetFloat(string.Format("Car_{0}_condition",carName), _carCondition);

			// A newly bought car starts with fuel and condition set to 1.
			City2017CarSettings.SetFuelPercent(1);
			City2017CarSettings.SetConditionPercent(1);
		}
		
		carPrefabGameObject = shopCar;
		
		// includeInactive is true because on a home load shopCar is still inactive.
		carPrefab = carPrefabGameObject.GetComponentInChildren<City2017CarPrefab>(true);

		Destroy(playerCarBodyMesh);

		// The old body mesh is replaced by a copy of the prefab's body, placed under playerCarBody
		// with the prefab's local position, scale and rotation.
		playerCarBodyMesh = GameObject.Instantiate(carPrefab.body.body,playerCarBody.transform);
		
		playerCarBodyMesh.transform.localPosition = carPrefab.body.position;
		
		playerCarBodyMesh.transform.localScale = carPrefab.body.scale;
		
		playerCarBodyMesh.transform.localEulerAngles = carPrefab.body.rotation;
		
		Destroy(playerCarBodyDoor);
		
		// The door, exhaust, client and fuel points, wheels and collider are read from the
		// City2017CarPrefab on the new body copy, so the body prefab must carry one as well.
		playerCarBodyDoor = playerCarBodyMesh.GetComponent<City2017CarPrefab>().door.body;

		// Moves the door up one level in the hierarchy, out of its current parent.
		playerCarBodyDoor.transform.parent = playerCarBodyDoor.transform.parent.parent;
		
		// Tweens the door's local Y angle to 0 over 0.7 s and keeps its X and Z angles.
		playerCarBodyDoor.transform.DOLocalRotate(new Vector3(playerCarBodyDoor.transform.localEulerAngles.x,0, playerCarBodyDoor.transform.localEulerAngles.z),0.7f);

		playerCar.GetComponent<City2017TaxiDoor>().SetDoor(playerCarBodyDoor);
		
		// Each light group follows the same pattern: destroy the player car's current objects,
		// then point carLights at the matching objects inside the new body.
		Destroy(carLights.tailLightBrakeL_CRASH);
		Destroy(carLights.tailLightBrakeL_OFF);
		Destroy(carLights.tailLightBrakeL_ON);
		Destroy(carLights.tailLightBrakeR_CRASH);
		Destroy(carLights.tailLightBrakeR_OFF);
		Destroy(carLights.tailLightBrakeR_ON);

		carLights.tailLightBrakeL_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeL_CRASH;
		carLights.tailLightBrakeL_OFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeL_OFF;		
		carLights.tailLightBrakeL_ON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeL_ON;		
		carLights.tailLightBrakeR_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeR_CRASH;
		carLights.tailLightBrakeR_OFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeR_OFF;		
		carLights.tailLightBrakeR_ON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().tailLights.tailLightBrakeR_ON;		
		
		Destroy(carLights.trunkLightRevL_CRASH);
		Destroy(carLights.trunkLightRevL_OFF);
		Destroy(carLights.trunkLightRevL_ON);		
		Destroy(carLights.trunkLightRevR_CRASH);
		Destroy(carLights.trunkLightRevR_OFF);
		Destroy(carLights.trunkLightRevR_ON);	

		carLights.trunkLightRevL_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevL_CRASH;
		carLights.trunkLightRevL_OFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevL_OFF;	
		carLights.trunkLightRevL_ON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevL_ON;	
		carLights.trunkLightRevR_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevR_CRASH;
		carLights.trunkLightRevR_OFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevR_OFF;	
		carLights.trunkLightRevR_ON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightRevR_ON;

		Destroy(carLights.trunkLightBrakeL_CRASH);
		Destroy(carLights.trunkLightBrakeL_OFF);
		Destroy(carLights.trunkLightBrakeL_ON);
		Destroy(carLights.trunkLightBrakeR_CRASH);
		Destroy(carLights.trunkLightBrakeR_OFF);
		Destroy(carLights.trunkLightBrakeR_ON);
		
		// The six trunk brake lights are taken from the new body only when it defines the left
		// crash light; otherwise the fields keep the objects destroyed above.
		if(playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_CRASH)
		{
			carLights.trunkLightBrakeL_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_CRASH;
			carLights.trunkLightBrakeL_OFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_OFF;	
			carLights.trunkLightBrakeL_ON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeL_ON;	
			carLights.trunkLightBrakeR_CRASH = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeR_CRASH;
			carLights.trunkLightBrakeR_OFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeR_OFF;	
			carLights.trunkLightBrakeR_ON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().trunkLights.trunkLightBrakeR_ON;	
		}
		
		Destroy(carLights.topLightOFF);
		Destroy(carLights.topLightON);
		
		carLights.topLightOFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.topLightOFF;	
		carLights.topLightON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.topLightON;		
		
		Destroy(carLights.thirdLightOFF);
		Destroy(carLights.thirdLightON);

		carLights.thirdLightOFF   = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.thirdLightOFF;
		carLights.thirdLightON    = playerCarBodyMesh.GetComponentInChildren<City2017CarPrefabLights>().lights.thirdLightON;		

		playerCarBodyTurbo1.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().exhaustPipe1.position;

		// The second turbo object is shown only when the body has a second exhaust pipe and is
		// placed on it; otherwise it is hidden.
		if(playerCarBodyMesh.GetComponent<City2017CarPrefab>().exhaustPipe2)
		{
			playerCarBodyTurbo2.active = true;
	
			playerCarBodyTurbo2.transform.position = playerCarBodyMesh.GetComponent<City2017CarPrefab>().exhaustPipe2.position;
		}
		else
		{
			playerCarBodyTurbo2.active = false;
		}
		

		playerCarClient.transform.position =  playerCarBodyMesh.GetComponent<City2017CarPrefab>().clientDoorPosition.position;
		
		playerCarClientOut.transform.position =  playerCarBodyMesh.GetComponent<City2017CarPrefab>().clientOutDoorPosition.position;
		
		playerCarFuelPistol.transform.position =  playerCarBodyMesh.GetComponent<City2017CarPrefab>().fuelPistolPosition.position;
	
		// The tire controller gets the new body as its root, plus the shop instance's wheel
		// positions, wheel scales and tire vectors, passed in front left, front right, back left,
		// back right order.
		tireController.SetRootObject(playerCarBodyMesh);
		
		tireController.SetTirePosition(
			carPrefab.wheels.wheelFrontLeft.transform.localPosition,
			carPrefab.wheels.wheelFrontRight.transform.localPosition,
			carPrefab.wheels.wheelBackLeft.transform.localPosition,
			carPrefab.wheels.wheelBackright.transform.localPosition);
		
		tireController.SetTireScale(
			carPrefab.wheels.wheelFrontLeft.transform.localScale,
			carPrefab.wheels.wheelFrontRight.transform.localScale,
			carPrefab.wheels.wheelBackLeft.transform.localScale,
			carPrefab.wheels.wheelBackright.transform.localScale);
		
		tireController.SetTireVectorSpeed(carPrefab.tireFLV,carPrefab.tireFRV,carPrefab.tireBLV,carPrefab.tireBRV);
		
		// The body copy's own wheel objects are destroyed, so tire placement comes from the values
		// just passed to tireController.
		Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelFrontLeft);
		Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelFrontRight);
		Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelBackLeft);
		Destroy(playerCarBodyMesh.GetComponent<City2017CarPrefab>().wheels.wheelBackright);

		Destroy(carColliderGameObject);

		carColliderGameObject = playerCarBodyMesh.GetComponent<City2017CarPrefab>().bodyCollider;

		// The new collider is moved up three levels in the hierarchy from its place inside the
		// body.
		carColliderGameObject.transform.parent = carColliderGameObject.transform.parent.parent.parent;

		if(IsHome)
		{
			// The rigidbody is made kinematic before the move and freed 0.01 s later, so physics
			// does not act on the car during the jump; the camera and heading are updated 0.2 s
			// later.
			playerCar.GetComponent<Rigidbody>().isKinematic = true;

			SetPosition();

			Invoke("UnlockRigidbody",0.01f);

			Invoke("UpdateCameraPosition",0.2f);
		}
		else
		{
			City2017Stats.SendNewEvent("HomeSpot visible true");
			
			// When not at home, the home spot is made visible and reset instead of moving the car.
			homeSpot.gameObject.SetActive(true);
			
			homeSpot.isVisible = true;
			
			homeSpot.Reset();
		}

	}

	public void SetPosition()
	{
		
		// Fixed world position, with a heading of 90 degrees around Y.
		playerCar.transform.position = new Vector3(-1816.3f,22.52f,382.6f);

		playerCar.transform.localEulerAngles = new Vector3(0,90,0);
		
	}

	private void UnlockRigidbody()
	{
		playerCar.GetComponent<Rigidbody>().isKinematic = false;
	}

	private void UpdateCameraPosition()

	{
		// Puts the heading back to 90 degrees after the physics has run since the rigidbody was
		// freed.
		City2017CameraMenager.FastOutCameraUpdate();

		playerCar.transform.localEulerAngles = new Vector3(0,90,0);
	}

	/// <summary>
	/// Clearing _carCovered first means the ChangeCar call made after the load counts as no
	/// purchase.
	/// </summary>
	public void LoadHomeCar(string carCodeName)
	{
		_carCovered = null;
		carName = carCodeName;

		StartCoroutine(loadFromResourcesFolder(true));
	}
	
	public void ShowCar()
	{
		if(shopCar)
		{
			shopCar.active = true;
		}
	}
	
	public void HideCar()
	{
		if(shopCar)
		{
			shopCar.active = false;
		}
	}
	
	/// <summary>
	/// Runs every 6 s while the shop is open: it turns the car to 145 degrees after 1 s and back to
	/// 35 degrees after 4 s.
	/// </summary>
	private void StartCarAnimation()
	{
		Invoke("ShowBack",1);
		Invoke("ShowStartPosition",4);
	}

	private void CancelAnimation()
	{
		CancelInvoke("ShowBack");
		CancelInvoke("ShowStartPosition");
	}
	
	private void ShowBack()
	{
		if(shopCar)
		{
			shopCar.transform.DOLocalRotate(new Vector3(0,145,0),0.5f).SetEase(Ease.InSine);
		}
		
	}
	
	/// <summary>
	/// Turns the preview to a local Y angle of -180 over 0.5 s.
	/// </summary>
	private void ShowDoor()
	{
		if(shopCar)
		{
			shopCar.transform.DOLocalRotate(new Vector3(0,-180,0),0.5f).SetEase(Ease.InSine);
		}
	}
	
	private void ShowStartPosition()
	{
		if(shopCar)
		{
			shopCar.transform.DOLocalRotate(new Vector3(0,35,0),0.5f).SetEase(Ease.InSine);
		}
	}
	
	/// <summary>
	/// Acts on the shop instance's door through its City2017TaxiDoor, calling Open with 1 and then
	/// Close with 3.
	/// </summary>
	private void OpenDoor() 
	{
		if(shopCar)
		{
			GameObject playerCarBodyDoor = shopCar.GetComponentInChildren<City2017CarPrefab>().door.body;
	
			shopCar.GetComponentInChildren<City2017TaxiDoor>().Open(1);
	
			shopCar.GetComponentInChildren<City2017TaxiDoor>().Close(3);
		}
		
	}

}
