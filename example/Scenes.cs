/*
 * Build is the engine's scene builder, so each LoadLevel clears the scene and then calls it. Each
 * scene is a set of new GameObjects, which join the loaded scene as they are constructed, with
 * scripts added and their public fields set directly. The helpers at the end make named
 * placeholder assets, bare points, models and sound objects.
 */
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the game's two scenes in code, from the real scripts in src/, with their fields wired as
/// the engine's scenes would wire them. Textures, clips and skins are blank placeholders named
/// after what they stand for.
/// </summary>
public static class Scenes
{
    public static void Build(int level)
    {
        // Every level other than 0 builds the ride.
        if (level == 0)
            Menu();
        else
            Riding();
    }

    static void Menu()
    {
        mainmenu menu = new GameObject("menu").AddComponent<mainmenu>();
        menu.title = Picture("title");
        menu.ButtonBG = Picture("ButtonBG");
        menu.helpTexture = Picture("helpTexture");
        menu.texQuit = Picture("texQuit");
        menu.music1 = Picture("music1");
        menu.music2 = Picture("music2");
        menu.sound1 = Picture("sound1");
        menu.sound2 = Picture("sound2");
        // Skin makes one style per argument in order, so the empty names keep the later styles at
        // fixed indexes.
        menu.mySkin = Skin("toggle", "help", "share", "quit yes", "no", "", "", "", "play", "", "more games");
        menu.MenuAudio = Sound("menu music", true);

        GameObject horse = Model("horse", new Vector3(0, 0, 0), "horseGetOn", "horseIdle", "horseTwoLegs");
        GameObject rider = Model("rider", new Vector3(6, 0, 4), "run", "idle", "archerHorseGetOn", "idleHorse", "archerHorseTwoLegs");
        // The run clip starts while the scene is built, before any script gets Start, which the
        // engine sends only in the first Frame.
        rider.animation.Play("run", PlayMode.StopAll);
        PlayerRun run = rider.AddComponent<PlayerRun>();
        // Point gives a Transform, and Target takes its GameObject.
        run.Target = Point("spot by the horse", 1.5f, 0, 0).gameObject;
        run.player = rider;
        HorseMountSequence mount = horse.AddComponent<HorseMountSequence>();
        mount.horse = horse;
        mount.player = rider;
    }

