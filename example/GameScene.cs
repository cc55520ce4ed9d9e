using UnityEngine;
using static SceneKit;

/// <summary>
/// The Game scene (build index 0): the 3D world the scripts drive, then the UI (GameUI). The first
/// platform stands at PlatformController's start point (-1, 0.02, 0); a platform's top is at its
/// root, its base box reaches 1 unit down, and bridges hinge 0.05 below the top at the edge of
/// the unit-wide base, so a fallen bridge's line crosses the next base's collider.
/// </summary>
public static class GameScene
{
    private static readonly Vector3 Start = new Vector3(-1f, 0.02f, 0f);
    // The eight themes as the scripts' colour fields spell them (Water's _targetBlue, _fogPurle...).
    private static readonly string[] Themes = { "Blue", "Green", "Purle", "Pink", "Blue2", "Green2", "Purle2", "Pink2" };

    public static void Build()
    {
        RenderSettings.fog = true;
        Transform rig = CameraRig();
        Water water = Water();
        Player[] players = Players();

        Material[] baseMaterials = { Material(new Color(0.85f, 0.85f, 0.85f)), Material(new Color(0.8f, 0.8f, 0.8f)), Material(Color.white) };
        Material central = Material(new Color(0.7f, 0.7f, 0.7f));
        Material bridge = Material(new Color(0.45f, 0.3f, 0.2f));
        Material[] ladder = { Material(C(0x808080)), Material(Color.white) };
        GameObject platform = Platform("Platform", false, baseMaterials, central, bridge, ladder);
        EngineLoop.MakePrefab(platform);
        GameObject finalPlatform = Platform("FinalPlatform", true, baseMaterials, central, bridge, ladder);
        EngineLoop.MakePrefab(finalPlatform);
        GameObject[] flowers = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            flowers[i] = Flower(i + 1);
            EngineLoop.MakePrefab(flowers[i]);
        }

        Obj("PlatformController").AddComponent<PlatformController>();
        Platform("Platform", false, baseMaterials, central, bridge, ladder).transform.position = Start;

        GameObject[] backgrounds = new GameObject[8];
        Transform backgroundGroup = Obj("Backgrounds").transform;
        for (int i = 0; i < 8; i++)
        {
            backgrounds[i] = Mesh("Background" + (i + 1), backgroundGroup, new Vector3(30f, -5f, 30f), new Vector3(120f, 0.1f, 120f), Material(C(0x808CF0 + i * 0x0A0A00)));
            backgrounds[i].SetActive(false);
        }
        GameObject splash = Particle("WaterSplash", null, new Vector3(0f, -0.4f, 0f), false).gameObject;
        splash.AddComponent<SelfDestroy>();
        Details(rig);

