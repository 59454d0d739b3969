using UnityEngine;

Console.WriteLine(Scenes.RunCharacter());
Scenes.RunWorkshop(Scenes.Workshop()).ForEach(Console.WriteLine);
Scenes.RunLevel().ForEach(Console.WriteLine);
// The second run finds the tutorial key that the first run stored, which is the case the
// later-launch test sets up by hand.
Scenes.RunLevel().ForEach(Console.WriteLine);

public static class Scenes
{
    static T Add<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Gives one digit per object, 1 when it is active in the hierarchy: three cameras with only
    /// the first on give "100".
    /// </summary>
    static string Active(IEnumerable<GameObject> objects) => string.Concat(objects.Select(o => o.activeInHierarchy ? 1 : 0));

    /// <summary>
    /// Names the objects name0, name1 and so on, and activates only index active, so -1 leaves them
    /// all off.
    /// </summary>
    static GameObject[] Objects(string name, int count, int active) => Enumerable.Range(0, count).Select(i =>
    {
        var o = new GameObject(name + i);
        o.SetActive(i == active);
        return o;
    }).ToArray();

    public static string RunCharacter()
    {
        var character = Add<SkinnedMeshCombiner>("Character");
        var bones = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            bones[i] = new GameObject("bone" + i).transform;
            // The bones stand at y = 1, 2 and 3.
            bones[i].position = new Vector3(0, i + 1, 0);
        }
        var mesh = new Mesh { vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0) } };
        // Both vertices use default weights except that the second points at index 1 of each
        // part's own two-bone list.
        mesh.boneWeights = new[] { new BoneWeight(), new BoneWeight { boneIndex0 = 1 } };
        var skin = new Material { name = "Skin" };
        // Places a part at its first bone and gives it that bone and the next, so bone 1 yields
        // bone1 and bone2; a bone above 1 would run the range past the array.
        SkinnedMeshRenderer Part(string name, int bone, Material material)
        {
            var part = Add<SkinnedMeshRenderer>(name);
            part.transform.SetParent(character.transform);
            part.transform.position = bones[bone].position;
            part.sharedMesh = mesh;
            part.sharedMaterial = material;
            part.bones = bones[bone..(bone + 2)];
            return part;
        }
        Part("Torso", 0, skin);
        // A half turn about Y: the Head's vertex (1, 0, 0) becomes (-1, 0, 0), then (-1, 2, 0) at
        // bone1's height.
        Part("Head", 1, skin).transform.rotation = new Quaternion(0, 1, 0, 0);
        Part("Hat", 1, new Material());
        Part("Cape", 0, skin).enabled = false;
        character.gameObject.SendMessage("Start");
        // The Character's own components come before its children's, so skins[0] is a renderer on
        // Character if one exists, else the Torso.
        var skins = character.GetComponentsInChildren<SkinnedMeshRenderer>();
        var combined = skins[0].sharedMesh;
        // Each bind pose is applied to the origin, which the tests expect to give the bone's
        // position negated, such as (0, -1, 0) for bone0.
        return $"merged {skins[0].sharedMaterial.name}: bones {string.Join(" ", skins[0].bones.Select(b => b.name))}; vertices {string.Join(" ", combined.vertices)}; bind pose offsets {string.Join(" ", combined.bindposes.Select(m => m.MultiplyPoint3x4(default)))}; bone indices {string.Join(" ", combined.boneWeights.Select(w => $"{w.boneIndex0}{w.boneIndex1}{w.boneIndex2}{w.boneIndex3}"))}; disabled {string.Join(" ", skins.Where(s => !s.enabled).Select(s => s.name))}";
    }

    public static switchToRobot Workshop()
    {
        // The manager's Awake has already run, so instance is this manager when the next line
        // reads it; the player camera starts inactive.
        Add<InteractionGameManager>("Game manager").playerCamera = Objects("Player camera", 1, -1)[0];
        InteractionGameManager.instance.playerCamera.AddComponent<VehicleCamera>();
        var dock = Add<switchToRobot>("Dock");
        dock.gameObject.AddComponent<MeshRenderer>();
        dock.transform.position = new Vector3(0, 5, 0);
        dock.Cameras = Objects("Camera", 3, 0);
        // The tests expect the player camera to take this pose when control returns to the player.
        dock.Cameras[2].transform.SetPositionAndRotation(new Vector3(2, 6, -3), new Quaternion(0, 1, 0, 0));
        dock.arrows = Objects("Arrow", 5, 4);
        dock.RobotHeads = new[] { Add<Picker>("Robot 1"), Add<Picker>("Robot 2") };
        foreach (var head in dock.RobotHeads)
        {
            head.robot = head.gameObject.AddComponent<RobotController>();
            head.robot.ui = Objects(head.name + " UI", 1, -1)[0];
        }
        // The elevator sits under a shaft that carries the ElevatorController, so
        // GetComponentInParent from the elevator finds the controller.
        dock.elevator = Add<Collider>("Elevator").gameObject;
        dock.elevator.transform.SetParent(Add<ElevatorController>("Elevator shaft").transform);
        dock.elevatorSlider = new GameObject("Elevator slider");
        dock.prefab = Add<WorkShopPrefab>("Workshop").gameObject;
        return dock;
    }

    public static List<string> RunWorkshop(switchToRobot dock)
    {
        var lines = new List<string>();
        var heads = dock.RobotHeads;
        var player = InteractionGameManager.instance.playerCamera;
        void Step(string step, Collider other = null)
        {
            // A step without a collider stands for one frame's Update, and a step with one stands
            // for a trigger entry. Only enabled behaviours on the Dock hear it, so once
            // switchToRobot is disabled, later steps change nothing.
            dock.gameObject.SendMessage(other == null ? "Update" : "OnTriggerEnter", other);
            // target is read only while the player camera is active, so it must be set by then.
            lines.Add($"{step}: cameras {Active(dock.Cameras)}, arrows {Active(dock.arrows)}, robot UIs {Active(heads.Select(h => h.robot.ui))}, player camera {(player.activeInHierarchy ? $"at {player.transform.position} on {player.GetComponent<VehicleCamera>().target.name}" : "off")}, workshop {(dock.prefab.GetComponent<WorkShopPrefab>().done ? "done" : "open")}{(dock.enabled ? "" : ", switchToRobot off")}");
        }
        // This collider is not the elevator, and the tests expect the state to stay as it was.
        Step("crate enters", Add<Collider>("Crate"));
        Step("elevator enters", dock.elevator.GetComponent<Collider>());
        // Each flag is set before its step, so the Update in that step sees it.
        heads[0].holding = true;
        Step("robot 1 holds");
        heads[0].workDone = true;
        Step("robot 1 done");
        heads[1].holding = true;
        Step("robot 2 holds");
        heads[1].workDone = true;
        Step("robot 2 done");
        Step("one frame more");
        return lines;
    }

    public static List<string> RunLevel()
    {
        // A fresh manager whose Awake replaces the static instance; the tutorial starts disabled
        // with three hidden pages.
        var tutorial = Add<InteractionGameManager>("Game manager").gameObject.AddComponent<Tutorials>();
        tutorial.enabled = false;
        tutorial.pages = Objects("Page", 3, -1);
        var level = Add<tutorialchecker>("Level");
        level.gameObject.AddComponent<PointOfInterestsInLevel>().enabled = false;
        var lines = new List<string>();
        // PlayerPrefs and Time.timeScale are static, so these lines reflect earlier runs unless
        // both are reset.
        void Step(string step) => lines.Add($"{step}: tutorial {tutorial.enabled}, pages {Active(tutorial.pages)}, time scale {Time.timeScale}, key stored {PlayerPrefs.HasKey("Tutorial")}, points of interest {level.GetComponent<PointOfInterestsInLevel>().enabled}");
        level.gameObject.SendMessage("Start");
        Step("start");
        // Each OK advances one page, and the tutorial disables itself after the last page, which
        // ends the loop; if it never became enabled, the loop is skipped.
        while (tutorial.enabled)
        {
            tutorial.tutorialOk();
            Step("OK");
        }
        return lines;
    }
}
