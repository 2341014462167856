/*
 * Checks the car shop, the home car and the home spot against a player car and two car prefabs
 * built by hand in the constructor, which xUnit runs anew for every test. The constructor creates
 * the car hierarchy, the shop with its no-money, opps and special screens, the home spot and the
 * car manager, and wires their fields by name with Set and Make. It registers "Car_Sedan" (scale
 * 1, every part) and "Car_Pickup" (scale 2, nested a level deeper, no second exhaust pipe or trunk
 * brake lights). Tests open the shop with OpenShop, press buttons, run time, and read the wallet,
 * PlayerPrefs and the rebuilt car, which AssertCarBuilt checks part by part.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The car shop, the home car and the home spot, on a scene and car prefabs made here.
public class CarShopTests : SceneTest
{
    // The body's points for the player car's parts: turbos, client points, fuel pistol.
    static readonly string[] Points = { "exhaustPipe1", "exhaustPipe2", "clientDoorPosition", "clientOutDoorPosition", "fuelPistolPosition" };
    readonly City2017CarManager manager;
    readonly City2017GuiCarShop shop;
    readonly City2017GuiCarShopOpps opps;
    readonly City2017GuiCarShopSpecial special;
    readonly City2017HomeSpot spot;
    readonly City2017CarLights lights;
    /// <summary>
    /// covered is the first argument ShowShop gets; it survives a closed shop and is expected
    /// destroyed after a purchase.
    /// </summary>
    readonly GameObject car, body, covered, select, pin, hud;
    /// <summary>
    /// parts[i] is the car's child named Points[i], so index 1 is the second exhaust pipe, the one
    /// a Pickup build must leave inactive.
    /// </summary>
    readonly GameObject[] parts = new GameObject[5];
    /// <summary>
    /// Four children of the current mesh; a build must move them under the new mesh to the prefab's
    /// wheel positions.
    /// </summary>
    readonly Transform[] tires = new Transform[4];

    public CarShopTests()
    {
        new GameObject("ADS").AddComponent<City2017ADS>();
        car = new GameObject("PlayerCar", typeof(Rigidbody), typeof(City2017TaxiDoor));
        var control = car.AddComponent<VehicleControl>();
        body = Child("Body", car);
        GameObject mesh = Child("Mesh", body);
        lights = car.AddComponent<City2017CarLights>();
        // Each public field of City2017CarLights becomes a child of the mesh, so AssertCarBuilt
        // can check that a build moved these light objects under the prefab's lights.
        foreach (FieldInfo f in typeof(City2017CarLights).GetFields())
            f.SetValue(lights, Child(f.Name, mesh));
        for (int i = 0; i < 5; i++)
            parts[i] = Child(Points[i], car);
        for (int i = 0; i < 4; i++)
            tires[i] = Child("Tire", mesh).transform;

        Transform s = UI("CarShop").transform;
        shop = Set(s.gameObject.AddComponent<City2017GuiCarShop>(), "walletLabel", Label("Wallet", s).gameObject,
            "captionLabel", Label("Caption", s).gameObject, "car", control);
        // Each name is both the GameObject's name and the shop field it fills; the three bars also
        // get a stat bar with a fill image, the one the speed check reads.
        foreach (string n in new[] { "buyButton", "buyButtonMini", "buyButtonAd", "closeButton", "loader", "speedBar", "fuelBar", "healtBar" })
        {
            GameObject go = UI(n, s);
            Set(shop, n, go);
            if (n.EndsWith("Bar"))
                Set(go.AddComponent<City2017HudCarStatBar>(), "progressImage", Picture("Fill", go.transform));
        }
        foreach (string n in new[] { "buyButtonCaption", "buyButtonMiniCaption", "buyButtonAdCaption" })
            Set(shop, n, Label(n, s));
        opps = UI("Opps").AddComponent<City2017GuiCarShopOpps>();
        special = Set(UI("Special").AddComponent<City2017GuiCarShopSpecial>(), "priceLabel", Label("Price").gameObject,
            "fallingCoins", new GameObject().AddComponent<ParticleSystem>());
        var noMoney = Set(UI("NoMoney").AddComponent<City2017GuiCarNoMoney>(), "oppsScreen", opps, "specialScreen", special);
        select = UI("CarSelect");
        select.SetActive(false);
        pin = new GameObject();
        spot = Make<City2017HomeSpot>("HomeSpot", "carSelect", select.AddComponent<City2017GUIStartCarSelect>(), "pin", pin, "car", control);
        covered = new GameObject();
        // The car position's scale of 2 is the scale a shop preview is expected to take.
        Transform position = Child("CarPosition", new GameObject()).transform;
        position.localScale = Vector3.one * 2f;
        hud = new GameObject();
        // The manager is given the car's body, mesh, door, part points, lights, tires and
        // collider, all of which AssertCarBuilt checks after a build.
        manager = Make<City2017CarManager>("CarManager", "homeSpot", spot, "shopCamera", new GameObject(),
            "gui3d", new GameObject(), "phoneGui", new GameObject(), "hudGui", hud, "guiCarShop", shop,
            "playerCar", car, "playerCarBody", body, "playerCarBodyMesh", mesh, "playerCarBodyDoor", Child("Door", mesh),
            "playerCarBodyTurbo1", parts[0], "playerCarBodyTurbo2", parts[1], "playerCarClient", parts[2],
            "playerCarClientOut", parts[3], "playerCarFuelPistol", parts[4], "carLights", lights,
            "tireController", Set(car.AddComponent<City2017TireController>(), "tires", tires),
            "carColliderGameObject", Child("Collider", body), "carPositon", position);
        Set(shop, "carManager", manager, "screens", new City2017GuiCarShop.CarShopScreens { noMoneyScreen = noMoney, oppsScreen = opps, specialScreen = special });
        Set(noMoney, "carManager", manager);
        Set(spot, "carManager", manager);
        Prefab("Sedan", 1f);
        Prefab("Pickup", 2f);
    }

    static GameObject Child(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    // Root data (a level down when not full): body, wheels; body data: door (in a holder), points,
    // wheels, collider (two down), lights.
    static void Prefab(string name, float k)
    {
        bool full = k == 1f; // the second exhaust pipe and the trunk brake lights
        var root = new GameObject("Car_" + name);
        // In the Pickup the body and top-level data sit under a child "Car", so the manager must
        // find them a level down.
        GameObject top = full ? root : Child("Car", root);
        GameObject b = Child("Body", top);
        var data = b.AddComponent<City2017CarPrefab>();
        for (int i = 0; i < 5; i++)
            if (full || i != 1)
                Set(data, Points[i], Child(Points[i], b, i, k, -i).transform);
        data.door = new City2017CarPrefab.Door { body = Child("Door", Child("DoorHolder", b)) };
        data.bodyCollider = Child("Collider", Child("Colliders", b));
        data.wheels = new City2017CarPrefab.Wheel();
        FieldInfo[] wheels = typeof(City2017CarPrefab.Wheel).GetFields();
        for (int i = 0; i < 4; i++)
            wheels[i].SetValue(data.wheels, Child("Wheel", b, k, 0, i));
        var l = data.lights = Child("Lights", b).AddComponent<City2017CarPrefabLights>();
        foreach (FieldInfo g in typeof(City2017CarPrefabLights).GetFields())
        {
            // Each light group is a fresh instance of its field's type; the Pickup leaves the
            // trunk brake lights unset.
            object group = System.Activator.CreateInstance(g.FieldType);
            g.SetValue(l, group);
            foreach (FieldInfo f in g.FieldType.GetFields())
                if (full || !f.Name.StartsWith("trunkLightBrake"))
                    f.SetValue(group, Child(f.Name, l.gameObject));
        }
        // These body values (raise k, turn 180, scale k) are what AssertCarBuilt reads back from
        // the mesh transform: y position k, y angle 180, z scale k.
        Set(top.AddComponent<City2017CarPrefab>(), "wheels", data.wheels, "body",
            new City2017CarPrefab.Body { body = b, position = Vector3.up * k, rotation = Vector3.up * 180, scale = Vector3.one * k });
        root.SetActive(false);
        // Registered as "Car_" plus the name, while ShowShop and LoadHomeCar are given the bare
        // name.
        Resources.Register("Car_" + name, root);
    }

    GameObject Mesh()
    {
        // After a build this returns the new mesh, the prefab body the manager put in place of the
        // old one.
        return (GameObject)Get(manager, "playerCarBodyMesh");
    }

    void AssertCarBuilt(float k)
    {
        bool twoPipes = k == 1f;
        GameObject mesh = Mesh();
        var data = mesh.GetComponent<City2017CarPrefab>();
        Assert.Same(body.transform, mesh.transform.parent);
        Assert.Equal(new Vector3(k, 180, k), new Vector3(mesh.transform.localPosition.y, mesh.transform.localEulerAngles.y, mesh.transform.localScale.z));
        Assert.Same(mesh.transform, ((GameObject)Get(car.GetComponent<City2017TaxiDoor>(), "door")).transform.parent);
        Assert.True(new[] { lights.topLightON, lights.tailLightBrakeR_ON, lights.trunkLightRevR_ON }.All(o => o.transform.parent == data.lights.transform));
        Assert.Equal(twoPipes, parts[1].activeSelf);
        for (int i = 0; i < 5; i++)
            if (twoPipes || i != 1)
                Assert.Equal(((Transform)Get(data, Points[i])).position, parts[i].transform.position);
        for (int i = 0; i < 4; i++)
            Assert.True(tires[i].parent == mesh.transform && tires[i].localPosition == new Vector3(k, 0, i));
        // By Unity's object-to-bool conversion, the prefab's back-right wheel object no longer
        // exists after the build.
        Assert.False(data.wheels.wheelBackright);
        Assert.Same(body.transform, data.bodyCollider.transform.parent);
        Assert.Equal(2, body.transform.childCount); // the old body and collider are gone
        Assert.Empty(Exceptions());
    }

    bool Shown(string field)
    {
        return ((GameObject)Get(shop, field)).activeSelf;
    }

    GameObject OpenShop(float wallet, string name, float price)
    {
        City2017DataStore.AddMoney(wallet);
        Player.Step();
        manager.ShowShop(covered, name, price, 3f, 4f, 5f);
        Run(3.5f);
        return (GameObject)Get(manager, "shopCar");
    }

    [Theory]
    [InlineData("Sedan", 1f)]
    [InlineData("Pickup", 2f)] // no second exhaust pipe
    public void BuyingAtFullPriceStoresAndFitsTheCar(string name, float k)
    {
        City2017CarSettings.SetFuelPercent(0.5f);
        City2017CarSettings.SetConditionPercent(0.5f);
        // 12395 in the wallet against a price of 12345 leaves 50 after the purchase; closing first
        // spends nothing, and the second open adds nothing.
        GameObject mesh = Mesh(), preview = OpenShop(12395f, name, 12345f);
        shop.CloseScreen(); // the close button buys nothing
        Run(1f);
        Assert.False(preview || shop.gameObject.activeSelf || PlayerPrefs.HasKey("Car_player_name"));
        Assert.True(covered && hud.activeSelf && mesh == Mesh());

        preview = OpenShop(0f, name, 12345f);
        // The preview is turned to 145° and takes the car position's scale of 2.
        Assert.Equal(145f, preview.transform.localEulerAngles.y, 3);
        Assert.Equal(Vector3.one * 2f, preview.transform.localScale);
        Assert.Equal(0.6f, ((GameObject)Get(shop, "speedBar")).GetComponentInChildren<Image>().fillAmount, 3);
        Assert.Equal("BUY - $12,345", ((Text)Get(shop, "buyButtonCaption")).text);
        Assert.True(shop.gameObject.activeSelf && Shown("buyButton") && Shown("closeButton") && !Shown("buyButtonAd") && !hud.activeSelf);

        shop.NormalPriceButtonPress();
        Run(1f);
        Assert.Equal(50f, City2017DataStore.GetWallet());
        Assert.Equal(1, PlayerPrefs.GetInt("Car_" + name + "_is_bought"));
        Assert.Equal(name, PlayerPrefs.GetString("Car_player_name"));
        Assert.Equal(new[] { 3f, 4f, 5f }, new[] { "speed", "fuel", "condition" }.Select(n => PlayerPrefs.GetFloat("Car_" + name + "_" + n)));
        // The purchase refills fuel and condition from 0.5 each to 1, so their sum is 2.
        Assert.Equal(2f, City2017CarSettings.FuelPercent() + City2017CarSettings.ConditionPercent());
        Assert.False(covered || preview || shop.gameObject.activeSelf || !hud.activeSelf);
        AssertCarBuilt(k);
    }

    [Fact]
    public void HalfPriceWithAnAdOrOnlyFullPriceAfterAnUnfinishedAd()
    {
        Application.isEditor = true;
        OpenShop(499f, "Sedan", 1000f); // short of half: no ad offer
        Assert.True(Shown("buyButton") && !Shown("buyButtonAd"));
        shop.CloseScreen();
        OpenShop(1f, "Sedan", 1000f); // exactly half is enough
        Assert.Equal("BUY - $500", ((Text)Get(shop, "buyButtonAdCaption")).text);
        Assert.True(Shown("buyButtonAd") && Shown("buyButtonMini") && !Shown("buyButton"));
        bool again = true; // the player taps again as the ad starts: one purchase
        // It stays subscribed for the rest of the test but acts only on its first call.
        City2017ADS.RewardedAdsStartShow += () => { if (again) { again = false; shop.HalfNormalPriceAdButtonPress(); } };
        City2017ADS.RewardedAdComplete += () => { };
        shop.HalfNormalPriceAdButtonPress();
        Run(1f);
        Assert.True(City2017DataStore.GetWallet() == 0f && PlayerPrefs.GetString("Car_player_name") == "Sedan" && !shop.gameObject.activeSelf);
        AssertCarBuilt(1f);

        // The player leaves the ad early: the SDK's listener raises RewardedAdInComplete.
        City2017ADS.RewardedAdsStartShow += () => ((City2017ADS.adsDelegate)typeof(City2017ADS)
            .GetField("RewardedAdInComplete", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))();
        // The wallet goes from 0 to 9000 against a half price of 7500, enough for the ad offer;
        // the aborted ad keeps all 9000 and leaves only the full-price button.
        OpenShop(9000f, "Pickup", 15000f);
        shop.HalfNormalPriceAdButtonPress();
        Run(1f);
        Assert.Equal(9000f, City2017DataStore.GetWallet());
        Assert.True(Shown("buyButton") && !Shown("buyButtonAd") && !Shown("buyButtonMini") && shop.gameObject.activeSelf);
    }

    [Fact]
    public void ShortOfMoneyTheSpecialOfferAdAdds2000()
    {
        Application.isEditor = true;
        OpenShop(600f, "Sedan", 1000f);
        // With 600 against 1000 this only opens the opps screen, and closing it leaves the special
        // screen shut.
        shop.NormalPriceAdButtonPress(); // the mini button: no special offer
        opps.Close();
        Assert.False(special.gameObject.activeSelf || opps.gameObject.activeSelf);
        shop.CloseScreen();

        GameObject preview = OpenShop(0f, "Sedan", 2000f);
        // Full price with 600 of 2000 opens the opps screen and hides the preview; closing opps,
        // then special, brings the preview back and spends nothing.
        shop.NormalPriceButtonPress();
        Assert.True(opps.gameObject.activeSelf && !preview.activeSelf);
        opps.Close();
        special.Close();
        Assert.True(City2017DataStore.GetWallet() == 600f && preview.activeSelf);
        shop.NormalPriceButtonPress();
        opps.Close();
        Assert.Equal("GET $2,000", ((GameObject)Get(special, "priceLabel")).GetComponent<Text>().text);
        // The special ad adds 2000: 600 becomes 2600, shown in the wallet label, with every
        // overlay closed.
        special.ShowAd();
        Run(0.5f);
        Assert.Equal(2600f, City2017DataStore.GetWallet());
        Assert.Equal("$ 2,600", shop.GetComponentInChildren<Text>().text);
        Assert.True(preview.activeSelf && shop.gameObject.activeSelf && !special.gameObject.activeSelf && !opps.gameObject.activeSelf);
    }

    [Fact]
    public void TheHomeCarIsFittedAtTheStartSpot()
    {
        Player.Step();
        GameObject mesh = Mesh();
        manager.LoadHomeCar("Taxi"); // no such prefab
        Run(0.5f);
        Assert.Contains("Prefab not found", log);
        Assert.Same(mesh, Mesh());
        manager.LoadHomeCar("Pickup");
        Run(0.5f);
        // The home car goes to a fixed start spot facing 90°, with physics on.
        Assert.Equal(new Vector3(-1816.3f, 22.52f, 382.6f), car.transform.position);
        Assert.Equal(90f, car.transform.eulerAngles.y, 3);
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        AssertCarBuilt(2f);
        Assert.False(PlayerPrefs.HasKey("Car_player_name") || PlayerPrefs.HasKey("Car_Pickup_is_bought"));
        Assert.False((GameObject)Get(manager, "shopCar"));
    }

    [Fact]
    public void BackHomeBelow60TheCarSelectOpensOnce()
    {
        var other = car.AddComponent<BoxCollider>();
        Run(0.5f);
        // Inside the spot at the start there is no car select and the pin is hidden at zero scale;
        // leaving shows the pin.
        Assert.False(select.activeSelf || pin.transform.localScale != Vector3.zero);

        spot.SendMessage("OnTriggerExit", other);
        Run(0.5f);
        Assert.False(select.activeSelf || pin.transform.localScale != Vector3.one);

        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 17); // 61.2
        // Entering above 60 km/h only hides the pin; slowing below it while still inside opens the
        // select within 0.1 s.
        spot.SendMessage("OnTriggerEnter", other);
        Run(0.5f);
        Assert.False(select.activeSelf || pin.transform.localScale != Vector3.zero);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 16); // 57.6
        Run(0.1f);
        Assert.True(select.activeSelf);
        // Once closed, the select does not reopen while the car stays in the spot.
        select.SetActive(false);
        Run(0.5f);
        Assert.False(select.activeSelf);
    }
}
