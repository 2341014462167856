/*
 * Drives the city scene's components through a test harness. Each test builds bare GameObjects and
 * fills their fields by name with Make and Set. It then drives them with Player.Step, with Run for
 * simulated seconds, with SendMessage for trigger events and with direct public calls. It asserts
 * on transforms, animator states, static counters and HUD text. The helpers Hit, Prefab, Walker,
 * Street and Detector build the trigger colliders, inactive templates, pedestrians, spawning
 * streets and rotated lane detectors that the tests share.
 */
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The world's pedestrians, traffic, respawn, trash, water and scene scripts, run
// from their Start, frames, trigger messages and public calls.
public class WorldTests : SceneTest
{
    /// <summary>
    /// Gives the scripts a named box collider to receive as the other side of a trigger. They tell
    /// colliders apart by name (a Bus and a CarViewCollider at the same spawn act differently), and
    /// the optional parent ties the collider to a car.
    /// </summary>
    private static Collider Hit(string name, GameObject parent = null)
    {
        var go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        return go.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// Templates stay inactive, so under Unity's rules their components get no Awake or Start. The
    /// tests look only at the copies the scripts make, such as the "Can (Clone)" trash.
    /// </summary>
    private static GameObject Prefab(string name, params System.Type[] components)
    {
        var go = new GameObject(name, components);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// A pedestrian that walks from road to target and counts on the given lane generator. Its
    /// Front child carries the front collider whose triggers pause it, and is child 0 so the first
    /// test can reach it by index.
    /// </summary>
    private static GameObject Walker(City2017TrafficLineGenerator line, Vector3 road, Vector3 target)
    {
        var go = new GameObject("Walker", typeof(Animator), typeof(StartAnimation));
        Set(go.AddComponent<City2017NPC>(), "roadPositon", road, "startPosition", road, "targetPosition", target, "lineGenerator", line);
        new GameObject("Front", typeof(City2017NPCFrontCollider)).transform.SetParent(go.transform, false);
        return go;
    }

    // A street along z from 0 to 40 with two spawn points (z 0 and 20).
    private static NPCStreet Street(GameObject player, int maxCars)
    {
        // The waypoints are 20 apart, so a street car asserted at z 20 after two seconds moves
        // about 10 units per second.
        Transform[] points = Enumerable.Range(0, 3).Select(i => new GameObject("W").transform).ToArray();
        for (int i = 0; i < 3; i++)
            points[i].position = new Vector3(0f, 0f, 20f * i);
        GameObject car = Prefab("StreetCar", typeof(StreetNPC));
        GameObject spawn = Prefab("Spawn");
        // The spawn template holds the car template and the player; its copies appear under the
        // street, one per spawn point.
        Set(spawn.AddComponent<NPCStreetSpawn>(), "npCarPrefab", car, "playerCar", player);
        return Make<NPCStreet>("Street", "pathContainer", Make<BezierPathManager>("Path", "waypoints", points), "spawnPrefab", spawn, "maxCars", maxCars);
    }

    [Fact]
    public void PedestrianWalksTurnsPausesForWhatIsInFrontAndGoesFarFromThePlayer()
    {
        var player = new GameObject("Player");
        // Distances are measured from this player at the origin: the walker at z 170 is removed
        // within a second, while the one at z 0 stays, and npcCounter drops from 2 to 1.
        Make<City2017TrafficManager>("Traffic", "playerCar", player);
        var line = Make<City2017TrafficLineGenerator>("Line", "npcCounter", 2);
        GameObject near = Walker(line, new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 10f));
        GameObject far = Walker(line, new Vector3(0f, 0f, 170f), new Vector3(0f, 0f, 180f));
        Animator anim = near.GetComponent<Animator>();
        Run(1f);
        Assert.False(far);
        Assert.Equal(1, line.npcCounter);
        // Walking speed is about 3 units per second: z 0 to z 3 in one second.
        Assert.Equal(3f, near.transform.position.z, 0.1f);
        Assert.Equal("walk", anim.state);

        // At that speed 2.5 s more would reach z 10.5. The walker stops at 9 instead, one short of
        // its target at 10, and starts the left 180 turn with root motion so the animation moves
        // it.
        Run(2.5f);
        Assert.Equal(9f, near.transform.position.z, 0.1f);
        Assert.Equal("turn 180 left", anim.state);
        Assert.True(anim.applyRootMotion);
        // The turn ends only on this animation-event message. Then root motion is off and the
        // walker heads back, 3 units in a second to z 6.
        near.SendMessage("Turn180LeftComplete");
        Run(1f);
        Assert.Equal(6f, near.transform.position.z, 0.1f);
        Assert.False(anim.applyRootMotion);

        GameObject front = near.transform.GetChild(0).gameObject;
        Collider other = Hit("Bus");
        // Anything in the front trigger stops the walker in idle.
        front.SendMessage("OnTriggerEnter", other);
        Run(1f);
        Assert.Equal("idle", anim.state);
        front.SendMessage("OnTriggerExit", other);
        // After the exit the pause outlasts 1.9 s, with z still 6. By 2.9 s it is at 3.3, which is
        // 2.7 back, or about 0.9 s of walking at 3 per second, so it resumes about two seconds
        // after the exit.
        Run(1.9f);
        Assert.Equal(6f, near.transform.position.z, 0.1f);
        Run(1f);
        Assert.Equal("walk", anim.state);
        Assert.Equal(3.3f, near.transform.position.z, 0.1f);

        // 200 units from the player the near walker is destroyed within 0.1 s and the counter
        // reaches 0.
        player.transform.position = new Vector3(0f, 0f, -200f);
        Run(0.1f);
        Assert.False(near);
        Assert.Equal(0, line.npcCounter);
    }

    [Fact]
    public void AHitPedestrianFallsAsARagdollAndFinesThePlayerOnTheHudTicket()
    {
        var scene = new OpeningScene();
        Player.Step();
        // The scene is started by one Step before the HUD is shown with the accelerator steering
        // type, then the ticket's texts are read from its private fields.
        scene.hud.Show(City2017UserSteeringType.ACCELERATOR);
        NPC Pedestrian(bool client, GameObject spot)
        {
            // Each pedestrian has an inactive ragdoll child holding one bone; the second is marked
            // as a client with a spot.
            var go = new GameObject("Pedestrian", typeof(Animator), typeof(CapsuleCollider));
            GameObject ragDoll = new GameObject("RagDoll");
            ragDoll.transform.SetParent(go.transform, false);
            new GameObject("Bone").transform.SetParent(ragDoll.transform, false);
            ragDoll.SetActive(false);
            return Set(go.AddComponent<NPC>(), "ragDoll", ragDoll, "isClient", client, "spot", spot);
        }
        GameObject spot = new GameObject("Spot");
        NPC walker = Pedestrian(false, null), client = Pedestrian(true, spot);
        Player.Step();
        Text price = (Text)Get(scene.ticket, "priceText"), text = (Text)Get(scene.ticket, "ticketText");

        // A CarBody hit turns the pedestrian into a ragdoll within 1.1 s: animator and capsule
        // collider off, the ragdoll shown, and both of its transforms moved to layer 31.
        walker.SendMessage("OnTriggerEnter", Hit("CarBody"));
        Run(1.1f);
        Assert.False(walker.GetComponent<Animator>().enabled);
        Assert.False(walker.GetComponent<CapsuleCollider>().enabled);
        GameObject ragdoll = walker.transform.GetChild(0).gameObject;
        Assert.True(ragdoll.activeSelf);
        Assert.Equal(new[] { 31, 31 }, ragdoll.GetComponentsInChildren<Transform>().Select(t => t.gameObject.layer));
        // A plain pedestrian costs 100: the wallet reads -100 and the ticket shows -$100 with
        // ACCIDENT on an enabled canvas.
        Assert.Equal(-100f, City2017DataStore.GetWallet());
        Assert.Equal("-$100", price.text);
        Assert.Equal("ACCIDENT", text.text);
        Assert.True(scene.ticket.GetComponent<Canvas>().enabled);

        // 4.5 s later the client is hit. The ticket shows only this fine, -$200, while the wallet
        // adds it up to -300, and the client's spot is destroyed.
        Run(4.5f);
        client.SendMessage("OnTriggerEnter", Hit("CarBody"));
        Run(1.1f);
        Assert.Equal(-300f, City2017DataStore.GetWallet());
        Assert.Equal("-$200", price.text);
        Assert.False(spot);
    }

    [Theory]
    [InlineData(1, 10)] // the street holds one car
    [InlineData(2, 1)]  // the city holds one car
    public void StreetCarsSpawnForThePlayersViewWithinTheLimitsAndFreeTheirSpawnAtThePathsEnd(int streetMax, int cityMax)
    {
        // The city cap is static and set before the street exists. Each case leaves room for one
        // car, through the street's limit in the first and the city's in the second.
        StreetSettings.maxCars = cityMax;
        var player = new GameObject("Player");
        NPCStreet street = Street(player, streetMax);
        Player.Step();
        NPCStreetSpawn[] spawns = street.GetComponentsInChildren<NPCStreetSpawn>();
        Assert.Equal(new[] { 0f, 20f }, spawns.Select(s => s.transform.position.z));

        // Only a trigger named CarViewCollider spawns; a Bus creates nothing.
        spawns[0].SendMessage("OnTriggerEnter", Hit("Bus"));
        Assert.Empty(Object.FindObjectsOfType<StreetNPC>());
        spawns[0].SendMessage("OnTriggerEnter", Hit("CarViewCollider"));
        // The second view is refused by whichever limit is 1, so the single car belongs to the
        // first spawn and the city count is 1.
        spawns[1].SendMessage("OnTriggerEnter", Hit("CarViewCollider"));
        StreetNPC car = Object.FindObjectsOfType<StreetNPC>().Single();
        Assert.Same(spawns[0], car.spawn);
        Assert.Equal(1, StreetSettings.count);

        // At 10 per second the car is at z 20 after 2 s and at the path end, z 40, by about 4 s.
        // There it is destroyed, the city, street and spawn counts all return to 0, and the other
        // spawn can fill the freed place.
        Run(2f);
        Assert.Equal(20f, car.transform.position.z, 0);
        Run(2.1f);
        Assert.False(car);
        Assert.Equal(0, StreetSettings.count + street.count + spawns[0].childCount);
        spawns[1].SendMessage("OnTriggerEnter", Hit("CarViewCollider"));
        Assert.Single(Object.FindObjectsOfType<StreetNPC>());
    }

    // A street's detector under its lane generator, turned 90 degrees at x 50.
    private static City2017TrafficDetector Detector(bool fourLine)
    {
        var line = Make<City2017TrafficLineGenerator>("Line", "isFourLine", fourLine);
        // Turned 90 degrees about y, the line's local x axis points along world -z, so a lane
        // offset d along local x lands at world z -d.
        line.transform.position = new Vector3(50f, 0f, 0f);
        line.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        var detector = new GameObject("Detector").AddComponent<City2017TrafficDetector>();
        detector.transform.SetParent(line.transform, false);
        return detector;
    }

    [Theory]
    [InlineData(true, 3.75f)]
    [InlineData(false, -1.15f)]
    public void RespawnPutsTheCarOnTheLastStreetOrTheStartAndClearsTheWorld(bool fourLine, float lane)
    {
        var scene = new OpeningScene();
        GameObject car = scene.playerCar;
        Collider body = Hit("Body", car);
        // One stored start: position (5, 1, 5) with a yaw of 180.
        var respawn = Make<City2017CarRespawn>("Respawn", "car", car, "hand", new GameObject("Hands").AddComponent<hands>(),
            "positions", new[] { new Vector3(5f, 1f, 5f) }, "rotations", new[] { new Vector3(0f, 180f, 0f) });
        var clients = Make<City2017ClientMenager>("Clients");
        var bonuses = Make<City2017BonusMenager>("Bonuses");
        Make<City2017TrashMenager>("Trash", "trashObjects", new[] { Prefab("Can").transform });
        NPCStreet street = Street(car, 1);
        City2017TrafficDetector detector = Detector(fourLine);
        Player.Step();
        // A client and a bonus are added after the first Step, and one street car is created
        // directly, so respawn has something to clear.
        new GameObject("Client").transform.parent = clients.transform;
        new GameObject("Bonus").transform.parent = bonuses.transform;
        street.GetComponentInChildren<NPCStreetSpawn>().CreateNPCar();
        car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);

        // While the car is paused, Respawn takes no lock.
        City2017CarSettings.SetCarStatus(CarStatus.Pause);
        respawn.Respawn();
        Assert.False(City2017CarRespawn.IsLocked());
        City2017CarSettings.SetCarStatus(CarStatus.Run);
        // With no street detected the car goes to the stored start, yaw 180, and respawn stays
        // locked about a second. By 1.02 s the lock is off and clients, bonuses, street cars and
        // velocity are all cleared.
        respawn.Respawn();
        Assert.Equal(new Vector3(5f, 1f, 5f), car.transform.position);
        Assert.Equal(180f, car.transform.eulerAngles.y, 0.01f);
        Assert.True(City2017CarRespawn.IsLocked());
        Run(1.02f);
        Assert.False(City2017CarRespawn.IsLocked());
        Assert.Equal(0, clients.transform.childCount + bonuses.transform.childCount);
        Assert.Empty(Object.FindObjectsOfType<StreetNPC>());
        Assert.Equal(Vector3.zero, car.GetComponent<Rigidbody>().velocity);

        // A VehicleControl car that isn't the player's doesn't set the street, so respawn still
        // uses the start.
        detector.SendMessage("OnTriggerEnter", Hit("OtherCar", new GameObject("Other", typeof(VehicleControl))));
        car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
        respawn.Respawn();
        Assert.Equal(new Vector3(5f, 1f, 5f), car.transform.position);
        // Once the player's body passes the detector, respawn uses that street. The car goes to x
        // 50, 0.25 up, with the lane offset (3.75 on four lines, -1.15 otherwise) turned into z
        // -3.75 or 1.15, and a yaw of 90. The out camera sits 3 up and 7 behind in the car's
        // frame.
        detector.SendMessage("OnTriggerEnter", body);
        respawn.Respawn();
        Assert.Equal(new Vector3(50f, 0.25f, -lane), car.transform.position);
        Assert.Equal(90f, car.transform.eulerAngles.y, 0.01f);
        Assert.Equal(car.transform.TransformPoint(new Vector3(0f, 3f, -7f)), ((GameObject)Get(scene.cameras, "outCamera")).transform.position);
        Assert.True(City2017CarRespawn.IsLocked());
        Run(1.02f);
        Assert.False(City2017CarRespawn.IsLocked());
        Assert.Equal(3, log.Count(l => l == "Stats: HUD - Respawn - Press"));
    }

