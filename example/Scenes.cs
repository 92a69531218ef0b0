// The scenes, built in code as the editor holds them: the objects that the scripts look up by name or
// tag, with their public and serialized fields wired. README lists the objects and their positions.
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Enemies are put on this layer, and melee weapons get the mask 1 &lt;&lt; 8 = 256, whose only
    /// bit is this layer.
    /// </summary>
    const int EnemyLayer = 8;

    public static void Register()
    {
        SceneManager.Register("MainMenu", MainMenu);
        // MainGame is World(0), a level with only the hub portal and no crystal.
        SceneManager.Register("MainGame", () => World(0));
        SceneManager.Register("Hub-World", Hub);
        string[] worlds = { "World_Snow", "World_Plains", "World_Desert", "World_Jungle" };
        for (int i = 0; i < worlds.Length; i++)
        {
            // A fresh copy per pass: otherwise the lambdas would share the loop variable and all
            // see 4 + 1 = 5 once the loop ends. With it, World_Snow builds crystal 1 and
            // World_Jungle crystal 4.
            int crystal = i + 1;
            SceneManager.Register(worlds[i], () => World(crystal));
        }
        SceneManager.Register("World_Boss", Boss);
    }

    /// <summary>
    /// Positions are local: worldPositionStays is false, so x and y are relative to the parent, or
    /// to the world for a root object. Passing active false creates the object switched off, as the
    /// death screen and the weapons are.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent?.transform, false);
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    // Private serialized fields are set as Unity's serializer does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Each sound gets a clip named for it with the given length in seconds, 0.5 unless stated,
    /// which AudioSource uses as the time it counts as playing.
    /// </summary>
    static AudioSource Sound(GameObject g, string clip, float length = 0.5f)
    {
        var sound = g.AddComponent<AudioSource>();
        sound.clip = new AudioClip { name = clip, length = length };
        return sound;
    }

    /// <summary>
    /// Text objects are children at no offset and start with the given string, or empty.
    /// </summary>
    static TextMeshProUGUI Text(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, 0, 0, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Adds a trigger collider of the given kind and radius; T is limited to Shape types with a
    /// parameterless constructor.
    /// </summary>
    static T Trigger<T>(GameObject g, float radius) where T : Shape, new()
    {
        var c = g.AddComponent<T>();
        c.isTrigger = true;
        c.radius = radius;
        return c;
    }

    /// <summary>
    /// The slider and its script live on the given object and the fill image on a child; the
    /// gradient runs from red at 0 to green at 1.
    /// </summary>
    static healthBarScript Bar(GameObject g)
    {
        var bar = g.AddComponent<healthBarScript>();
        bar.healthBarSlider = g.AddComponent<Slider>();
        bar.fill = Obj("Fill", 0, 0, g).AddComponent<Image>();
        bar.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0), new GradientColorKey(Color.green, 1) } };
        return bar;
    }

    /// <summary>
    /// Every prefab gets a sprite, a body and a 0.2 trigger circle before parts adds its script.
    /// Engine.Prefab must come last, because it takes the object and every behaviour then on it out
    /// of the scene, leaving a template for Instantiate; this way the parts' behaviours are taken
    /// out with the rest.
    /// </summary>
    static GameObject Prefab(string name, System.Action<GameObject> parts)
    {
        var g = Obj(name);
        g.AddComponent<SpriteRenderer>();
        g.AddComponent<Rigidbody2D>();
        Trigger<CircleCollider2D>(g, 0.2f);
        parts(g);
        Engine.Prefab(g);
        return g;
    }

    static void MainMenu()
    {
        // The play button's serialized GameToPlay is set to the scene name MainGame.
        Set(Obj("PlayButton").AddComponent<MainMenuButton>(), "GameToPlay", "MainGame");
        var sample = Obj("DropdownSample");
        var script = sample.AddComponent<DropdownSample>();
        Set(script, "text", Text("SelectedValues", sample));
        Set(script, "dropdownWithoutPlaceholder", Obj("DropdownWithoutPlaceholder", 0, 0, sample).AddComponent<TMP_Dropdown>());
        var placeholder = Obj("DropdownWithPlaceholder", 0, 0, sample).AddComponent<TMP_Dropdown>();
        // -1 leaves the placeholder dropdown with no option chosen, while the other keeps 0.
        placeholder.value = -1;
        Set(script, "dropdownWithPlaceholder", placeholder);
    }

    /// <summary>
    /// Builds everything the playable scenes share and returns the player, which the boss scene
    /// hands to its quake.
    /// </summary>
    static GameObject Level()
    {
        var canvas = Obj("Canvas");
        canvas.AddComponent<ShakeCamera>();
        var crysCount = Text("CrysCount", canvas);
        var munition = Text("MunitionText", canvas);
        var healthBar = Obj("HealthBar", 0, 0, canvas);
        // The death screen starts hidden and is one object shared by GlobalScore and the pause
        // menu.
        var death = Obj("DeathScreen", 0, 0, canvas, false);
        var overlay = Obj("Overlay", 0, 0, canvas);
        // Tagged so the quest text can be found by the Quest tag.
        Text("QuestText", canvas, "Find the four crystals").tag = "Quest";
        var interact = Obj("InteractUI", 0, 0, canvas, false);

        var cameraHolder = Obj("CameraHolder");
        // The holder starts at z -10, matching the offset SmoothCamera is given; the camera and
        // its shaker sit on a child at zero local offset.
        cameraHolder.transform.position = new Vector3(0, 0, -10);
        var smooth = cameraHolder.AddComponent<SmoothCamera>();
        smooth.offset = new Vector3(0, 0, -10);
        smooth.smoothFactor = 5;
        var cam = Obj("Camera", 0, 0, cameraHolder);
        cam.AddComponent<Camera>();
        cam.AddComponent<EZCameraShake.CameraShaker>();
        cam.AddComponent<ShakeOnKeyPress>();

        var player = Obj("Player");
        player.tag = "Player";
        // The player carries both a 2D circle and a 3D Collider; the boss scene's shake zone uses
        // the Collider kind.
        var body = player.AddComponent<Rigidbody2D>();
        player.AddComponent<CircleCollider2D>();
        player.AddComponent<Collider>();
        var model = Obj("Model", 0, 0, player);
        model.AddComponent<SpriteRenderer>();
        var hand = Obj("WeaponHolder", 0, 0, player);
        var holder = hand.AddComponent<WeaponHolderScript>();
        // The bullet prefab is built before the weapons, since Ranged gives it to each gun as its
        // shot.
        var bullet = Prefab("Bullet", g =>
        {
            var s = g.AddComponent<ShootingScript>();
            s.damage = 25;
            s.dissapear = 2;
            s.collider2D = g.GetComponent<Collider2D>();
            Set(s, "HitByGunSound", Sound(g, "hit"));
        });
        // Local builders that capture hand, bullet and the layer; each weapon hangs inactive 0.5
        // above the holder.
        GameObject Melee(string name, float damage, float attackSpeed)
        {
            var w = Obj(name, 0, 0.5f, hand, false);
            w.AddComponent<SpriteRenderer>();
            var s = w.AddComponent<MeleeWeaponScript>();
            s.EnemyLayer = 1 << EnemyLayer;
            s.damage = damage;
            s.attackSpeed = attackSpeed;
            s.animator = w.AddComponent<Animator>();
            return w;
        }
        GameObject Ranged(string name, float timeBetweenShot, float bulletForce, float magazine)
        {
            var w = Obj(name, 0, 0.5f, hand, false);
            w.AddComponent<SpriteRenderer>();
            var s = w.AddComponent<RangedWeaponScript>();
            s.shot = bullet;
            s.timeBetweenShot = timeBetweenShot;
            s.bulletForce = bulletForce;
            // A gun starts with a full magazine: Pistol 6 of 6, Rifle 30 of 30.
            s.magazineSize = s.magazine = magazine;
            s.spawnAtPos = Obj("Muzzle", 0, 0.5f, w).transform;
            return w;
        }
        holder.MeleeArray = new[] { Melee("Axe", 25, 0.5f), Melee("Sword", 40, 1) };
        holder.RangedArray = new[] { Ranged("Pistol", 0.5f, 10, 6), Ranged("Rifle", 0.1f, 15, 30) };
        // Melee comes before ranged, so the indices are Axe 0, Sword 1, Pistol 2 and Rifle 3.
        holder.weaponArray = holder.MeleeArray.Concat(holder.RangedArray).ToArray();
        // GlobalScore starts after the weapon holder has read the saved weapons, and before CreateShot shows the magazine.
        var score = player.AddComponent<GlobalScore>();

        var movement = player.AddComponent<Movement>();
        movement.playerRB = body;
        movement.model = model;
        movement.speed = 5;
        Set(movement, "runningSound", Sound(player, "running"));
        var shot = player.AddComponent<CreateShot>();
        // CreateShot gets the WeaponHolder object, not its script, along with the munition text.
        shot.holder = hand;
        shot.munitionText = munition;
        shot.munition = 20;
        shot.reloadTime = 1;
        shot.shootGunSound = Sound(player, "shot", 0.2f);
        shot.reloadGunSound = Sound(player, "reload", 1);
        var melee = player.AddComponent<MeleeScript>();
        melee.range = 1.5f;
        // The attack point sits 1 above the hand, and the range of 1.5 equals the HitRange radius
        // below.
        melee.attackPoint = Obj("AttackPoint", 0, 1, hand).transform;
        Set(melee, "swingAxtSound", Sound(player, "swing"));
        var crystals = player.AddComponent<Crystals>();
        crystals.CrysCount = crysCount;
        Set(crystals, "CrystallSound", Sound(player, "crystal"));
        player.AddComponent<DamageOverTime>();

        var radiusObj = Obj("DamageRadius");
        var radius = radiusObj.AddComponent<DamageRadius>();
        radius.aimThing = Obj("AimThing", 0, 0, radiusObj);
        radius.intC = Obj("InteractCursor", 0, 0, radiusObj);
        radius.attC = Obj("AttackCursor", 0, 0, radiusObj);
        radius.shootC = Obj("ShootCursor", 0, 0, radiusObj);
        // One DamageRadius follows this player and is shared by the melee script and GlobalScore.
        radius.player = player;
        radius.width = 1;
        melee.damageRadius = radius;
        var hitRange = Obj("HitRange").AddComponent<HitRange>();
        hitRange.circle = Obj("Circle", 0, 0, hitRange.gameObject);
        hitRange.radius = 1.5f;
        score.createShot = shot;
        score.damageRadius = radius;
        score.weaponHolderScript = holder;
        score.movement = movement;
        score.meleeScript = melee;
        score.healthBar = healthBar;
        // The HealthBar object gets its slider script here, so healthBar and healthBarScript
        // belong to the same object.
        score.healthBarScript = Bar(healthBar);
        score.deathScreen = death;
        score.weaponSelected = true;
        score.playingWithMouse = true;
        Set(score, "damageTakenSound", Sound(player, "damage"));
        Set(score, "deathSound", Sound(player, "death"));
        Set(score, "lowHpSound", Sound(player, "lowHp"));

        var itemCanvas = Obj("ItemSwitchCanvas");
        var items = itemCanvas.AddComponent<ItemCanvasScript>();
        // The weapon menu starts hidden; its two TMP dropdowns are handed to the item canvas
        // script along with the holder.
        items.Canvas = Obj("WeaponMenu", 0, 0, itemCanvas, false);
        items.Melee = Obj("MeleeDropdown", 0, 0, items.Canvas).AddComponent<TMP_Dropdown>();
        items.Ranged = Obj("RangedDropdown", 0, 0, items.Canvas).AddComponent<TMP_Dropdown>();
        items.weaponHolder = holder;
        // The item box sits at (4, 4) with a trigger of radius 1; the quest zone below sits at
        // (-4, 4) with one of 1.5.
        var box = Obj("ItemBox", 4, 4);
        Trigger<CircleCollider2D>(box, 1);
        var boxScript = box.AddComponent<ItemBoxScript>();
        boxScript.InteractUI = interact;
        // Both prompt variants are children of InteractUI, so they are hidden along with it.
        boxScript.ControllerInt = Obj("ControllerInt", 0, 0, interact);
        boxScript.MouseInt = Obj("MouseInt", 0, 0, interact);
        var quest = Obj("QuestZone", -4, 4);
        Trigger<CircleCollider2D>(quest, 1.5f);
        quest.AddComponent<Quest>();

        var pause = Obj("PauseMenu").AddComponent<PauseMenu>();
        // Every menu panel starts inactive under the canvas, each with its button as a child.
        pause.pauseMenuUI = Obj("PauseMenuUI", 0, 0, canvas, false);
        pause.mainButtonPause = Obj("ResumeButton", 0, 0, pause.pauseMenuUI);
        pause.settingsMenu = Obj("SettingsMenu", 0, 0, canvas, false);
        pause.mainButtonSettings = Obj("SettingsBackButton", 0, 0, pause.settingsMenu);
        pause.resDropdown = Obj("ResolutionDropdown", 0, 0, pause.settingsMenu).AddComponent<Dropdown>();
        pause.soundsMenu = Obj("SoundsMenu", 0, 0, canvas, false);
        pause.mainButtonSounds = Obj("SoundsBackButton", 0, 0, pause.soundsMenu);
        // Volume sliders run from 0.0001 to the default maximum of 1 and start full at 1; the
        // slider clamps any value set into that range.
        Slider Volume(string name)
        {
            var s = Obj(name, 0, 0, pause.soundsMenu).AddComponent<Slider>();
            s.minValue = 0.0001f;
            s.value = 1;
            return s;
        }
        pause.masterSlider = Volume("MasterSlider");
        pause.effectsSlider = Volume("EffectsSlider");
        pause.musicSlider = Volume("MusicSlider");
        pause.deathScreen = death;
        pause.mainButtonDeathScreen = Obj("ReviveButton", 0, 0, death);
        pause.Overlay = overlay;
        pause.Panel = Obj("Panel", 0, 0, canvas, false);
        // The mixer is created directly, and AudioMixer here only keeps the floats set on it.
        pause.mixer = new AudioMixer { name = "Mixer" };
        // EventSystem becomes current in its OnEnable, which runs once the builder has finished.
        Obj("EventSystem").AddComponent<EventSystem>();

        // One enemy 12 units to each side of the player: a melee one to the right and a shooter to
        // the left.
        Enemy("MeleeEnemy", 12, false);
        Enemy("RangedEnemy", -12, true);
        return player;
    }

    static void Enemy(string name, float x, bool shooter)
    {
        var e = Obj(name, x, 0);
        e.tag = "Enemy";
        // The enemy layer, so the melee weapons' mask includes this object.
        e.layer = EnemyLayer;
        e.AddComponent<NavMeshAgent>();
        e.AddComponent<PolygonCollider2D>();
        var enemy = e.AddComponent<BasicEnemy>();
        enemy.sprite = Obj("Sprite", 0, 0, e);
        enemy.sprite.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "enemy" };
        enemy.deadsprite = new Sprite { name = "dead" };
        enemy.HealthUI = Obj("HealthUI", 0, 1, e);
        Bar(enemy.HealthUI);
        enemy.maxhealth = 50;
        enemy.walkPointRange = 3;
        enemy.patrolingSpeed = 1;
        enemy.waitfornewWalkpoint = 2;
        enemy.playerInSightSpeed = 2.5f;
        enemy.timeBetweenAttacks = 1;
        enemy.damage = 10;
        enemy.sightRange = 8;
        // A shooter attacks from 5 units, a melee enemy from 1.5.
        enemy.attackRange = shooter ? 5 : 1.5f;
        enemy.hearingRange = 10;
        enemy.shootattack = shooter;
        enemy.bulletForce = 8;
        // Each enemy builds its own EnemyBullet prefab, so a level makes two of them.
        enemy.Shotprefab = Prefab("EnemyBullet", g =>
        {
            var s = g.AddComponent<EnemyBullet>();
            s.damage = 10;
            s.dissapear = 3;
            s.collider2D = g.GetComponent<Collider2D>();
        });
        Set(enemy, "DestroyBulletSound", Sound(e, "bulletGone"));
        Set(enemy, "runningSound", Sound(e, "running"));
        Set(enemy, "attackSound", Sound(e, "attack"));
    }

    static void Portal(string name, float x, float y)
    {
        var p = Obj(name, x, y);
        // The portal's collider is a plain circle, and its teleport clip lasts 1 second.
        p.AddComponent<CircleCollider2D>();
        Set(p.AddComponent<Portal_Script>(), "teleportSound", Sound(p, "teleport", 1));
    }

    static void World(int crystal)
    {
        Level();
        Portal("Portal_Hub", 0, -6);
        // Crystal 0 is the MainGame scene, which has no crystal.
        if (crystal == 0) return;
        var c = Obj("Crystal" + crystal, 4, -4);
        // A crystal is tagged with its own name, e.g. Crystal2 in World_Plains, and sits at (4,
        // -4) with a 0.5 trigger.
        c.tag = c.name;
        Trigger<CircleCollider2D>(c, 0.5f);
        c.AddComponent<SpriteRenderer>();
    }

    static void Hub()
    {
        Level();
        // Five portals in a row along y = -6, four units apart, from x -8 to 8.
        Portal("Portal_Snow", -8, -6);
        Portal("Portal_Plains", -4, -6);
        Portal("Portal_Dessert", 0, -6);
        Portal("Portal_Jungle", 4, -6);
        Portal("BossPortal", 8, -6);
        var grid = Obj("Grid");
        // The Grid object holds the hub's own teleport sound.
        Set(grid.AddComponent<TeleportSound>(), "teleportSound", Sound(grid, "teleport", 1));
        Obj("Background_HUB").AddComponent<SpriteRenderer>();
    }

    static void Boss()
    {
        // Keeps the player that Level returns, so it can be handed to the quake at (0, 8).
        var player = Level();
        Portal("Portal_Hub", 0, -6);
        Obj("Quake", 0, 8).AddComponent<ShakeByDistance>().Player = player;
        var zone = Obj("ShakeZone", 4, -4);
        // The shake zone's trigger is the 3D Collider kind, the one the player also carries.
        Trigger<Collider>(zone, 1.5f);
        zone.AddComponent<ShakeOnTrigger>();
    }
}
