/*
 * Register fills Engine.scenes with one builder per scene name. Engine.Load clears the scene and
 * then runs the builder, so each load makes fresh objects. The menu scenes are stacks of buttons,
 * each with a number set on its ButtonScript. The game scene wires the robot, its parts, the
 * enemies, the door and the sky's managers together through public fields. Make, Box and Body each
 * return the object they are given so that the calls can nest. An object passed to Engine.Prefab
 * leaves the scene and only serves as a template for Instantiate.
 */
using UnityEngine;

/// <summary>
/// The engine's part: the game's six scenes, made in code as the engine would load them. The art
/// and sounds are missing, so every sprite and clip is a blank placeholder with a name.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.scenes["Title"] = () => { Button("Instructions", 1); Button("Start", 2); };
        Engine.scenes["Instructions"] = () =>
        {
            // The text exists only as an object's name. It has no SpriteRenderer, so Show prints
            // it without a sprite.
            new GameObject("W jet, A/D move, S cheese, the mouse aims, Fire1 shoots");
            Button("Start", 2);
            Button("Back", 10);
        };
        Engine.scenes["Game"] = Game;
        Engine.scenes["ScrapChoice"] = () => { Button("Head", 3); Button("Arm", 4); Button("Pack", 7); Button("Leg", 8); };
        Engine.scenes["Death"] = () => { Button("Retry", 5); Button("Reset", 6); Button("Title", 10); };
        Engine.scenes["Victory"] = () => Button("Title", 10);
    }

    static void Game()
    {
        GameObject sky = Make("Sky", 0, 0);
        sky.tag = "Sky";
        LandMaker landMaker = sky.AddComponent<LandMaker>();
        // Land is taken out of the scene at once. Only the copies LandMaker lays in Start take
        // part in physics.
        landMaker.land = Engine.Prefab(Box(Make("Land", 0, 0), 1, 1));
        landMaker.health = Make("Health", -7, 3).transform;
        sky.AddComponent<AudioSource>();
        // SoundScript matches clips to its request flags by index, so this order must follow its
        // list.
        sky.AddComponent<SoundScript>().clips = new[] { "shot", "boom", "ouch", "thump", "alienhit", "bomb", "duh", "cheese", "jet" }.Select(n => new AudioClip { name = n }).ToArray();
        Make("Fuel", -7, 3.6f).AddComponent<BarScript>();

        GameObject guy = Make("Guy", -7.5f, -3.5f);
        guy.tag = "Guy";
        // A collider's world size is its size times the object's scale. The 2 x 3.4 box below is
        // therefore 0.6 x 1.02 in the world.
        guy.transform.localScale = new Vector3(0.3f, 0.3f, 1);
        GuyScript guyScript = guy.AddComponent<GuyScript>();
        guyScript.cheese = Engine.Prefab(Body(Box(Make("Cheese", 0, 0), 0.3f, 0.2f), 1));
        guyScript.guypic = new[] { "walk0", "walk1", "walk2", "walk3", "walk4", "jet" }.Select(n => new Sprite { name = n }).ToArray();
        Body(Box(guy, 2, 3.4f), 1);
        // The parts are children of Guy and follow it. Their offsets are in world units, because
        // Transform.position adds the parent's position without scaling.
        Make("Head", 0, 0.45f, guy).AddComponent<HeadScript>();
        GameObject shot = Make("Shot", 0, 0);
        shot.AddComponent<ShotScript>();
        // A gravity scale of 0 keeps the shot from falling. The ShotScript is added before Prefab,
        // so every copy Instantiate makes carries one.
        Make("Arm", 0, 0.1f, guy).AddComponent<ArmScript>().shot = Engine.Prefab(Body(Box(shot, 0.1f, 0.1f), 0));
        GameObject cloud = Make("Cloud", 0, 0);
        cloud.AddComponent<CloudScript>();
        cloud.transform.localScale = new Vector3(0.2f, 0.2f, 1);
        Make("JetPack", 0, 0, guy).AddComponent<JetPackScript>().cloud = Engine.Prefab(cloud);

        // BombScript and its blast field are set before Prefab, so each copy Instantiate makes
        // carries them.
        GameObject bomb = Body(Box(Make("Bomb", 0, 0), 0.2f, 0.2f), 1);
        GameObject blast = Make("Blast", 0, 0);
        blast.AddComponent<BlastScript>();
        bomb.AddComponent<BombScript>().blast = Engine.Prefab(blast);
        Engine.Prefab(bomb);
        foreach (float x in new[] { -2f, 3f })
        {
            // Enemies have colliders but no Rigidbody2D. Physics never moves them, and bodies that
            // reach them are pushed out as they are by the ground.
            Box(Make("Enemy", x, 2), 1, 0.8f).AddComponent<EnemyScript>().bomb = bomb.transform;
        }

        GameObject door = Box(Make("Door", 5, -3), 1, 2);
        door.transform.localScale = new Vector3(0.47f / 0.95f, 1, 1);
        door.AddComponent<DoorScript>();
    }

    /// <summary>
    /// The y is taken before the new object joins the scene, so each button sits one unit below the
    /// last object made. On the title, Instructions is at 2 and Start at 1. In Instructions the
    /// text object comes first, putting Start at 1 and Back at 0.
    /// </summary>
    static void Button(string name, int id) => Make(name, 0, 2 - Engine.objects.Count).AddComponent<ButtonScript>().ButtonID = id;

    // An object with a placeholder sprite, at (x, y), or at that offset from its parent.
    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        // This is set after the parent, so it is an offset; with no parent it is the world
        // position.
        made.transform.localPosition = new Vector3(x, y);
        made.AddComponent<SpriteRenderer>().sprite = new Sprite { name = name };
        return made;
    }

    static GameObject Box(GameObject made, float width, float height)
    {
        made.AddComponent<BoxCollider2D>().size = new Vector3(width, height);
        return made;
    }

    static GameObject Body(GameObject made, float gravityScale)
    {
        made.AddComponent<Rigidbody2D>().gravityScale = gravityScale;
        return made;
    }
}