    [Fact]
    public void AStreetEnteredPutsTrashAtTheRoadsideTypesInTurnAtMostThreeAndFarTrashGoes()
    {
        var car = new GameObject("Car", typeof(VehicleControl));
        Collider body = Hit("Body", car);
        Make<City2017TrafficManager>("Traffic", "playerCar", car);
        // Two trash templates, taken in turn.
        Make<City2017TrashMenager>("Trash", "trashObjects", new[] { Prefab("Can").transform, Prefab("Bag").transform });
        City2017TrafficDetector detector = Detector(false);
        Player.Step();
        // Four entries of the player's body: the first three place Can, Bag and Can, and the
        // fourth is refused by the cap of three.
        for (int i = 0; i < 4; i++)
            detector.SendMessage("OnTriggerEnter", body);
        Player.Step();
        City2017Trash[] trash = detector.GetComponentsInChildren<City2017Trash>();
        Assert.Equal(new[] { "Can (Clone)", "Bag (Clone)", "Can (Clone)" }, trash.Select(t => t.name));
        // Each piece lies 2 to either side of the detector and 0.015 up; the sign flip folds both
        // sides into one check.
        Assert.All(trash, t => Assert.Equal(new Vector3(2f, 0.015f, 0f), Vector3.Scale(t.transform.localPosition, new Vector3(Mathf.Sign(t.transform.localPosition.x), 1f, 1f))));
        Assert.Equal(3, City2017TrashMenager.GetCount());

        // 200 away from the player all trash is removed and the count returns to 0.
        car.transform.position = new Vector3(0f, 0f, -200f);
        Player.Step();
        Assert.Empty(Object.FindObjectsOfType<City2017Trash>());
        Assert.Equal(0, City2017TrashMenager.GetCount());
        // The refused fourth entry took no turn, so after Can, Bag, Can the next piece is a Bag.
        detector.SendMessage("OnTriggerEnter", body);
        Assert.Equal("Bag (Clone)", detector.GetComponentInChildren<City2017Trash>().name);
    }

