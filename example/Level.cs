// The host's part of a level: it builds in code the objects, components and inspector values that
// a Unity scene would hold, from the game's own scripts. The tests build their scenes with it too.
using UnityEngine;

public static class Level
{
    public static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false)
    {
        var box = new GameObject(name);
        box.transform.position = new Vector3(x, y, 0);
        var collider = box.AddComponent<BoxCollider>();
        collider.size = new Vector3(width, height, 1);
        collider.isTrigger = trigger;
        return box;
    }

    /// <summary>A prefab: the host keeps it as an inactive object.</summary>
    public static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.AddComponent<Renderer>();
        prefab.SetActive(false);
        return prefab;
    }

    /// <summary>The hero "player" at the spawn point, the main camera that follows him, "Interfaz" and "gritoMuere".</summary>
    public static GameObject Hero(Vector3 spawnPoint, string nextLevel = "")
    {
        var spawn = new GameObject("spawn");
        spawn.transform.position = spawnPoint;
        var player = new GameObject("player") { layer = 14 };
        player.AddComponent<Animation>();
        player.AddComponent<AudioSource>();
        player.AddComponent<ThirdPersonController>().spawnEffects = Prefab("spawnEffect");
        player.AddComponent<ThirdPersonPlayerAnimation>();
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var follow = camera.AddComponent<PlayerCamera>();
        follow.player = player;
        follow.spawn = spawn.transform;
        follow.retraso = 3;
        follow.altura = 1;
        follow.nextLevel = nextLevel;
        new GameObject("Interfaz").AddComponent<GameInterfaz>();
        new GameObject("gritoMuere").AddComponent<AudioSource>();
        return player;
    }

    public static GameObject Bolt(float x, float y)
    {
        var bolt = new GameObject("bolt");
        bolt.transform.position = new Vector3(x, y, 0);
        bolt.AddComponent<SphereCollider>().isTrigger = true;
        bolt.AddComponent<rotaPerno>();
        return bolt;
    }

    /// <summary>A hint trigger: lanzaInfo showing text mensaje, or asking for bolts to repair a console.</summary>
    public static lanzaInfo Hint(float x, int mensaje, int autoDestroy = 0)
    {
        var hint = Box("hint" + mensaje, x, 1, 1, 2, true);
        hint.AddComponent<AudioSource>();
        var info = hint.AddComponent<lanzaInfo>();
        info.mensaje = mensaje;
        info.autoDestroy = autoDestroy;
        info.interfaz = GameObject.Find("Interfaz");
        info.thePlayer = GameObject.Find("player");
        return info;
    }

    /// <summary>A broken console at x, with its repaired prefab, whose repair activates target.</summary>
    public static consoleRepair Console(float x, GameObject target)
    {
        var console = new GameObject("console");
        console.transform.position = new Vector3(x, 0.5f, 1);
        var repair = console.AddComponent<consoleRepair>();
        repair.consolaBien = Prefab("consoleFixed");
        repair.target = target;
        return repair;
    }

    /// <summary>
    /// The example level: a floor with a gap left of the spawn point, an elevator beyond the gap,
    /// three bolts, a hint, a console that needs 2 bolts and opens the door, and the exit behind it.
    /// </summary>
    public static void Example(string nextLevel)
    {
        Box("floor", 14, -0.5f, 32, 1);
        Box("floorLeft", -9, -0.5f, 6, 1);
        Hero(new Vector3(0, 0.5f, 0), nextLevel);
        var elevator = Box("elevator", -8, -0.25f, 2, 0.5f);
        elevator.AddComponent<Elevator>().range = 2;
        var top = Box("elevatorTop", -8, 0.25f, 2, 0.5f, true);
        top.transform.parent = elevator.transform;
        top.AddComponent<ElevatorColliding>();
        for (int i = 2; i <= 4; i++) Bolt(i, 0.5f);
        Hint(6, 1, 2);
        var door = Box("door", 13, 1.5f, 1, 3);
        door.AddComponent<TunelDeSalida>().puerta = door;
        var repair = Hint(9, 2);
        repair.extraInfo = "2";
        repair.selfDestroy = false;
        repair.hideOnExit = true;
        repair.toRepair = Console(10, door).gameObject;
        Box("exit", 17, 1, 1, 2, true).AddComponent<ExitLevel>();
    }
}
