// The host's part, which a Unity scene and the engine would play: builds the scene's objects, steps frames, sends the mouse.
using UnityEngine;

public static class Scene
{
    /// <summary>
    /// Each object is tagged with its own name and placed at z 0; a collider is added only for a
    /// positive radius, so the default 0 gives an object that the engine's overlap check never
    /// sees.
    /// </summary>
    public static GameObject Make(string tag, float x, float y, float radius = 0)
    {
        var go = new GameObject(tag) { tag = tag };
        go.transform.position = new Vector3(x, y, 0);
        if (radius > 0) { go.AddComponent<Collider>().radius = radius; }
        return go;
    }

    // Inactive: a prefab, never updated itself.
    static GameObject Prefab(string name)
    {
        var go = new GameObject(name);
        // Components added to it after this get no Awake, since AddComponent calls Awake only on
        // active objects; Instantiate activates each clone and calls Awake then.
        go.SetActive(false);
        return go;
    }

    public static screenshakeScr Camera() => Make("MainCamera", 0, 0).AddComponent<screenshakeScr>();

    public static void Controller()
    {
        GameObject go = Make("GameController", 0, 0);
        go.AddComponent<GlobalControllerScr>();
        ReferencesScr references = go.AddComponent<ReferencesScr>();
        // ReferencesScr's Awake already ran inside AddComponent, so Instance is set here for any
        // code that reads the particle prefab or shot sound through it.
        references.somTiro = go.AddComponent<AudioSource>();
        references.particlePrefab = Prefab("particle");
        references.particlePrefab.AddComponent<Collider>().radius = 0.2f;
        var colorMesh = new GameObject("colorMesh");
        // As the prefab's child, colorMesh is copied by every Instantiate, and the clone's
        // colorMesh field is pointed at that copy rather than at this object.
        colorMesh.transform.parent = references.particlePrefab.transform;
        colorMesh.AddComponent<SpriteRenderer>();
        references.particlePrefab.AddComponent<particleScr>().colorMesh = colorMesh;
    }

    public static starGenScr StarGen()
    {
        starGenScr gen = Make("StarGen", 0, 0).AddComponent<starGenScr>();
        gen.starPrefab = Prefab("star");
        gen.starPrefab.AddComponent<starScr>().downSpeed = -10;
        gen.starPrefab.AddComponent<MeshRenderer>();
        gen.starsParent = new GameObject("stars");
        gen.colors = new[] { new Color(1, 1, 0.6f), new Color(0.6f, 0.8f, 1), new Color(1, 0.7f, 0.7f) };
        gen.minX = -26;
        gen.maxX = 26;
        // The star test expects a spawned star's x within minX..maxX and its fall to start from
        // spawnPos's height of 40.
        gen.spawnPos = new Vector3(0, 40, 10);
        return gen;
    }

    public static enemyStateCtrl Meteor(float x, float y)
    {
        GameObject go = Make("enemy1", x, y, 2);
        // Scale 0 makes the collider radius 2 × 0 = 0 at first; the growing test shows this state
        // raising the scale to 1 and enabling each script in myMonos along the way.
        go.transform.localScale = new Vector3(0, 0, 0);
        enemyMoveZigZagScr move = go.AddComponent<enemyMoveZigZagScr>();
        move.enabled = false;
        move.speedY = -2;
        enemyStateCtrl enemy = go.AddComponent<enemyStateCtrl>();
        enemy.estado = enemyStateCtrl.Estados.growing;
        enemy.myMonos = new MonoBehaviour[] { move };
        enemy.isMeteor = true;
        enemy.HP = 2;
        enemy.qtdParticles = 5;
        enemy.particleColor = new Color(0.6f, 0.4f, 0.2f);
        return enemy;
    }

    public static TiroPlayer1Scr Shot(float x, float y) => Make("tiroPlayer1", x, y, 0.5f).AddComponent<TiroPlayer1Scr>();

    public static menuButtonScr Button()
    {
        menuButtonScr button = Make("button", 0, -10).AddComponent<menuButtonScr>();
        button.myButtonType = menuButtonScr.ButtonType.gameplay;
        // These SpriteRenderers take colorOff, colorOn or colorClicked as the mouse moves, as the
        // button tests read them.
        button.tracos = new[] { Make("traco", -1, -10), Make("traco", 1, -10) };
        foreach (GameObject traco in button.tracos) { traco.AddComponent<SpriteRenderer>(); }
        button.somBotao = button.gameObject.AddComponent<AudioSource>();
        button.colorOff = new Color(0.5f, 0.5f, 0.5f);
        button.colorOn = new Color(1, 1, 1);
        button.colorClicked = new Color(1, 0.8f, 0);
        return button;
    }
}

public static class Program
{
    public static void Main()
    {
        screenshakeScr camera = Scene.Camera();
        Scene.Controller();
        Scene.StarGen();
        Scene.Meteor(0, 20);
        Scene.Make("tiroEnemy1", 8, 20, 0.5f).AddComponent<TiroEnemy1Scr>();
        Scene.Make("Player", 0, -30, 1);
        menuButtonScr button = Scene.Button();

        for (int frame = 0; frame < 240; frame++)
        {
            // frame % 20 == 0 holds at frames 0, 20, …, 220, so 12 pairs of shots start at y −20,
            // one at x 0 below the meteor and one at x 8 below the enemy shot.
            if (frame % 20 == 0) { Scene.Shot(0, -20); Scene.Shot(8, -20); }
            // OnMouseOver on every frame from 200, then a press at 220 and a release at 230 while
            // still over the button, follow the order that the button test expects to set estado
            // to menuExit.
            if (frame >= 200) { button.gameObject.SendMessage("OnMouseOver"); }
            if (frame == 220) { button.gameObject.SendMessage("OnMouseDown"); }
            if (frame == 230) { button.gameObject.SendMessage("OnMouseUp"); }
            // 240 steps of 1/60 s make four seconds of play.
            Engine.Step(1 / 60f);
        }

        System.Console.WriteLine($"score: {GlobalControllerScr.Instance.score}");
        System.Console.WriteLine($"enemies and meteor pieces left: {Object.FindObjectsOfType<enemyStateCtrl>().Length}");
        System.Console.WriteLine($"enemy shots left: {Object.FindObjectsOfType<TiroEnemy1Scr>().Length}");
        System.Console.WriteLine($"particles: {Object.FindObjectsOfType<particleScr>().Length}");
        System.Console.WriteLine($"stars: {Object.FindObjectsOfType<starScr>().Length}");
        System.Console.WriteLine($"camera offset: {(camera.transform.position - camera.posIni).magnitude:0.###}");
        System.Console.WriteLine($"button colour: {button.tracos[0].GetComponent<SpriteRenderer>().color}");
        System.Console.WriteLine($"estado: {GlobalControllerScr.Instance.estado}");
    }
}
