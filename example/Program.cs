// The start: plays Unity's part (builds the scene, runs frames) and the player's (typed lines become
// taps), one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

// The first argument names the market without regard to case, so "amazon" gives Market.Amazon, and
// no argument gives GooglePlay; an unknown name throws here, outside the command loop's catch, so
// the program stops.
Market market = args.Length > 0 ? Enum.Parse<Market>(args[0], true) : Market.GooglePlay;
// This is set before BuildScene because AddComponent sends Awake at once and the first
// Engine.Frame sends Start, so any read of the game id in them already sees this value.
Advertisement.gameId = "1000001";
// A view of zone "vz-reward", which BuildScene makes every market's rewarded zone, raises
// AdColony's reward event with currency "coins" and amount 1; views of other zones grant nothing.
AdColony.Ads.RewardedZones["vz-reward"] = ("coins", 1);

// This list holds every AdsManager built, one more after each "load". PrintView counts them
// through Object's bool conversion, so destroyed ones drop out of the count.
List<AdsManager> managers = new List<AdsManager>();
// Each BuildScene reassigns these fields, so after "load" they refer to the new scene's objects.
Transform car = null;
RCC_CarControllerV3 carController = null;
GameObject controls = null;
CarLine route = null;
Mesh ribbon = null;
LineRenderer line = null;

// The scene as the game's scene holds it: the road runs from (0, 0, 0) with two bends to (20, 0, 40).
void BuildScene() {
    // The road's area is 2 and its half-width 2; PrintView's mask 4 is 1 << 2, so it includes this
    // area. The car's start (0, 0, 2) lies on the first segment.
    NavMesh.BakeRoad(2, 2, new Vector3(0, 0, 0), new Vector3(0, 0, 20), new Vector3(20, 0, 20), new Vector3(20, 0, 40));

    AdsManager ads = new GameObject().AddComponent<AdsManager>();
    ads.market = market;
    ads.adcolonyAppId_GP = ads.adcolonyZone_GP = "vz-gp";
    ads.adcolonyAppId_Am = ads.adcolonyZone_Am = "vz-am";
    ads.adcolonyAppId_ios = ads.adcolonyZone_ios = "vz-ios";
    ads.adcolonyZoneV4VC_GP = ads.adcolonyZoneV4VC_Am = ads.adcolonyZoneV4VC_ios = "vz-reward";
    // At 0.1 s a frame, this 2.5 s delay is 25 frames, which is "wait 2.5".
    ads.delayBetweenAds = 2.5f;
    managers.Add(ads);

    // GarageControllerNew and Converter each add their prize to the PlayerPrefs money when their
    // Reward runs.
    new GameObject().AddComponent<GarageControllerNew>();
    new GameObject().AddComponent<Converter>();

    // An empty object; "controls on|off" only flips its activeSelf, and Engine.Frame skips the
    // components of inactive objects.
    controls = new GameObject();
    GameObject carObject = new GameObject();
    car = carObject.transform;
    car.position = new Vector3(0, 0, 2);
    carController = carObject.AddComponent<RCC_CarControllerV3>();
    carObject.AddComponent<CarComponents>().controllerButtons = controls;

    GameObject point = new GameObject();
    point.AddComponent<NavMeshAgent>();
    CarNavMesh carNavMesh = point.AddComponent<CarNavMesh>();
    carNavMesh.car = car;

    GameObject target = new GameObject();
    target.transform.position = new Vector3(20, 0, 38);
    GameObject routeObject = new GameObject();
    ribbon = routeObject.AddComponent<MeshFilter>().mesh;
    line = routeObject.AddComponent<LineRenderer>();
    route = routeObject.AddComponent<CarLine>();
    route.target = target.transform;
    route.point = carNavMesh;
    // One 0.1 s frame gives every new behaviour its Start and first Update, and delivers the
    // AdColony ads requested in it, before the first view prints.
    Engine.Frame(0.1f);
}

void PrintView() {
    Vector3 helper = route.point.transform.position;
    NavMeshPath path = new NavMeshPath();
    // If the helper or the target is more than 2 from the road, CalculatePath leaves corners empty
    // and the route prints as blank.
    NavMesh.CalculatePath(helper, route.target.position, 4, path);
    // Three indices make one triangle, so 12 indices print as 4 triangles.
    string drawing = route.myDraw
        ? "ribbon " + ribbon.vertices.Length + " vertices, " + ribbon.triangles.Length / 3 + " triangles"
        : "line " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
    // Money reads 0 until something pays.
    Console.WriteLine("money " + PlayerPrefs.GetInt(GarageControllerNew.MoneyKey) + " | handbrake " + carController.handbrakeInput
        + " | route " + string.Join(" ", path.corners) + " | " + drawing + " | helper " + helper
        + " | AdsManagers " + managers.Count(m => m) + ", the first " + (managers[0] ? "stands" : "is gone"));
}

BuildScene();
PrintView();

string input;
while ((input = Console.ReadLine()) != null) {
    // Empty entries are dropped, so "wait  1" still parses. A blank line gives no first word,
    // which falls to default and prints the usage.
    string[] word = input.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    AdsManager ads = AdsManager.Instance;

    try {
        switch (word.FirstOrDefault()) {
            case "wait":
                // Seconds become 0.1 s frames, so "wait 2.5" runs 25 frames; a negative or tiny
                // value rounds to zero frames and runs none.
                for (int frame = (int)Math.Round(float.Parse(word[1], CultureInfo.InvariantCulture) * 10); frame > 0; frame--) {
                    Engine.Frame(0.1f);
                }
            break;
            case "ads":
                if (word.Length > 1) {
                    ads.ShowAds(int.Parse(word[1]));
                } else {
                    ads.ShowAds();
                }
            break;
            case "reward":
                if (word.Length > 1) {
                    ads.ShowAdsReward(int.Parse(word[1]));
                } else {
                    ads.ShowAdsReward();
                }
            break;
            case "skip":
                // The stub's next Unity Ads video reports Skipped instead of Finished.
                Advertisement.skipNext = true;
            break;
            case "noads":
                ads.DisableAds();
            break;
            case "delay":
                ads.ResetTimeToShowAds();
            break;
            case "controls":
                // Any word but "on" turns it off; a missing word throws IndexOutOfRangeException
                // and prints the usage.
                controls.SetActive(word[1] == "on");
            break;
            case "car":
                // The car moves in the XZ plane only, and y stays 0.
                car.position = new Vector3(float.Parse(word[1], CultureInfo.InvariantCulture), 0, float.Parse(word[2], CultureInfo.InvariantCulture));
            break;
            case "spaw":
                route.Spaw();
            break;
            case "gizmos":
                Engine.DrawGizmos();
            break;
            case "load":
                // Every object not kept by DontDestroyOnLoad is destroyed; BuildScene then lays
                // out a fresh scene and adds its new AdsManager to managers.
                SceneManager.LoadScene(1);
                BuildScene();
            break;
            default:
                throw new FormatException();
        }
    } catch (Exception e) when (e is FormatException or IndexOutOfRangeException or ArgumentException) {
        Console.WriteLine("commands: wait S | ads [N] | reward [N] | skip | noads | delay | controls on|off | car X Z | spaw | gizmos | load");
        continue;
    }
    PrintView();
}