    [Fact]
    public void ACarBelowTheWaterSplashesOnceIsPushedUpAndShowsTheOverlayWithTheCameraUnder()
    {
        var scene = new OpeningScene();
        GameObject car = scene.playerCar, screen = new GameObject("WaterScreen");
        screen.SetActive(false);
        var splash = new GameObject("Splash").AddComponent<AudioSource>();
        Make<City2017Water>("Water", "car", car, "waterScreen", screen, "splashAudio", splash);
        Transform camera = ((GameObject)Get(scene.cameras, "outCamera")).transform;
        // Car at y -1 under the water, camera above at y 5. Within 0.1 s the splash plays, the
        // status is Water and the car is pushed up at 2500, but the overlay stays off while the
        // camera is above.
        camera.position = new Vector3(0f, 5f, 0f);
        car.transform.position = new Vector3(0f, -1f, 0f);
        Run(0.1f);
        Assert.True(splash.isPlaying);
        Assert.Equal(CarStatus.Water, City2017CarSettings.GetCarStatus());
        Assert.Equal(2500f, car.GetComponent<Rigidbody>().velocity.y);
        Assert.False(screen.activeSelf);

        // With the camera also under, the overlay shows, and the splash, stopped by hand, doesn't
        // play again.
        splash.Stop();
        camera.position = new Vector3(0f, -1f, 0f);
        Player.Step();
        Assert.True(screen.activeSelf);
        Assert.False(splash.isPlaying);
        // Unlock hides the overlay, and with the car still below, the next frame splashes again.
        City2017Water.Unlock();
        Assert.False(screen.activeSelf);
        Player.Step();
        Assert.True(splash.isPlaying);
    }

