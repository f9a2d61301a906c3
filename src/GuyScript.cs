/*
 * Drives the player robot from keyboard input and the parts stored in PlayerPrefs. Each Update
 * first handles dying, which shakes the body and loads Death after 3 s. It may then pick a random
 * fake press when HasHead is 0, and handles the jetpack jump on W and the cheese drop on S. Next
 * it moves in one of three modes chosen by NumLegs: held walking with 2, tap-started hops with 1,
 * short lunges with 0. It ends with the level-exit check and fake-press cleanup.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class GuyScript : MonoBehaviour {

    /// <summary>
    /// Prefab dropped below the robot on each S press.
    /// </summary>
    public Transform cheese;

    /// <summary>
    /// Seconds left until the animation state machine takes its next step.
    /// </summary>
    float delay;
    /// <summary>
    /// Animation state: 0–4 is the walking cycle, 20–24 the hop and 30–32 the lunge. 10, set by a
    /// jetpack jump, matches no case and parks the cycle until it is reset.
    /// </summary>
    int animstep;

    /// <summary>
    /// +1 faces right, -1 faces left. It sets the sign of the sprite's x-scale, and ArmScript reads
    /// it to mirror its aim.
    /// </summary>
    public int facing = 1;
    int Frame;

    /// <summary>
    /// Indices 0–4 are used as walking or hop-windup frames and 5 as the airborne sprite.
    /// </summary>
    public Sprite[] guypic;

    bool walking;
    /// <summary>
    /// Set by any jump or launch. It is cleared by ground contact in OnCollisionEnter2D, or by
    /// stucktimer in the one- and zero-leg modes.
    /// </summary>
    bool jumping;
    float walkspeed = 1.7f;




    // Use this for initialization

    void Start()
    {

        // Read once per scene load, so a change to HasHead takes effect when the scene next loads.
        if(PlayerPrefs.GetInt("HasHead")==0)
        {
            nohead = true;
        }

    }

        bool nohead;
    /// <summary>
    /// Seconds until the headless robot picks its next fake press.
    /// </summary>
    float badtimer = 0.5f;
    /// <summary>
    /// Fake press for the headless robot: 0 none, 1 jump, 2 cheese, 3 right, 4 left.
    /// </summary>
    int badpress;
    /// <summary>
    /// How long the current fake press lasts. While it is above 0 on a headless robot, real A/D
    /// presses are ignored.
    /// </summary>
    float presstimer;
    /// <summary>
    /// True only in the frame a fake press is picked, so each fake press raises NeedDuh once.
    /// Update clears it on its last line.
    /// </summary>
    bool newduh;

    bool leftpress;
    bool rightpress;
    float dyingtimer = 3;
    /// <summary>
    /// Seconds after a hop or lunge until jumping is forced off, even if no ground contact is
    /// detected.
    /// </summary>
    float stucktimer;



    // Update is called once per frame
    void Update()
    {
        // Cleared each frame so a press counts only for the frame it was read in.
        rightpress = false;
        leftpress = false;


        // This branch returns before any input handling, so a dying robot can't move. Its shake
        // replaces position and rotation every frame.
        if(PlayerPrefs.GetInt("Dying") == 1)
        {
            dyingtimer -= Time.deltaTime;

            if(dyingtimer<0)
            {
                SceneManager.LoadScene("Death");
            }



            Vector3 shaken = transform.position;
            shaken.x += Random.Range(-0.3f, 0.3f);
            shaken.y += Random.Range(-0.3f, 0.3f);
            transform.position = shaken;

            transform.rotation = Quaternion.identity;
            transform.Rotate(0,0, Random.Range(-70f, 70f));
            return;
        }


        if(nohead)
        {

            badtimer -= Time.deltaTime;
            if(badtimer<0)
            {
                // The integer Random.Range excludes its upper bound, giving 1 to 4. Each kind of
                // fake press is equally likely.
                badpress = Random.Range(1, 5);
                Debug.Log(badpress);
                badtimer = Random.Range(0.5f, 3.5f);
                presstimer = Random.Range(0.2f, 0.8f);
                newduh = true;
            }

        }










        if (Input.GetKeyDown(KeyCode.W) || badpress == 1)
        {


            // No fuel or no jetpack blocks the jump, whether the press is real or fake.
            if(PlayerPrefs.GetInt("Fuel")<=0)
            { return; }
            if(PlayerPrefs.GetInt("HasPack") == 0)
            { return; }

            // presstimer set to 0 clears badpress at the end of this frame, so a fake jump fires
            // once instead of every frame.
            if (badpress == 1 && newduh == true)
            {
                PlayerPrefs.SetInt("NeedDuh", 1);
                presstimer = 0;
            }

            animstep = 10;

            Rigidbody2D rb = GetComponent<Rigidbody2D>();

            Vector3 vel = rb.velocity;
            // Adds to the current vertical speed rather than replacing it, so presses made while
            // rising stack.
            vel.y += 5;
            rb.velocity = vel;

            jumping = true;
            PlayerPrefs.SetInt("NeedJetSound", 1);

            // The HasPack check above means the child still exists here, since JetPackScript
            // destroys itself when HasPack is 0.
            JetPackScript jp = gameObject.GetComponentInChildren<JetPackScript>();
                jp.StartCloud();

            // One fuel per jump. BarScript shows Fuel/10, so 10 fuel is a full bar.
            int fuel = PlayerPrefs.GetInt("Fuel");
            PlayerPrefs.SetInt("Fuel", fuel - 1);

        }

        if (Input.GetKeyDown(KeyCode.S)|| badpress == 2)
        {

            // Shortens the wait before the next fake press to 30 percent of what is left.
            if (badpress == 2 && newduh == true)
            {
                PlayerPrefs.SetInt("NeedDuh", 1);
                badtimer *= 0.3f;
                // Random cheese drops once: zeroing presstimer clears badpress at the frame's end.
                presstimer = 0;
            }

            // Spawned 0.4 below the body at z -3 with a random tilt. The body is then nudged up
            // 0.1.
            Transform chee = Instantiate(cheese, new Vector3(transform.position.x + Random.Range(-0.1f, 0.1f), transform.position.y - 0.4f, -3), Quaternion.identity);
            chee.Rotate(new Vector3(0, 0, Random.Range(-90, 90)));



                Vector3 place = transform.position;
                place.y += 0.1f;
                transform.position = place;




            PlayerPrefs.SetInt("NeedCheeseSound", 1);

        }


            // Two legs: GetKey means holding A or D walks continuously.
            if (PlayerPrefs.GetInt("NumLegs") == 2)
            {


            if (Input.GetKey(KeyCode.D))
            {
                rightpress = true;
            }

            if (Input.GetKey(KeyCode.A))
            {
                leftpress = true;
            }

            if(nohead)
            {
                if(presstimer>0)
                {
                    rightpress = false;
                    leftpress = false;
                }
            }
            

            // Uses walking from the previous frame. On the ground with no movement last frame, it
            // resets the cycle to frame 0 and zeroes horizontal speed.
            if (walking == false && jumping == false)
                {
                    animstep = 0;
                    delay = 0;

                    Rigidbody2D rb = GetComponent<Rigidbody2D>();

                    Vector3 vel = rb.velocity;
                    vel.x = 0;
                    rb.velocity = vel;


                }

                // Cleared here so walking stays true only while a direction is applied this frame.
                walking = false;

                if (rightpress || badpress == 3)
                {


                    // In the air, horizontal speed and facing are left as they were.
                    if (jumping == false)
                    {
                        Rigidbody2D rb = GetComponent<Rigidbody2D>();

                        Vector3 vel = rb.velocity;
                        vel.x = walkspeed;
                        rb.velocity = vel;

                        walking = true;
                        facing = 1;

                        if (badpress == 3 && newduh == true)
                        {
                            PlayerPrefs.SetInt("NeedDuh", 1);
                        }


                    }
                }


                // This runs after the right-hand branch, so when both directions apply, left wins.
                if (leftpress || badpress == 4)
                {

                    

                    if (jumping == false)
                {
                    Rigidbody2D rb = GetComponent<Rigidbody2D>();

                    Vector3 vel = rb.velocity;
                    vel.x = -walkspeed;
                    rb.velocity = vel;

                    walking = true;
                    facing = -1;

                    if (badpress == 4 && newduh == true)
                    {
                        PlayerPrefs.SetInt("NeedDuh", 1);
                    }


                }
            }


            if (jumping)
                {
                    GetComponent<SpriteRenderer>().sprite = guypic[5];
                }
                else
                {


                    delay -= Time.deltaTime;
                    if (delay < 0)
                    {

                        // Steps 0→1→2→3→4→0 show frames 0–4, each for 0.05 s, a 0.25 s loop. When
                        // standing, the reset at 696 keeps it on frame 0.
                        switch (animstep)
                        {
                            case 0:
                                animstep = 1;
                                delay = 0.05f;
                                Frame = 0;
                                break;
                            case 1:
                                animstep = 2;
                                delay = 0.05f;
                                Frame = 1;
                                break;
                            case 2:
                                animstep = 3;
                                delay = 0.05f;
                                Frame = 2;
                                break;
                            case 3:
                                animstep = 4;
                                delay = 0.05f;
                                Frame = 3;
                                break;
                            case 4:
                                animstep = 0;
                                delay = 0.05f;
                                Frame = 4;
                                break;

                        }

                        GetComponent<SpriteRenderer>().sprite = guypic[Frame];




                    }


                    // The x-scale magnitude stays 0.3; only the sign follows facing, which mirrors
                    // the sprite.
                    Vector3 sc = transform.localScale;
                    sc.x = 0.3f * facing;
                    transform.localScale = sc;
                }
        }


        // One leg: GetKeyDown means each tap starts one hop from rest, with no continuous walking.
        if (PlayerPrefs.GetInt("NumLegs") == 1)
        {



            // One second after launch this clears jumping, so the next hop can begin even without
            // a qualifying ground contact.
            if(stucktimer>0)
            {
                stucktimer -= Time.deltaTime;
                if(stucktimer<=0)
                {
                    jumping = false;
                }
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                rightpress = true;
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                leftpress = true;
            }

            if (nohead)
            {
                if (presstimer > 0)
                {
                    rightpress = false;
                    leftpress = false;
                }
            }


            // A hop can start only from rest. walking stays true through the windup because this
            // mode never clears it per frame.
            if (walking == false && jumping == false)
            {

                animstep = 20;
                delay = 0;

                Rigidbody2D rb = GetComponent<Rigidbody2D>();

                Vector3 vel = rb.velocity;
                vel.x = 0;
                rb.velocity = vel;


                if (rightpress || badpress == 3)
                {

                    delay = 0;
                    animstep = 21;

                    walking = true;
                    facing = 1;

                    if (badpress == 3 && newduh == true)
                    {
                        PlayerPrefs.SetInt("NeedDuh", 1);
                    }


                }


                if (leftpress || badpress == 4)
                {



                    delay = 0;
                    animstep = 21;


                    walking = true;
                    facing = -1;

                    if (badpress == 4 && newduh == true)
                    {
                        PlayerPrefs.SetInt("NeedDuh", 1);
                    }


                }


            }



            if (jumping == false)
            {


                delay -= Time.deltaTime;
                if (delay < 0)
                {

                    // A tap sets 21. Steps 21, 22 and 23 show frames 1–3 at 0.05 s each, then step
                    // 24 launches. Step 20 is idle and shows frame 0.
                    switch (animstep)
                    {
                        case 20:
                            
                            delay = 0.05f;
                            Frame = 0;
                            break;
                        case 21:
                            animstep = 22;
                            delay = 0.05f;
                            Frame = 1;
                            break;
                        case 22:
                            animstep = 23;
                            delay = 0.05f;
                            Frame = 2;
                            break;
                        case 23:
                            animstep = 24;
                            delay = 0.05f;
                            Frame = 3;
                            break;
                        // Launch step: x becomes walkspeed·facing and y gains 2.5. animstep stays
                        // 24, and Frame stays 3, until the robot is back at rest and the reset at
                        // 855 sets 20 again.
                        case 24:
                            {
                                Rigidbody2D rb = GetComponent<Rigidbody2D>();

                                Vector3 vel = rb.velocity;
                                vel.x = walkspeed * facing;
                                vel.y += 2.5f;
                                jumping = true;
                                rb.velocity = vel;

                                walking = false;

                                stucktimer = 1;
                            }
                            break;

                    }

                    GetComponent<SpriteRenderer>().sprite = guypic[Frame];




                }


                Vector3 sc = transform.localScale;
                sc.x = 0.3f * facing;
                transform.localScale = sc;
            }
        }





        // No legs: each tap gives a short lunge at half the walking speed. This mode never changes
        // the sprite.
        if (PlayerPrefs.GetInt("NumLegs") == 0)
        {



            if (stucktimer > 0)
            {
                stucktimer -= Time.deltaTime;
                if (stucktimer <= 0)
                {
                    jumping = false;
                }
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                rightpress = true;
            }

            if (Input.GetKeyDown(KeyCode.A))
            {
                leftpress = true;
            }

            if (nohead)
            {
                if (presstimer > 0)
                {
                    rightpress = false;
                    leftpress = false;
                }
            }


            if (walking == false && jumping == false)
            {

                animstep = 30;
                delay = 0;

                Rigidbody2D rb = GetComponent<Rigidbody2D>();

                Vector3 vel = rb.velocity;
                vel.x = 0;
                rb.velocity = vel;


                if (rightpress || badpress == 3)
                {

                    delay = 0;
                    animstep = 31;

                    walking = true;
                    facing = 1;

                    if (badpress == 3 && newduh == true)
                    {
                        PlayerPrefs.SetInt("NeedDuh", 1);
                    }


                }


                if (leftpress || badpress == 4)
                {



                    delay = 0;
                    animstep = 31;


                    walking = true;
                    facing = -1;

                    if (badpress == 4 && newduh == true)
                    {
                        PlayerPrefs.SetInt("NeedDuh", 1);
                    }


                }


            }



            if (jumping == false)
            {


                delay -= Time.deltaTime;
                if (delay < 0)
                {

                    // 30 is idle and only re-arms the delay. A tap sets 31, which after 0.05 s
                    // moves to 32. Step 32 launches with x = 0.5·walkspeed·facing and y + 1.5.
                    switch (animstep)
                    {
                        case 30:

                            delay = 0.15f;

                            break;
                        case 31:
                            animstep = 32;
                            delay = 0.05f;
                            break;
                        case 32:
                            {
                                Rigidbody2D rb = GetComponent<Rigidbody2D>();

                                Vector3 vel = rb.velocity;
                                vel.x = 0.5f * walkspeed * facing;
                                vel.y += 1.5f;
                                jumping = true;
                                rb.velocity = vel;

                                walking = false;

                                stucktimer = 1;
                            }
                            break;

                    }




                }


                Vector3 sc = transform.localScale;
                sc.x = 0.3f * facing;
                transform.localScale = sc;
            }
        }









        // Passing x 8.4 finishes the level. For example, leaving Level 5 makes it 6 and loads
        // Victory; lower levels go to ScrapChoice.
        if (transform.position.x>8.4f)
        {
            PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);

            if(PlayerPrefs.GetInt("Level")==6)
            {
                SceneManager.LoadScene("Victory");
            }
            else
            {
                SceneManager.LoadScene("ScrapChoice");
            }
            
        }

        // Fake-press cleanup runs last, so a fake press affects every branch above for the whole
        // frame before it can expire.
        presstimer -= Time.deltaTime;

        if (presstimer< 0)
        {
            badpress = 0;
        }
        newduh = false;

    }


    void OnCollisionEnter2D(Collision2D theCollision)
    {

            // A normal.y above 0.5 means the surface faces within 60° of straight up, so walls and
            // ceilings don't end a jump.
            foreach (ContactPoint2D contact in theCollision.contacts)
            {
                // Check if the contact point is below the player

                if (contact.normal.y > 0.5f)
                {
                      jumping = false;
                      break;
            
                }
            
            }
        } 
    }
