/*
 * Builds the two level scenes in code: Register maps each scene name to Build, and the two builds
 * differ only in the isLastLevel flag handed to the level end. Build lays each level out left to
 * right through small helpers: Make for a bare object, Box for one with a box collider, Enemy and
 * Platform for wired characters and lifts, and UIButton and Choice for buttons. It then links
 * components by reference, such as the cat to its camera and cheats, the lever and question to the
 * objects they act on, and buttons to manager methods. Fields are set after AddComponent returns,
 * so a component's Awake still sees them at their defaults.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The two level scenes, built in code from the game's classes and wired as a Unity scene wires
/// them. The ground's top is at y = 0; everything of a level stands along x from 0 to 260.
/// </summary>
public static class Levels
{
    /// <summary>
    /// Layer numbers; masks are built from them as 1 &lt;&lt; layer, so GroundLayer gives 256 and
    /// PlayerLayer gives 512.
    /// </summary>
    public const int GroundLayer = 8;
    public const int PlayerLayer = 9;

    public static void Register()
    {
        SceneManager.AddScene("Level1", () => Build(false));
        SceneManager.AddScene("Level2", () => Build(true));
    }

    private static void Build(bool isLastLevel)
    {
        // The cat, its camera, and the ground: gaps at 118 (the pit) and for three platforms.
        GameObject cat = Box("Cat", 0, 0.5f, 1, 1, tag: "Player", layer: PlayerLayer);
        // The cat's 1 by 1 box is centred at y 0.5, so its bottom rests on the ground's top at y
        // 0.
        cat.AddComponent<Rigidbody2D>();
        cat.AddComponent<Animator>();
        CatController controller = cat.AddComponent<CatController>();
        // GroundCheck is made at world (0, 0), the middle of the cat's bottom edge; assigning the
        // parent keeps that world position, and the check then moves with the cat.
        controller.groundCheck = Make("GroundCheck", 0, 0, cat.transform).transform;
        // A mask of 256, the ground layer alone; FlyingArea, BouncyArea, the Trampoline and every
        // moving platform are on this layer too.
        controller.ground = 1 << GroundLayer;
        GameObject camera = Make("Camera", 0, 2);
        // Make leaves z at 0, so the camera is moved back to z -10 afterwards.
        camera.transform.position = new Vector3(0, 2, -10);
        camera.AddComponent<CameraController>().player = cat;

        // Start and end x of each ground segment, read in pairs: -5 to 118, 122 to 139, 141 to
        // 149, 151 to 156, 166 to 172, 182 to 190 and 200 to 260. The array must keep an even
        // length, since the loop reads ground[i + 1].
        float[] ground = { -5, 118, 122, 139, 141, 149, 151, 156, 166, 172, 182, 190, 200, 260 };
        // Each pair becomes a box centred between its ends, one unit tall at y -0.5 so its top is
        // y 0; the first, for example, is 123 wide and centred at x 56.5.
        for (int i = 0; i < ground.Length; i += 2)
            Box("Ground", (ground[i] + ground[i + 1]) / 2, -0.5f, ground[i + 1] - ground[i], 1, layer: GroundLayer);
        // The ice trigger spans x 7 to 13 and y -0.2 to 0.2, across the ground's top.
        Box("IceFloor", 10, 0, 6, 0.4f, trigger: true, tag: "IceFloor");
        // A solid strip 280 wide at y 3, from x -10 to 270; it starts inactive, and CheatControl
        // is the one component given a reference to it.
        GameObject flyingArea = Box("FlyingArea", 130, 3, 280, 0.5f, layer: GroundLayer);
        flyingArea.SetActive(false);

        // The enemies, under one parent.
        Transform ennemies = Make("Ennemies", 0, 0).transform;
        // Walkers get gravity scale 1 and stand on the ground at y 0.5; the flying ones get 0, so
        // gravity never pulls them down from y 3.
        Enemy<Ennemie>("Ennemie", 30, 0.5f, 1, ennemies);
        Enemy<FlyingEnnemie>("FlyingEnnemie", 50, 3, 0, ennemies);
        PathEnnemie pathEnnemie = Enemy<PathEnnemie>("PathEnnemie", 70, 0.5f, 1, ennemies);
        // The path points sit 4 units either side of the enemy and are not parented to it, so they
        // stay put while it moves.
        pathEnnemie.points = new[] { Make("PathPoint", 66, 0.5f).transform, Make("PathPoint", 74, 0.5f).transform };
        pathEnnemie.pauseTime = 1;
        Enemy<EnnemieController>("WalkingController", 90, 0.5f, 1, ennemies);
        Enemy<EnnemieController>("FlyingController", 105, 3, 0, ennemies).flying = true;

        // Hazards: one deadly area under the pit and the gaps, the DeadArea below it.
        Box("DeadlyArea", 130, -4, 300, 2, trigger: true).AddComponent<DeadlyArea>();
        Box("DeadArea", 130, -12, 300, 2, trigger: true).AddComponent<DeadArea>();
        // The spike spans y 0.5 to 10.5 at x 130. Gravity scale 0 keeps it hanging, and as a
        // trigger it is never pushed out of solid colliders.
        GameObject spike = Box("FallingSpike", 130, 5.5f, 1, 10, trigger: true);
        spike.AddComponent<Rigidbody2D>().gravityScale = 0;
        spike.AddComponent<FallingSpike>();
        // BouncyArea fills the gap from 139 to 141 and the Trampoline the one from 149 to 151,
        // both with their tops at y 0.
        Box("BouncyArea", 140, -0.5f, 2, 1, layer: GroundLayer).AddComponent<BouncyArea>();
        GameObject trampoline = Box("Trampoline", 150, -0.5f, 2, 1, layer: GroundLayer);
        trampoline.AddComponent<SpriteRenderer>();
        Trampoline bouncer = trampoline.AddComponent<Trampoline>();
        bouncer.onSprite = new Sprite { name = "TrampolineOn" };
        bouncer.offSprite = new Sprite { name = "TrampolineOff" };

        // Moving platforms across the gaps; the lever starts one and opens a gate.
        Platform("RunningPlatform", 157.5f, -0.25f, 164.5f, -0.25f, true);
        // The same layout over the 172 to 182 gap.
        Platform("WaitingPlatform", 173.5f, -0.25f, 180.5f, -0.25f, true).waitForPlayer = true;
        // The lever stands on the segment from 182 to 190, left of the gate at x 188, which rises
        // from y 0 to 4 just before the 190 to 200 gap.
        GameObject lever = Box("Lever", 186, 0.5f, 1, 1, trigger: true);
        lever.AddComponent<SpriteRenderer>();
        Lever switcher = lever.AddComponent<Lever>();
        switcher.offSprite = new Sprite { name = "LeverOff" };
        // LeverPlatform is built not running and, between its ends, covers the 190 to 200 gap.
        switcher.affected = new[] { Platform("LeverPlatform", 191.5f, -0.25f, 198.5f, -0.25f, false).gameObject, Box("LeverGate", 188, 2, 1, 4) };

        // The alien talks, then hides the door.
        GameObject alienObject = Make("Alien", 210, 0.5f);
        alienObject.AddComponent<Animator>();
        Alien alien = alienObject.AddComponent<Alien>();
        alien.maxSpeed = 2;
        alien.points = new[] { Make("AlienPoint", 206, 0.5f).transform, Make("AlienPoint", 214, 0.5f).transform };
        // The door stands from y 0 to 4 at x 220, between the alien and the question.
        alien.door = Box("Door", 220, 2, 1, 4);
        alien.dialog = new Dialog { sentences = new[] { "Hello, little cat.", "I will open the door for you." } };

        // The question: the right answer starts the lift over the wall, a wrong one opens the wall.
        GameObject dialogPanel = Make("DialogPanel", 0, 0);
        DialogManager dialogManager = dialogPanel.AddComponent<DialogManager>();
        dialogManager.anim = dialogPanel.AddComponent<Animator>();
        dialogManager.dialogText = Make("DialogText", 0, 0, dialogPanel.transform).AddComponent<Text>();
        dialogManager.continueButton = UIButton("Continue", null, dialogPanel.transform);

        GameObject questionPanel = Make("QuestionPanel", 0, 0);
        QuestionManager questionManager = questionPanel.AddComponent<QuestionManager>();
        questionManager.anim = questionPanel.AddComponent<Animator>();
        questionManager.dialogText = Make("QuestionText", 0, 0, questionPanel.transform).AddComponent<Text>();
        questionManager.continueButton = UIButton("QuestionContinue", null, questionPanel.transform);

        // The trigger object itself has no collider; its BoxCheck child at the same spot is paired
        // with mask 512, the player layer.
        GameObject questionObject = Make("QuestionTigger", 228, 0.5f);
        QuestionTigger questionTigger = questionObject.AddComponent<QuestionTigger>();
        questionTigger.boxCheck = Make("BoxCheck", 228, 0.5f, questionObject.transform).transform;
        questionTigger.mask = 1 << PlayerLayer;
        // rightAnswer 3 is the third choice, "Nine". The lift at x 233 is 3 wide, spanning 231.5
        // to 234.5 and so ending at the wall's left face, and it rises from a top at y 0.5 to one
        // at 5, above the 4-high wall.
        questionTigger.question = new Question
        {
            questions = new[] { "A question for you.", "How many lives has a cat?" },
            firstChoice = "One", secondChoice = "Seven", thirdChoice = "Nine",
            firstSelectedText = "No, more than that.", secondSelectedText = "Close, but no.", thirdSelectedText = "Right!",
            rightAnswer = 3,
            objFirstChoice = Choice("FirstChoice", questionManager.FirstChoiceSelected, questionPanel.transform),
            objSecondChoice = Choice("SecondChoice", questionManager.SecondChoiceSelected, questionPanel.transform),
            objThirdChoice = Choice("ThirdChoice", questionManager.ThirdChoiceSelected, questionPanel.transform),
            right = Platform("QuestionPlatform", 233, 0.25f, 233, 4.75f, false).gameObject,
            wrong = Box("QuestionWall", 235, 2, 1, 4),
        };

        // The level end, the talk button, the pause menu and the cheats.
        LevelEnd levelEnd = Box("LevelEnd", 250, 2, 1, 4, trigger: true).AddComponent<LevelEnd>();
        levelEnd.isLastLevel = isLastLevel;
        levelEnd.dialog = new Dialog { sentences = new[] { isLastLevel ? "That was the last level." : "Well done!", "On to the next one." } };

        // The dialog trigger gets no collider; the Talk button, active at the root, is wired to
        // its TriggerDialog.
        DialogTrigger dialogTrigger = Make("DialogTrigger", 0, 0).AddComponent<DialogTrigger>();
        dialogTrigger.dialog = new Dialog { sentences = new[] { "Arrows run, space jumps.", "Mind the enemies." } };
        UIButton("Talk", dialogTrigger.TriggerDialog);

        MenuController menu = Make("Menu", 0, 0).AddComponent<MenuController>();
        // Pause is active at the root; Resume, Restart and Exit start inactive under the menu
        // object, which has no Animator, so Host.Shown lists them once they are activated.
        UIButton("Pause", menu.Open);
        menu.continueButton = UIButton("Resume", menu.Continue, menu.transform, false);
        menu.restartLevelButton = UIButton("Restart", menu.RestartLevel, menu.transform, false);
        menu.exitButton = UIButton("Exit", menu.Exit, menu.transform, false);

        CheatControl cheats = Make("CheatControl", 0, 0).AddComponent<CheatControl>();
        cheats.flyingArea = flyingArea;
        cheats.ennemies = ennemies.gameObject;
        cheats.player = cat;
    }

    /// <summary>
    /// Position is set before the parent; since assigning a parent keeps the world position, x and
    /// y are world coordinates even for a child. z stays 0.
    /// </summary>
    private static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// The collider is centred on the object's position, so the box spans x ± width/2 and y ±
    /// height/2; the defaults give an untagged, solid box on layer 0.
    /// </summary>
    private static GameObject Box(string name, float x, float y, float width, float height, bool trigger = false, string tag = "Untagged", int layer = 0)
    {
        GameObject go = Make(name, x, y);
        go.tag = tag;
        go.layer = layer;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return go;
    }

    /// <summary>
    /// Each enemy is a solid 1 by 1 box tagged "Ennemie", with a body and an animator, placed under
    /// the given parent. Its DeadCheck child sits 0.3 above the centre, inside the box's top half.
    /// Only an Ennemie or EnnemieController, or a type derived from one, gets that child and the
    /// player mask 512 assigned; for any other type the child is made but not referenced.
    /// </summary>
    private static T Enemy<T>(string name, float x, float y, float gravityScale, Transform parent) where T : Character, new()
    {
        GameObject go = Box(name, x, y, 1, 1, tag: "Ennemie");
        go.transform.parent = parent;
        go.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        go.AddComponent<Animator>();
        T enemy = go.AddComponent<T>();
        enemy.maxSpeed = 2;
        Transform deadCheck = Make("DeadCheck", x, y + 0.3f, go.transform).transform;
        if (enemy is Ennemie ennemie)
        {
            ennemie.deadCheck = deadCheck;
            ennemie.deadly = 1 << PlayerLayer;
        }
        else if (enemy is EnnemieController controller)
        {
            controller.deadCheck = deadCheck;
            controller.deadly = 1 << PlayerLayer;
        }
        return enemy;
    }

    private static MovingPlateform Platform(string name, float x, float y, float toX, float toY, bool running)
    {
        // A 3 by 0.5 solid box on the ground layer, tagged MovingPlatform; its Start and End
        // points are left unparented, because a child would move along with the platform.
        MovingPlateform platform = Box(name, x, y, 3, 0.5f, tag: "MovingPlatform", layer: GroundLayer).AddComponent<MovingPlateform>();
        platform.points = new[] { Make(name + "Start", x, y).transform, Make(name + "End", toX, toY).transform };
        platform.moveSpeed = 2;
        platform.pauseTime = 1;
        platform.running = running;
        return platform;
    }

    private static Button UIButton(string name, UnityAction onClick, Transform parent = null, bool active = true)
    {
        // The object is made at 0, 0 and set active or inactive before the Button is added.
        GameObject go = Make(name, 0, 0, parent);
        go.SetActive(active);
        Button button = go.AddComponent<Button>();
        if (onClick != null)
            button.onClick.AddListener(onClick);
        return button;
    }

    private static GameObject Choice(string name, UnityAction onClick, Transform parent)
    {
        // Choices start inactive, each with a Text on the button's own object.
        Button button = UIButton(name, onClick, parent, false);
        button.gameObject.AddComponent<Text>();
        return button.gameObject;
    }
}
