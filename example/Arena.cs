using System;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// The arena scene, built in code as the editor's scene would hold it: plain boxes, every script of src/
/// on its object, its fields set and wired as the code implies. Walls are on layer 8.
/// </summary>
public static class Arena
{
    public const string Name = "Arena";
    public const int WallLayer = 8;

    public static void Register() => Engine.RegisterScene(Name, Build);

    static GameObject Obj(string name, float x, float y, float z, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null)
            o.transform.SetParent(parent.transform, false);
        o.transform.localPosition = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    static GameObject Prefab(string name, params Type[] components) => new GameObject(name, components).MarkPrefab();

    static T Box<T>(GameObject o, float x, float y, float z, bool trigger) where T : Collider
    {
        var box = o.AddComponent<T>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static T Add<T>(GameObject o, Action<T> setup = null) where T : Component
    {
        var component = o.AddComponent<T>();
        setup?.Invoke(component);
        return component;
    }

    // Sets a [SerializeField] private field, as the editor's inspector does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static GameObject Text(string name, string text, GameObject parent = null, bool active = true)
    {
        var o = Obj(name, 0, 0, 0, parent, active: active);
        o.AddComponent<TextMeshPro>().text = text;
        return o;
    }

    static GameObject[] Children(GameObject parent, string name, int count, Func<string, GameObject, GameObject> make) =>
        Enumerable.Range(1, count).Select(i => make(name + i, parent)).ToArray();

    public static void Build()
    {
        // Effects that remove themselves.
        var hitEffect = Prefab("HitEffect", typeof(TimerDestroy));
        var blockEffect = Prefab("BlockEffect", typeof(TimerDestroy));
        var bodyPart = Prefab("BodyPart", typeof(TimerDestroy));
        var spawnParticles = Prefab("SpawnParticles", typeof(TimerDestroy));
        var swordEffect = Prefab("SwordEffect");
        Add<SwordParticlesDeactive>(swordEffect, s => s.timerMax = 5);

        Add<AudioSource>(Obj("DamageSound", 0, 0, 0, tag: "PlayerDamageSound"));
        Add<AudioSource>(Obj("ShieldSound", 0, 0, 0, tag: "PlayerDamageShieldSound"));

        // The first arena: floor, wall-run wall, jump pad and the enemy spawner.
        var arenaOne = Obj("ArenaOne", 0, 0, 0);
        Box<BoxCollider>(Obj("Floor", 0, -0.5f, 10, arenaOne, "Terrain"), 60, 1, 60, false);
        var wall = Obj("Wall", 4, 1, 10, arenaOne, "Walls");
        wall.layer = WallLayer;
        Box<BoxCollider>(wall, 1, 4, 40, false);
        Box<BoxCollider>(Obj("JumpPad", -4, -0.5f, 6, arenaOne, "JumpPad"), 2, 1, 2, false);
        var enemies = new[] { Enemy("MeleeEnemy", false, false, hitEffect, blockEffect, bodyPart, swordEffect), Enemy("RangedEnemy", true, false, hitEffect, blockEffect, bodyPart, swordEffect) };
        var spawnerBosses = new[] { Enemy("SpawnerBossMelee", false, false, hitEffect, blockEffect, bodyPart, swordEffect), Enemy("SpawnerBossRanged", true, true, hitEffect, blockEffect, bodyPart, swordEffect) };
        GameObject Spawner(string name, float x, float z, float yaw, GameObject parent)
        {
            var spawner = Obj(name, x, 1, z, parent);
            spawner.transform.rotation = Quaternion.Euler(0, yaw, 0);
            Add<EnemySpawner>(spawner, s =>
            {
                s.enemy = enemies;
                s.boss = spawnerBosses;
                s.particleEffect = new[] { spawnParticles, spawnParticles };
                s.bossPoint = Obj("BossPoint", 0, 0, -3, spawner).transform;
                s.spawnLeastWait = 5;
                s.spawnMostWait = 9;
                s.startWait = 5;
            });
            return spawner;
        }
        Spawner("EnemySpawner", 0, 20, 180, arenaOne);

        // The backup arena that boss one's switch moves the player to, with spawners of its own.
        var backUp = Obj("BackUpArena", 0, 0, 100, active: false);
        Box<BoxCollider>(Obj("BackUpFloor", 0, -0.5f, 0, backUp, "Terrain"), 40, 1, 40, false);
        var arenaSpawn = Obj("ArenaSpawn", 0, 1, -10, backUp);
        Spawner("BackUpSpawner", 0, 15, 180, backUp);
        var backUpTwo = Obj("BackUpArenaTwo", 0, 0, 200, active: false);
        Box<BoxCollider>(Obj("BackUpTwoFloor", 0, -0.5f, 0, backUpTwo, "Terrain"), 40, 1, 40, false);
        var arenaSpawnTwo = Obj("ArenaSpawnTwo", 0, 1, -10, backUpTwo);
        var bossTwoSpawners = Obj("BossTwoSpawners", 0, 0, 200, active: false);
        Spawner("BossTwoSpawner", 0, 15, 180, bossTwoSpawners);

        var player = Player();

        // Boss one, its arena, gate, portal, teleporter and switch.
        var bossOneArena = Obj("BossOneArena", 0, 3, 106, active: false);
        var gate = Add<Animator>(Obj("BossGate", 0, 2, 118));
        var bossOne = Boss("BossOne", 104, player, arenaSpawn, hitEffect, out var portal, out var teleporter, out var effectsOne);
        Add<EnemyBossHealth>(bossOne, b =>
        {
            SetBoss(b, bossOne, effectsOne, portal, teleporter, bodyPart, swordEffect, blockEffect);
            b.gateAnim = gate;
        });
        Add<EnemyBossAI>(bossOne, b =>
        {
            b.anim = bossOne.GetComponent<Animator>();
            b.viewDist = b.attackDist = 3;
        });
        var switchOne = Switch<LevelOneSwitch>("BossOneSwitch", player, arenaOne, backUp, arenaSpawn);

        // Boss two, its arena and switch.
        var bossTwoArena = Obj("BossTwoArena", 0, 3, 206, active: false);
        var bossTwo = Boss("BossTwo", 204, player, arenaSpawnTwo, hitEffect, out var portalTwo, out var teleporterTwo, out var effectsTwo);
        Add<BossTwoAI>(bossTwo, b => SetBoss(b, bossTwo, effectsTwo, portalTwo, teleporterTwo, bodyPart, swordEffect, blockEffect));
        Add<BossTwoAIThink>(bossTwo, b =>
        {
            SetBoss(b, bossTwo, effectsTwo, portalTwo, teleporterTwo, bodyPart, swordEffect, blockEffect);
            b.range = 2;
            b.viewDist = b.attackDist = 3;
        });
        var switchTwo = Switch<LevelOneSwitchBoss>("BossTwoSwitch", player, backUp, backUpTwo, arenaSpawnTwo);
        switchTwo.GetComponent<LevelOneSwitchBoss>().spawners = bossTwoSpawners;

        var slowMo = Obj("SlowMotion", 0, 0, 0, active: false);
        Add<SlowMo>(slowMo, s => s.self = slowMo);
        var kills = player.GetComponent<KillCounter>();
        kills.backUpSwitch = switchOne;
        kills.acend = Text("AscendText", "ASCEND", active: false);
        kills.bossOne = bossOne;
        kills.bossOneArenaSpawn = bossOneArena;
        kills.backUpSwitchTwoBoss = switchTwo;
        kills.acend2Boss = Text("AscendTwoText", "ASCEND AGAIN", active: false);
        kills.bossTwo = bossTwo;
        kills.bossTwoArenaSpawn = bossTwoArena;
        kills.slowMo = slowMo;

        // Pickups: one random weapon, an axe drop and the heart spawners.
        var pickups = new[] { Pickup<ActivatePowerUpAxe>("AxePickup", "Axe"), Pickup<ActivatePowerUpBomb>("BombPickup", "Bomb"), Pickup<ActivatePowerUpGun>("GunPickup", "Gun") };
        Add<RandomPowerUp>(Obj("PowerUpSpawner", -2, 1, 4), r => r.powerUps = pickups);
        var drop = Obj("AxeDrop", -6, 1, -3);
        Box<BoxCollider>(drop, 1, 1, 1, true);
        Add<MeshRenderer>(drop);
        Add<RandomChanceDrop>(drop);
        var heart = Prefab("HeartPickup", typeof(RotateHearts));
        Add<HealthBoost>(heart, h =>
        {
            h.self = Add<MeshRenderer>(heart);
            h.selfie = Box<MeshCollider>(heart, 1, 1, 1, true);
            h.soundPlayer = Add<AudioSource>(heart);
        });
        var heartParticles = Prefab("HeartParticles", typeof(TimerDestroy));
        GameObject HeartSpawner(string name, float x, float z, GameObject parent)
        {
            var spawner = Obj(name, x, 1, z, parent);
            Add<RandomHeartDrop>(spawner);
            Add<HealthSpawnerPoints>(spawner, h =>
            {
                h.minTimer = 5;
                h.maxTimer = 15;
                h.hp = heart;
                h.particles = heartParticles;
            });
            return spawner;
        }
        HeartSpawner("HeartSpawner", 3, -4, null);
        // The boss arenas' own heart spawners, shown with their arenas.
        kills.bossOneHealthSpawners = HeartSpawner("BossOneHeartSpawner", 6, -6, backUp);
        kills.bossTwoHealthSpawners = HeartSpawner("BossTwoHeartSpawner", 6, -6, backUpTwo);

        // Show and sound.
        var fire = Obj("Fire", 6, 0.5f, -6);
        Add<FireDamage>(fire, f => f.self = fire);
        var banner = Text("FightBanner", "FIGHT!");
        Add<FightDeative>(banner, f => f.self = banner);
        var music = Obj("Music", 0, 0, 0);
        Add<MusicMaster>(music, m => m.objectPool = Children(music, "Track", 3, (name, parent) =>
        {
            var track = Obj(name, 0, 0, 0, parent, active: false);
            Add<AudioSource>(track);
            return track;
        }));
        Add<DontDestroy>(music);
        var shouts = Obj("Shouts", 0, 0, 0);
        Add<RandomTextShouts>(shouts, r => r.randomText = Children(shouts, "Shout", 3, (name, parent) => Text(name, name.ToUpper() + "!", parent, false)));
        var dos = Obj("DosText", 0, 0, 0);
        Add<RandomTextDOS>(dos, r => r.randomText = Children(dos, "Dos", 3, (name, parent) => Text(name, "C:\\> " + name, parent, false)));
        var beams = Obj("TriBeam", 0, 10, 30);
        Add<TriBeam>(beams, t => t.objectPool = Children(beams, "Beam", 3, (name, parent) => Obj(name, 0, 0, 0, parent, active: name == "Beam1")));
        Add<Bars>(Obj("Bars", 0, 0, 0));
        Add<DeathBloomsLookAtPlayer>(Obj("DeathBloom1", -8, 0, 12));
        Add<DeathBloomsLookAtPlayer>(Obj("DeathBloom2", 8, 0, 12));

        // Escape shows the quit panel.
        var quitPanel = Text("QuitPanel", "", active: false);
        Add<QuitGameFunction>(quitPanel, q =>
        {
            q.self = quitPanel;
            q.quitGameText = quitPanel;
        });
        Add<QuitGameButtonPress>(Obj("QuitWatcher", 0, 0, 0), q => q.textStuff = quitPanel);
    }

    static GameObject Player()
    {
        var player = Obj("Player", 0, 1, 0, tag: "Player");
        Add<CharacterController>(player);
        Add<TextMeshPro>(player);
        Add<PlayerTimer>(player);

        var camera = Obj("Camera", 0, 0.473f, 0, player);
        var cam = Add<Camera>(camera);
        Add<PixelateImageScript>(camera, p => p.effectMaterial = new Material("Pixelate"));

        // No animations play, so the boxes sit where a contact happens: the sword in front, reaching an enemy
        // before its weapon reaches the player, and the shield at the left.
        var sword = Obj("Sword", 0.3f, 0, 1.05f, player, "PlayerSword");
        Box<BoxCollider>(sword, 0.2f, 0.4f, 0.9f, true);
        Add<PlayerSword>(sword, s =>
        {
            s.anim = Add<Animator>(sword);
            s.sound = Add<AudioSource>(sword);
            s.timerMax = 3;
        });
        var shield = Obj("Shield", -0.8f, 0, 0, player, "PlayerShield");
        Box<BoxCollider>(shield, 0.5f, 1.5f, 1f, true);
        Add<PlayerShield>(shield, s => { s.anim = Add<Animator>(shield); s.timerMax = 3; });

        // The weapons of the spells; the axe, the gun's bullets and the bomb's burst cut as the sword does.
        var axe = Obj("Axe", 0.3f, 0, 1.2f, player, "PlayerSword", false);
        Box<BoxCollider>(axe, 0.3f, 0.4f, 1.4f, true);
        Add<Animator>(axe);
        var burst = Prefab("BombBurst");
        burst.tag = "PlayerSword";
        Box<BoxCollider>(burst, 6, 6, 6, true);
        var bomb = Prefab("Bomb");
        Add<BombSploder>(bomb, b => b.particles = burst);
        var launcher = Obj("BombLauncher", 0.3f, 0, 0.5f, player, active: false);
        Add<BombShoot>(launcher, b =>
        {
            b.anim = Add<Animator>(launcher);
            b.sound = Add<AudioSource>(launcher);
            b.bombPos = Obj("BombPos", 0, 0, 1.2f, launcher).transform;
            b.projectile = b.projectile2 = bomb;
            b.timerMax = 3;
        });
        var bullet = Prefab("Bullet", typeof(Rigidbody));
        bullet.tag = "PlayerSword";
        Box<BoxCollider>(bullet, 0.3f, 0.3f, 0.3f, true);
        Add<SeeYouSpaceCowboyBANG>(bullet, b => b.force = 40);
        var gun = Obj("Gun", 0, 0, 0.5f, player, active: false);
        var leftGun = Obj("LeftGun", -0.3f, 0, 0, gun);
        var rightGun = Obj("RightGun", 0.3f, 0, 0, gun);
        var gunSound = Add<AudioSource>(gun);
        Add<GunLeft>(gun, g => { g.anim = Add<Animator>(leftGun); g.gunProPos1 = Obj("LeftMuzzle", 0, 0, 0.8f, leftGun).transform; g.projectile = bullet; g.sound = gunSound; });
        Add<GunRight>(gun, g => { g.anim = Add<Animator>(rightGun); g.gunProPos1 = Obj("RightMuzzle", 0, 0, 0.8f, rightGun).transform; g.projectile = bullet; g.sound = gunSound; });
        foreach (var weapon in new[] { axe, launcher, gun })
        {
            var countdown = Text("WeaponCountdown", "", weapon);
            Add<CountdownWeapons>(countdown, c => c.self = countdown);
        }

        var hud = Obj("HUD", 0, 0, 0, camera);
        var hearts = Children(hud, "Heart", 3, (name, parent) => Obj(name, 0, 0, 0, parent));
        var darkHearts = Children(hud, "DarkHeart", 3, (name, parent) => Obj(name, 0, 0, 0, parent, active: false));
        var deathScreen = Obj("DeathScreen", 0, 0, 0, hud, active: false);
        Add<PlayerHealth>(player, h =>
        {
            (h.heart1, h.heart2, h.heart3) = (hearts[0], hearts[1], hearts[2]);
            (h.heart1D, h.heart2D, h.heart3D) = (darkHearts[0], darkHearts[1], darkHearts[2]);
            h.deathScreen = deathScreen;
            h.anim = Add<Animator>(deathScreen);
            h.playerOb = player;
            h.sceneToLoad = Name;
            h.timerMax = 3;
        });

        Add<PlayerMove>(player, m =>
        {
            Set(m, "horizontalInputName", "Horizontal");
            Set(m, "verticalInputName", "Vertical");
            m.mainCam = cam;
            m.sprintFOV = 1.2f;
            m.dashFOV = 1.4f;
            m.sprintSpeedy = 5;
            m.dashSpeedy = 10;
            Set(m, "walkSpeed", 6f);
            Set(m, "runSpeed", 10f);
            Set(m, "runBuildUpSpeed", 4f);
            Set(m, "runKey", KeyCode.LeftShift);
            Set(m, "slopeForce", 5f);
            Set(m, "slopeForceRayLength", 1.5f);
            Set(m, "jumpFallOff", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 0)));
            Set(m, "jumpMultiplier", 10f);
            Set(m, "jumpKey", KeyCode.Space);
            Set(m, "debugSpeedCrouch", 10f);
            Set(m, "crouchKey", KeyCode.C);
            Set(m, "slideKey", KeyCode.LeftControl);
            Set(m, "wallRunKey", KeyCode.E);
            m.isThisaWall = 1 << WallLayer;
            m.wallRunForce = 3;
            m.orientation = player.transform;
        });

