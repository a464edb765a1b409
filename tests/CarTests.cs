/*
 * Tests a route display and a navmesh helper that follows a car. xUnit builds a new class instance
 * for each test, so every test starts from a fresh session with a baked road, the car near its
 * start, a target near its end, and a route object holding a mesh, line renderer and CarLine
 * linked to the helper. Tests step Engine.Frame and check the mesh, line, helper position and
 * handbrake.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class CarTests {
    /// <summary>
    /// The expected line from car to target bends at road[1] and road[2].
    /// </summary>
    static readonly Vector3[] road = { new Vector3(0, 0, 10), new Vector3(0, 0, 20), new Vector3(10, 0, 20), new Vector3(10, 0, 30) };

    readonly Transform car;
    readonly Transform target;
    readonly CarNavMesh helper;
    readonly CarLine route;
    readonly Mesh ribbon;
    readonly LineRenderer line;

    // The helper starts off the road; the route comes first in the scene, so it is updated first.
    public CarTests() {
        Engine.NewSession();
        NavMesh.BakeRoad(2, 1, road);
        car = new GameObject().transform;
        car.position = new Vector3(0, 0, 11);
        target = new GameObject().transform;
        target.position = new Vector3(10, 0, 29);

        GameObject routeObject = new GameObject();
        ribbon = routeObject.AddComponent<MeshFilter>().mesh;
        line = routeObject.AddComponent<LineRenderer>();
        route = routeObject.AddComponent<CarLine>();

        GameObject point = new GameObject();
        point.AddComponent<NavMeshAgent>();
        helper = point.AddComponent<CarNavMesh>();
        helper.car = car;
        route.target = target;
        route.point = helper;
    }

    [Fact]
    public void TheHandbrakeHoldsWhileTheControlsAreHidden() {
        GameObject controls = new GameObject();
        RCC_CarControllerV3 controller = car.gameObject.AddComponent<RCC_CarControllerV3>();
        car.gameObject.AddComponent<CarComponents>().controllerButtons = controls;

        // While the controls object is active the handbrake stays at 0; hiding it raises the
        // handbrake to 1 on the next frame.
        Engine.Frame(1);
        Assert.Equal(0, controller.handbrakeInput);
        controls.SetActive(false);
        Engine.Frame(1);
        Assert.Equal(1, controller.handbrakeInput);
    }

    [Fact]
    public void TheRouteIsARibbonOrALineAlongTheRoad() {
        Engine.Frame(1);
        // The route updates before the helper in each frame, so it needs a second frame to see
        // where the helper was placed.
        Engine.Frame(1);

        Assert.Equal(8, ribbon.vertices.Length);
        Assert.Equal(18, ribbon.triangles.Length);
        // 8 vertices form 4 pairs across the ribbon and 3 quads; 3 quads times 6 indices gives 18.
        // The v coordinate climbs by a third per pair.
        Assert.Equal(new[] { 0f, 0f, 1 / 3f, 1 / 3f, 2 / 3f, 2 / 3f, 1f, 1f }, ribbon.uv.Select(uv => uv.y));

        // Spaw empties the ribbon, and the next frame draws the line instead.
        route.Spaw();
        Assert.Empty(ribbon.vertices);
        Engine.Frame(1);
        Vector3[] corners = { car.position, road[1], road[2], target.position };
        Assert.Equal(corners, Enumerable.Range(0, line.positionCount).Select(line.GetPosition));
    }

    [Fact]
    public void TheHelperWarpsSnapsAndMovesToTheCar() {
        Engine.Frame(1);
        Assert.Equal(car.position, helper.transform.position);

        car.position = new Vector3(0, 0, 15);
        Engine.Frame(1);
        Assert.Equal(car.position, helper.transform.position);

        // Off the road: the helper snaps there once, then finds no route and drives.
        car.position = new Vector3(30, 0, 15);
        Engine.Frame(1);
        Engine.Frame(1);
        car.position = new Vector3(40, 0, 15);
        Engine.Frame(1);
        Engine.Frame(1);
        // After two frames with the car at x 40, the helper has only reached x 33.5 rather than
        // jumping to the car.
        Assert.Equal(new Vector3(33.5f, 0, 15), helper.transform.position);
    }

    [Fact]
    public void WithoutARouteTheRibbonKeepsItsLastShape() {
        // With this bake no route is found, so the ribbon stays empty while setDest is still true.
        NavMesh.BakeRoad(1, 1, road);
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.Empty(ribbon.vertices);
        Assert.True(helper.setDest);

        NavMesh.BakeRoad(2, 1, road);
        Engine.Frame(1);
        car.position = new Vector3(30, 0, 15);
        Engine.Frame(1);
        Engine.Frame(1);
        Assert.True(helper.setDest);
        // Rebaking restores the ribbon; losing the route again leaves its 8 vertices in place.
        Assert.Equal(8, ribbon.vertices.Length);
    }
}