    [Fact]
    public void ThePatientLiesOnTheAmbulanceThenComesDownWithTheStretcher()
    {
        GameObject ambulance = new GameObject("Ambulance"), patient = new GameObject("Patient"), stretcher = new GameObject("Stretcher");
        ambulance.transform.position = new Vector3(10f, 0f, 0f);
        stretcher.transform.SetParent(ambulance.transform, false);
        var pedestrian = new GameObject("Pedestrian", typeof(Animator), typeof(StartAnimation));
        var people = Make<AmbulancePeoples>("People", "patient", patient, "pedestrian", pedestrian, "ambulance", ambulance, "stretcher", stretcher);
        Player.Step();
        // The pedestrian goes idle and the patient is placed at the ambulance plus (0.3, 4, 0.15).
        people.SetAnimationStartPosition();
        Assert.Equal("idle", pedestrian.GetComponent<Animator>().state);
        Assert.Equal(new Vector3(10.3f, 4f, 0.15f), patient.transform.position);
        // By 0.3 s the stretcher is at its top, 4.5 up and 0.852 forward.
        Run(0.3f);
        Assert.Equal(new Vector3(0f, 4.5f, 0.852f), stretcher.transform.localPosition);
        // Both come down together: at 1.3 s they are at half height (patient 2 of 4, stretcher
        // 2.25 of 4.5), and by 2.4 s both reach 0, the patient at its (0.3, 0.15) offset.
        Run(1f);
        Assert.Equal(2f, patient.transform.localPosition.y, 0.05f);
        Assert.Equal(2.25f, stretcher.transform.localPosition.y, 0.05f);
        Run(1.1f);
        Assert.Equal(new Vector3(0.3f, 0f, 0.15f), patient.transform.localPosition);
        Assert.Equal(0f, stretcher.transform.localPosition.y);
    }