        Add<KillCounter>(player, k =>
        {
            k.scoreCounterCur = Text("ScoreText", "0", hud).GetComponent<TextMeshPro>();
            k.scoreCounterBest = Text("BestScoreText", "0", hud).GetComponent<TextMeshPro>();
            (k.axeActive, k.naxeActive) = (Obj("AxeReady", 0, 0, 0, hud, active: false), Obj("AxeNotReady", 0, 0, 0, hud));
            (k.bombActive, k.nbombActive) = (Obj("BombReady", 0, 0, 0, hud, active: false), Obj("BombNotReady", 0, 0, 0, hud));
            (k.gunActive, k.ngunActive) = (Obj("GunReady", 0, 0, 0, hud, active: false), Obj("GunNotReady", 0, 0, 0, hud));
            (k.axeItem, k.bombItem, k.gunItem, k.sword, k.shield) = (axe, launcher, gun, sword, shield);
            (k.animAxe, k.animBomb) = (axe.GetComponent<Animator>(), launcher.GetComponent<Animator>());
            (k.animGun, k.animGun2) = (leftGun.GetComponent<Animator>(), rightGun.GetComponent<Animator>());
            Set(k, "axeKey", KeyCode.Alpha1);
            Set(k, "bombKey", KeyCode.Alpha2);
            Set(k, "gunKey", KeyCode.Alpha3);
            Set(k, "swordShieldKey", KeyCode.Alpha4);
        });
        return player;
    }

    /// <summary>An enemy: a walking root, a body the sword cuts, and a weapon that swings or a gun that shoots.</summary>
    static GameObject Enemy(string name, bool ranged, bool newAI, GameObject hitEffect, GameObject blockEffect, GameObject bodyPart, GameObject swordEffect)
    {
        var enemy = Prefab(name, typeof(EnemyLifeTime));
        var anim = Add<Animator>(enemy);
        Add<NavMeshAgent>(enemy, a => a.speed = 3);
        var body = Obj("Body", 0, 0, 0, enemy, "Enemy");
        Box<BoxCollider>(body, 0.8f, 2, 0.8f, true);
        GameObject weapon;
        if (ranged)
        {
            weapon = Obj("EnemyGun", 0, 0, 0.5f, enemy);
            var shot = Prefab("EnemyBullet");
            shot.tag = "EnemySwingDOUBLEFIX";
            Box<BoxCollider>(shot, 0.3f, 0.3f, 0.3f, true);
            Add<RangeEnemyDealDamage>(shot, r => { r.speed = 8; r.self = shot; r.dealtDamage = hitEffect; r.dealtDamageShield = blockEffect; });
            Add<EnemyRangedGun>(weapon, g =>
            {
                g.shootFrom = Obj("Muzzle", 0, 0, 0.5f, weapon).transform;
                g.partToRotate = weapon.transform;
                g.attackDist = 12;
                g.rotationSpeed = 5;
                g.gunShootah = shot;
                g.shootahPart = Prefab("GunSpark", typeof(TimerDestroy));
            });
            if (newAI)
                Add<EnemyRangedNEWAI>(enemy, a => { a.anim = anim; a.range = 4; a.viewDist = 8; a.attackDist = 7; });
            else
                Add<EnemyRangedAI>(enemy, a => { a.range = 4; a.viewDist = 8; a.attackDist = 7; });
        }
        else
        {
            // Long along z, thin along x: it reaches a player in front or behind, but only the shield from the left.
            weapon = Obj("Weapon", 0, 0, 0.5f, enemy, "EnemySwing");
            Box<BoxCollider>(weapon, 0.3f, 0.3f, 1.6f, true);
            Add<EnemyDealDamage>(weapon, d => { d.anim = anim; d.dealtDamage = hitEffect; d.dealtDamageShield = blockEffect; });
            Add<EnemyAi>(enemy, a => { a.anim = anim; a.viewDist = a.attackDist = 1.5f; });
        }
        Add<EnemyBodyParts>(body, b =>
        {
            b.bodyPart = bodyPart;
            b.weaponPart = weapon;
            b.bodyDead = enemy;
            b.swordEffect = swordEffect;
            b.spawnPoint = body.transform;
        });
        return enemy;
    }

    /// <summary>A weapon pickup: hidden and spent on the player's touch, gone after 10 s.</summary>
    static GameObject Pickup<T>(string name, string tag) where T : Component
    {
        var pickup = Prefab(name, typeof(PowerUpDestroy));
        pickup.tag = tag;
        dynamic p = Add<T>(pickup);
        p.soundPlayer = Add<AudioSource>(pickup);
        p.selfie = Box<BoxCollider>(pickup, 1, 1, 1, true);
        p.self = Add<MeshRenderer>(pickup);
        p.self1 = Add<MeshRenderer>(Obj(name + "Glow", 0, 0.5f, 0, pickup));
        if (p is ActivatePowerUpGun)
            p.thingToDest = Obj(name + "Sparkle", 0, 0, 0, pickup);
        else
            p.self2 = Add<MeshRenderer>(Obj(name + "Base", 0, -0.5f, 0, pickup));
        return pickup;
    }

    /// <summary>A hidden boss on a nav agent, with its hitbox, effect point, portal and teleporter.</summary>
    static GameObject Boss(string name, float z, GameObject player, GameObject spawn, GameObject hitEffect, out GameObject portal, out GameObject teleporter, out Transform effects)
    {
        var boss = Obj(name, 0, 1, z, active: false);
        Box<BoxCollider>(boss, 2, 3, 2, true);
        Add<Animator>(boss);
        Add<AudioSource>(boss);
        Add<NavMeshAgent>(boss);
        effects = Obj("EffectPoint", 0, 1, 0, boss).transform;
        var hitbox = Obj(name + "Hitbox", 2, 0, 0, boss, "EnemySwing");
        Box<BoxCollider>(hitbox, 1, 1, 1, true);
        Add<BossOneDealDamage>(hitbox, d => d.dealtDamage = hitEffect);
        portal = Obj(name + "Portal", 0, 1, z + 6, active: false);
        teleporter = Obj(name + "Teleporter", 0, 1, z - 8, active: false);
        Box<BoxCollider>(teleporter, 2, 2, 2, true);
        var spawnPosition = spawn.transform.position;
        Add<TeleportPlayerAround>(teleporter, t =>
        {
            t.actualPlayerOb = player;
            t.arenaOneSpawn = spawn.transform;
            (t.xPosition, t.yPosition, t.zPosition) = (spawnPosition.x + 6, spawnPosition.y, spawnPosition.z);
        });
        return boss;
    }

    /// <summary>A hidden arena switch that moves the player to spawn, shows the backup arena and hides the first.</summary>
    static GameObject Switch<T>(string name, GameObject player, GameObject first, GameObject backUp, GameObject spawn) where T : Component
    {
        var self = Obj(name, 0, 0, 0, active: false);
        dynamic s = Add<T>(self);
        s.actualPlayerOb = player;
        s.self = self;
        s.ArenaOne = first;
        s.backUp = backUp;
        s.arenaOneSpawn = spawn.transform;
        return self;
    }

    /// <summary>The fields EnemyBossHealth, BossTwoAI and BossTwoAIThink share.</summary>
    static void SetBoss(dynamic b, GameObject boss, Transform effects, GameObject portal, GameObject teleporter, GameObject bodyPart, GameObject swordEffect, GameObject blockEffect)
    {
        b.bodyPart = bodyPart;
        b.swordEffect = swordEffect;
        b.dealtDamageShield = blockEffect;
        b.portal = portal;
        b.teleportPlayer = teleporter;
        b.spawnEffects = effects;
        b.health = 36;
        b.anim = boss.GetComponent<Animator>();
        b.soundPlayer = b.soundShield = boss.GetComponent<AudioSource>();
    }
}