        GameManager gameManager = Obj("GameManager").AddComponent<GameManager>();
        GameController gameController = Add<GameController>(Obj("GameController"),
            "_platform", platform, "_finalPlatform", finalPlatform, "_flower", flowers, "_water", water,
            "_player", players, "_background", backgrounds, "_waterFx", splash);
        GameUI.Build(gameManager, gameController);
    }

    /// <summary>Follows the player from behind and above, looking along +x+z.</summary>
    private static Transform CameraRig()
    {
        GameObject rig = Obj("CameraRig", null, Start + new Vector3(-5f, 7f, -5f));
        rig.transform.eulerAngles = new Vector3(45f, 45f, 0f);
        rig.AddComponent<CameraController>();
        GameObject main = Obj("Main Camera", rig.transform);
        main.tag = "MainCamera";
        main.AddComponent<Camera>().fieldOfView = 60f;
        return rig.transform;
    }

    /// <summary>The water follows the player; under it ride the triggers that bloom flowers near the
    /// player and recycle those left well behind (the path runs along +x and +z). Triggers and
    /// flowers sit below the bridges' line so Bridge.IsCollide never meets them.</summary>
    private static Water Water()
    {
        GameObject go = Obj("Water", null, new Vector3(Start.x, -0.4f, Start.z));
        GameObject surface = Mesh("Surface", go.transform, Vector3.zero, new Vector3(80f, 0.02f, 80f), Material(new Color(0.6f, 0.8f, 1f)));
        surface.AddComponent<SetRenderQueue>();
        Trigger("FlowerTrigger", go.transform, Vector3.zero, new Vector3(8f, 0.6f, 8f), "FlowerTrigger");
        Trigger("FlowerDestroyTrigger", go.transform, new Vector3(-17.5f, 0f, -17.5f), new Vector3(25f, 0.6f, 25f), "FlowerDestroyTrigger");
        Color[] water = Palette(0x6FB7E6, 0x73D9A8, 0xA58FE0, 0xF29FC0, 0x9CD3F2, 0xA3EBC8, 0xC7B8F0, 0xF7C6DA);
        Color[] fog = Palette(0xCFE8FF, 0xD2F7E4, 0xE1D8FF, 0xFFDCEA, 0xE3F3FF, 0xE4FAEE, 0xEDE6FF, 0xFFEAF2);
        Water component = go.AddComponent<Water>();
        for (int i = 0; i < 8; i++)
        {
            Set(component, "_target" + Themes[i], water[i]);
            Set(component, "_fog" + Themes[i], fog[i]);
        }
        return component;
    }

    /// <summary>Eight theme colours: blue, green, purple, pink, then the same four again lighter.</summary>
    private static Color[] Palette(params int[] rgb)
    {
        Color[] colors = new Color[rgb.Length];
        for (int i = 0; i < rgb.Length; i++)
        {
            colors[i] = C(rgb[i]);
        }
        return colors;
    }

    private static Color C(int rgb)
    {
        return new Color((rgb >> 16) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f);
    }

    /// <summary>The 24 characters on the first platform, facing +x; GameController shows the chosen one.</summary>
    private static Player[] Players()
    {
        Transform group = Obj("Players").transform;
        Material lamp = Material(new Color(1f, 0.9f, 0.5f));
        Player[] players = new Player[24];
        for (int i = 0; i < 24; i++)
        {
            GameObject go = Obj("Player" + (i + 1), group, Start, false);
            Mesh("Model", go.transform, new Vector3(0f, 0.25f, 0f), new Vector3(0.3f, 0.5f, 0.3f), Material(C(0x4060C0 + i * 0x080402))).AddComponent<Animator>();
            GameObject light = Mesh("Light", go.transform, new Vector3(0.15f, 0.45f, 0f), Vector3.one * 0.1f, lamp);
            light.AddComponent<Light>();
            GameObject ending = Particle("EndingParticle", go.transform, Vector3.zero, false).gameObject;
            players[i] = Add<Player>(go, "_light", light, "_endingParticle", ending);
        }
        return players;
    }

    /// <summary>A platform: base (collider 1.25 of the mesh, as Platform.SetColliderScale keeps it),
    /// central point, and for the normal one the two hinged bridges and five ladders a side; the
    /// final one bobs and spins its beacon instead.</summary>
    private static GameObject Platform(string name, bool final, Material[] baseMaterials, Material central, Material bridge, Material[] ladder)
    {
        GameObject root = Obj(name);
        Transform t = root.transform;
        float width = final ? 1.5f : 1f;
        GameObject platformBase = Box("Base", t, new Vector3(0f, -0.5f, 0f), new Vector3(1.25f, 1f, 1.25f), baseMaterials);
        platformBase.transform.localScale = new Vector3(width, 1f, width);
        GameObject point = Box("CentralPoint", t, new Vector3(0f, -0.05f, 0f), Vector3.one, central);
        point.transform.localScale = new Vector3(width * 0.25f, 0.2f, width * 0.25f);
        Platform platform = Add<Platform>(root, "_base", platformBase.transform, "_centralPoint", point.GetComponent<BoxCollider>());

        Color[] targets = Palette(0x7FB4F0, 0x7FE0B0, 0xA894EB, 0xF2A0C4, 0xA6CCF5, 0xA8EDCB, 0xC4B5F2, 0xF7C0D8);
        string[] pairs = { "_blue", "_green", "_purple", "_pink", "_blue2", "_green2", "_purple2", "_pink2" };
        for (int i = 0; i < 8; i++)
        {
            Set(platform, "_target" + Themes[i], targets[i]);
            Set(platform, pairs[i], new[] { Material(Color.Lerp(targets[i], Color.white, 0.5f)), Material(targets[i]) });
        }
        if (final)
        {
            TweenPosition bob = root.AddComponent<TweenPosition>();
            bob.style = UITweener.Style.PingPong;
            bob.duration = 1.5f;
            bob.enabled = false;
            TweenRotation spin = Mesh("Beacon", t, new Vector3(0f, 0.3f, 0f), new Vector3(0.1f, 0.6f, 0.1f), central).AddComponent<TweenRotation>();
            spin.style = UITweener.Style.Loop;
            spin.to = new Vector3(0f, 360f, 0f);
            spin.duration = 4f;
            spin.enabled = false;
            return root;
        }
        Set(platform, "_anchorRight", Anchor("AnchorRight", t, new Vector3(0.5f, -0.05f, 0f), new Vector3(0f, 0f, -90f), bridge));
        Set(platform, "_anchorLeft", Anchor("AnchorLeft", t, new Vector3(0f, -0.05f, 0.5f), new Vector3(90f, 0f, 0f), bridge));
        GameObject[] right = new GameObject[5];
        GameObject[] left = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            right[i] = Mesh("LadderRight" + (i + 1), t, new Vector3(0.51f, -0.15f - 0.17f * i, 0f), new Vector3(0.02f, 0.05f, 0.3f), ladder);
            left[i] = Mesh("LadderLeft" + (i + 1), t, new Vector3(0f, -0.15f - 0.17f * i, 0.51f), new Vector3(0.3f, 0.05f, 0.02f), ladder);
        }
        Set(platform, "_ladderRight", right);
        Set(platform, "_ladderLeft", left);
        return root;
    }

    /// <summary>A hinge at one edge: scaled 0.1 so a bridge's localScale.y / 10 is its length in the
    /// world (Bridge.IsCollide); the bridge grows along +y and tips over to +x or +z.</summary>
    private static Anchor Anchor(string name, Transform parent, Vector3 position, Vector3 tipped, Material material)
    {
        GameObject go = Obj(name, parent, position, false);
        go.transform.localScale = Vector3.one * 0.1f;
        TweenRotation tween = go.AddComponent<TweenRotation>();
        tween.to = tipped;
        tween.enabled = false;
        GameObject mask = Mesh("Mask", go.transform, Vector3.zero, new Vector3(1.2f, 0.4f, 1.2f), material);
        Bridge bridge = Add<Bridge>(Mesh("Bridge", go.transform, Vector3.zero, new Vector3(1f, 0f, 1f), material), "_mask", mask.transform);
        return Add<Anchor>(go, "_myBridge", bridge);
    }

    /// <summary>A water flower, small until placed; its trigger sits at the triggers' height.</summary>
    private static GameObject Flower(int number)
    {
        GameObject go = Obj("Flower" + number, null, new Vector3(0f, -0.4f, 0f));
        go.transform.localScale = Vector3.one * 0.01f;
        go.AddComponent<MeshRenderer>().sharedMaterials = new[] { Material(new Color(0.3f, 0.7f, 0.3f)), Material(Color.white) };
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(0.6f, 0.6f, 0.6f);
        box.isTrigger = true;
        go.AddComponent<Animator>();
        GameObject petals = Particle("Petals", go.transform, Vector3.zero, false).gameObject;
        Add<Flower>(go, "_particle", petals, "_targetMaterial", Material(C(0xFF90B0 - number * 0x201000)));
        return go;
    }

    /// <summary>The scene's small things: fish, leaves, water drops, the sun's halo, the sky
    /// camera without fog and a cloud that hides itself out of view.</summary>
    private static void Details(Transform rig)
    {
        Material plain = Material(new Color(0.9f, 0.6f, 0.4f));
        GameObject fish = Obj("Fishes", null, new Vector3(3f, -0.8f, 3f));
        GameObject leaves = Obj("Leaves", null, new Vector3(-2f, -0.35f, 2f));
        for (int i = 0; i < 6; i++)
        {
            Mesh("Fish" + (i + 1), fish.transform, new Vector3(i * 0.7f, 0f, -i * 0.4f), new Vector3(0.3f, 0.1f, 0.1f), plain);
            Mesh("Leaf" + (i + 1), leaves.transform, new Vector3(i * 0.5f, 0f, i * 0.3f), new Vector3(0.4f, 0.01f, 0.4f), plain);
        }
        fish.AddComponent<Fish>();
        leaves.AddComponent<Leaf>();
        GameObject drops = Obj("WaterDrops", null, new Vector3(2f, -0.4f, 2f));
        for (int i = 0; i < 3; i++)
        {
            Particle("Drop" + (i + 1), drops.transform, new Vector3(i * 2f, 0f, -i * 1.5f));
        }
        drops.AddComponent<WaterDrop>();
        GameObject sun = Obj("SunGlow", null, new Vector3(20f, 15f, 30f));
        Light halo = Obj("Halo", sun.transform, Vector3.zero, false).AddComponent<Light>();
        halo.intensity = 0f;
        Add<FadeInParticle>(sun, "_halo", halo);
        GameObject sky = Obj("SkyCamera", rig);
        sky.AddComponent<Camera>();
        sky.AddComponent<FogLayer>();
        GameObject cloud = Obj("Clouds", null, new Vector3(-3f, 2f, -1f));
        Transform body = Obj("Body", Obj("Cloud", cloud.transform).transform).transform;
        Mesh("Edge", body, Vector3.zero, new Vector3(3f, 1f, 2f), Material(Color.white)).AddComponent<InvisibleTrigger>();
    }
}