    static void Riding()
    {
        GameObject rider = Model("rider", new Vector3(574, 4.475f, 270), "walk", "idle", "run", "archerHorseGetOn", "idleHorse", "runHorse", "jump");
        rider.animation.Play("walk", PlayMode.StopAll);
        // The rider's AudioSource must exist before the intro script is wired, since its walking
        // sound is read through rider.transform.audio.
        rider.AddComponent<AudioSource>().clip = new AudioClip { name = "walking sound" };
        rider.AddComponent<Rigidbody>();
        Transform pivot = Point("camera pivot", 575, 6, 268);
        // This horse gets an Animation with no clips, so looking up any clip on it by name throws.
        GameObject standingHorse = Model("horse1", new Vector3(581.76f, 4.475f, 275.94f));

        playerautostart intro = rider.AddComponent<playerautostart>();
        intro.patrolPoints = new[] { Point("walk point 0", 577, 4.475f, 273), Point("walk point 1", 580.5f, 4.475f, 275.5f), Point("walk point 2", 581, 4.475f, 276) };
        // Min and max are both 2, so the wait at each walk point has no spread.
        intro.delayAtPatrolPointMin = intro.delayAtPatrolPointMax = 2;
        intro.playerwalk = Clip("walk");
        intro.playeridle = Clip("idle");
        intro.patrolRunAnimation = Clip("run");
        intro.playerwalksound = rider.transform.audio.clip;
        intro.archer = rider.transform;
        intro.player = rider;
        intro.cameraPivotParent = pivot;
        intro.horse = standingHorse;

        // The rig carries the ride scripts, a Rigidbody and a radius 1 collider; the engine sends
        // OnTriggerEnter to the scripts of the collider's own object, which is why collision is
        // added to this object.
        GameObject rig = new GameObject("Third Person Control");
        rig.transform.position = new Vector3(581.76f, 4.475f, 265);
        rig.AddComponent<Rigidbody>();
        rig.AddComponent<SphereCollider>().radius = 1;
        GameObject horse = Model("horse2", rig.transform.position, "horseWalk", "horseRun", "jump");
        // The parent setter keeps the world pose, so the horse stays where it is and from then on
        // moves and turns with the rig; the saddle and spine then hang from the horse the same
        // way.
        horse.transform.parent = rig.transform;
        GameObject saddle = Point("horseSaddle", 581.76f, 5, 265).gameObject;
        saddle.transform.parent = horse.transform;
        // The saddle's Renderer is added switched off.
        saddle.AddComponent<Renderer>().enabled = false;
        Transform spine = Point("spine", 581.76f, 6, 265);
        spine.parent = horse.transform;
        GameObject[] cameras = { new GameObject("camera1"), new GameObject("camera2"), new GameObject("camera3") };
        // Only camera1 starts active.
        cameras[1].SetActive(false);
        cameras[2].SetActive(false);

        getonanimation mount = rig.AddComponent<getonanimation>();
        // Awake has already run inside AddComponent, but the engine sends Start and Update only to
        // enabled scripts, so this script stays idle until something enables it.
        mount.enabled = false;
        mount.GetOn = Clip("archerHorseGetOn");
        mount.player = rider;
        mount.horse = horse;
        (mount.camera1, mount.camera2, mount.camera3) = (cameras[0], cameras[1], cameras[2]);

        playerauto ride = rig.AddComponent<playerauto>();
        ride.enabled = false;
        // Ten points 5 apart straight ahead: z = 280, 285, …, 325, all at x 581.76.
        ride.patrolPoints = Enumerable.Range(0, 10).Select(i => Point("ride point " + i, 581.76f, 4.475f, 280 + 5 * i)).ToArray();
        ride.delayAtPatrolPointMin = ride.delayAtPatrolPointMax = 1;
        ride.horseSpine = spine;
        ride.player = rider;
        ride.HorseJumpAnim = Clip("jump");
        ride.PlayerJumpAnim = Clip("jump");
        ride.horse1 = standingHorse;
        ride.horse2 = horse;
        ride.horse = horse.transform;
        ride.archer = rider.transform;
        ride.cameraPivotParent = pivot;
        ride.skin = Skin("jump");
        ride.jumptexture = Picture("jumptexture");
        // These sources are playing, but their objects are inactive, so isPlaying is false until
        // SetActive(true).
        ride.horserunsound = Sound("horserunsound", false);
        ride.horsejumpsound = Sound("horsejumpsound", false);

        rig.AddComponent<score>().guiSkin = Skin("score");
        rig.AddComponent<collision>();

        gameUI1 ui = new GameObject("game UI").AddComponent<gameUI1>();
        ui.pause = Picture("pause");
        ui.texPause = Picture("texPause");
        ui.texGameOver = Picture("texGameOver");
        ui.missionover = Picture("missionover");
        ui.guiSkin = Skin("pause", "", "", "", "", "menu", "restart", "resume");
    }

    static Texture Picture(string name) => new Texture { name = name };

    /// <summary>
    /// A length of 1 decides how long a clip set to WrapMode.Once counts as playing: 1 / speed
    /// seconds, for example 0.5 at speed 2.
    /// </summary>
    static AnimationClip Clip(string name) => new AnimationClip { name = name, length = 1 };

    static GUISkin Skin(params string[] styles) => new GUISkin { customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };

    static Transform Point(string name, float x, float y, float z)
    {
        // The object joins the loaded scene's object list at once.
        Transform point = new GameObject(name).transform;
        point.position = new Vector3(x, y, z);
        return point;
    }

    // A model whose Animation holds the clips that the scripts play on it.
    static GameObject Model(string name, Vector3 position, params string[] clips)
    {
        // Building on Point gives the model its position before the Animation is added.
        GameObject model = Point(name, position.x, position.y, position.z).gameObject;
        Animation animation = model.AddComponent<Animation>();
        foreach (string clip in clips)
            animation.AddClip(Clip(clip));
        return model;
    }

    // An object whose AudioSource plays its clip while the object is active.
    static GameObject Sound(string name, bool active)
    {
        GameObject sound = new GameObject(name);
        AudioSource source = sound.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name };
        // Play comes before SetActive, so activating the object later makes it sound without
        // another Play.
        source.Play();
        sound.SetActive(active);
        return sound;
    }
}