    [Fact]
    public void TheNamedCharacterRunsTheCheckpointsListAndTheHydrantEndsTheLevel()
    {
        GameObject end = new GameObject("EndLevel"), door = new GameObject("Door"), sign = new GameObject("Sign");
        end.SetActive(false);
        sign.SetActive(false);
        Make<LevelCore>("Level", "endLevel", end);
        var actor = new GameObject("Actor", typeof(Animator), typeof(StartAnimation));
        // Only a collider named Taxi fires the checkpoint. Each target is paired with a function
        // name, and any argument follows a comma.
        var checkpoint = Make<InteractiveCheckpoint>("Checkpoint", "characterName", "Taxi");
        var hydrant = new GameObject("Hydrant", typeof(ParticleEmitter), typeof(ParticleSystem));
        Set(hydrant.AddComponent<Hydrant>(), "emiter", hydrant.GetComponent<ParticleEmitter>(), "emiter2", hydrant.GetComponent<ParticleSystem>(),
            "nextTargetObject", new[] { checkpoint.gameObject }, "nextTargetFuntcionName", new[] { "ShowEndLevel" });
        Set(checkpoint, "nextTargetObject", new[] { door, sign, actor, actor, actor, hydrant },
            "nextTargetFuntcionName", new[] { "Deactive", "Active", "PlayAnimation,wave", "Sleep,1", "CrossFadeAnimation,run", "Example" });
        Player.Step();
        checkpoint.SendMessage("OnTriggerEnter", Hit("Bus"));
        Assert.True(door.activeSelf);
        // Taxi runs the list in order up to Sleep,1: door off, sign on, wave played. The rest
        // waits a second, and re-entering doesn't restart it.
        checkpoint.SendMessage("OnTriggerEnter", Hit("Taxi"));
        Assert.False(door.activeSelf);
        Assert.True(sign.activeSelf);
        Assert.Equal("wave", actor.GetComponent<Animator>().state);
        checkpoint.SendMessage("OnTriggerEnter", Hit("Taxi")); // again during the sleep: the rest still waits
        Assert.Equal("wave", actor.GetComponent<Animator>().state);
        // After the sleep the actor crossfades to run and the hydrant starts emitting. By 2.1 s
        // both emitters are off, and the end level is still hidden at that point but shown by 3.2
        // s.
        Run(1.1f);
        Assert.Equal("run", actor.GetComponent<Animator>().state);
        Assert.True(hydrant.GetComponent<ParticleEmitter>().emit);
        Run(1f);
        Assert.False(hydrant.GetComponent<ParticleEmitter>().emit || hydrant.GetComponent<ParticleSystem>().enableEmission);
        Assert.False(end.activeSelf);
        Run(1.1f);
        Assert.True(end.activeSelf);
    }

    [Fact]
    public void SceneSetUpTurnsOnLod0AndTheCityAndRemovesThePavementsMeshColliders()
    {
        GameObject lod0 = Prefab("Lod0"), lod1 = Prefab("Lod1"), city = Prefab("City"), city2 = Prefab("City2");
        // The second Lod has only a city, and that city is still turned on.
        Make<City2017Lod>("Lod", "lod0", lod0, "lod1", lod1, "city", city);
        Make<City2017Lod>("Lod2", "city", city2);
        var pavements = new GameObject("Pavements");
        // One pavement has only a mesh collider, the other a mesh and a box collider. After a Step
        // every mesh collider is gone and the box stays.
        foreach (var kinds in new[] { new[] { typeof(MeshCollider) }, new[] { typeof(MeshCollider), typeof(BoxCollider) } })
            new GameObject("Pavement", kinds).transform.SetParent(pavements.transform, false);
        pavements.AddComponent<Pavements>();
        Player.Step();
        Assert.True(lod0.activeSelf && city.activeSelf && city2.activeSelf);
        Assert.False(lod1.activeSelf);
        Assert.Empty(pavements.GetComponentsInChildren<MeshCollider>());
        Assert.Single(pavements.GetComponentsInChildren<BoxCollider>());
    }
}
