/*
 * Drives the player car one physics step at a time: keyboard input shapes a shared Velocity
 * vector, the car is translated by it, and score, fuel, difficulty, wall-grind effects and nitro
 * visuals are updated from that same state. Side borders stop lateral motion and record which wall
 * is being scraped, and the grind effects read that record on the following step. Once StopMoving
 * is true, input, movement and scoring halt, the body is handed to the physics engine a single
 * time, and timed Invoke calls fire the knockout animation and load the next scene in the build
 * order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CarManager : MonoBehaviour
{
    [Header("Constants")]
    public float Speed;
    /// <summary>
    /// Upper limit that Velocity.z climbs towards while boosting.
    /// </summary>
    public float NitroSpeed;
    /// <summary>
    /// Fuel removed on each physics step spent boosting.
    /// </summary>
    public float DrainSpeed;
    public float TurnSpeed;
    /// <summary>
    /// Serves both as the steering acceleration and as the decay applied to lateral velocity when
    /// no steering key is held.
    /// </summary>
    public float Friction;
    /// <summary>
    /// Lateral x limits of the road; the car may drift slightly past them, because CheckBorders
    /// reacts only after the move.
    /// </summary>
    public float BorderLeft;
    public float BorderRight;

    [Header("Objects")]
    public Text ScoreText;
    public MusicManager MusicManager;
    public GameObject Car; 
    public ParticleSystem LeftParticles;
    public ParticleSystem RightParticles;
    public ParticleSystem Wind;
    public ParticleSystem Burner;
    private AudioSource LeftParticleAudio;
    private AudioSource RightParticleAudio;
    private AudioSource BurnerAudio;
    public AudioSource SpringAudio;
    public Animator anim;
    private Animator carAnim;

    [Header("Variables")]
    public float Fuel;
    public float Score;
    public bool Boosting;
    public bool StopMoving;
    public float Difficulty;
    public float DifficultyIncreaseSpeed;
    private bool GrindAudioPlaying;
    private bool BurnerAudioPlaying;
    private bool FuelWarningAnim;
    private bool HasCrashed;
    private bool hasJumped;
    /// <summary>
    /// Set by CheckBorders, cleared by Move once the car is back between the borders, and read by
    /// Grinding on the next step.
    /// </summary>
    public Grind CarGrind = Grind.None;
    /// <summary>
    /// Applied in full on each physics step and not scaled by time, so every speed here is in units
    /// per step.
    /// </summary>
    private Vector3 Velocity = Vector3.zero;

    public enum Grind
        {
            Left, None, Right
        }
    /// <summary>
    /// A MusicManager found by tag replaces the value assigned in the inspector; when none exists,
    /// the field keeps that value, and every use of it checks for null.
    /// </summary>
    void Awake()
    {
        if (GameObject.FindGameObjectWithTag("MusicManager") != null)
        {
            MusicManager = GameObject.FindGameObjectWithTag("MusicManager").GetComponent<MusicManager>();
        }
        LeftParticleAudio = LeftParticles.gameObject.GetComponent<AudioSource>();
        RightParticleAudio = RightParticles.gameObject.GetComponent<AudioSource>();
        BurnerAudio = Burner.gameObject.GetComponent<AudioSource>();

        // Lifts the car 5 units when the object wakes, before Start runs.
        gameObject.GetComponent<Transform>().Translate(Vector3.up * 5);
        carAnim = gameObject.GetComponent<Animator>();

        Burner.Stop();
    }

        void Start()
        {
        Difficulty = 0;
        // Only the forward component is seeded; lateral velocity starts at zero.
        this.Velocity.z = Speed;
        Invoke("Tutorial", .5f);
            Fuel = 100; 
            Score = 0;
            Boosting = false;
            StopMoving = false;
            HasCrashed = false;
            GrindAudioPlaying = false;
            BurnerAudioPlaying = false;
            FuelWarningAnim = false;
            hasJumped = false;
        }

        void FixedUpdate()
        {
            // Order matters: grind state set by CheckBorders late in one step drives the effects
            // in Grinding on the next, and CrashPhysics runs last so a crash takes hold after that
            // step's movement.
            Controls();
            Move();
            UpdateScore();
            Grinding();
            Nitro();
            CheckBorders();
            CrashPhysics();
        }
    void Controls()
    {
        if (!StopMoving)
        {
            //Torque/Velocity management
            if (Input.GetKey(KeyCode.A))
            {
                //make sure to check max turn speed
                if (this.Velocity.x > -1 * TurnSpeed)
                {
                    // The cap is checked before the increment, so lateral speed can end one
                    // Friction step past TurnSpeed, e.g. TurnSpeed 0.3, x -0.29 and Friction 0.02
                    // give -0.31.
                    Vector3 pos = gameObject.GetComponent<Transform>().position;
                    if (pos.x > BorderLeft)
                    {
                        this.Velocity.x -= Friction;

                    }
                }
            }
            else if (Input.GetKey(KeyCode.D))
            {
                //  make sure to check max turn speed
                if (this.Velocity.x < TurnSpeed)
                {
                    if (gameObject.GetComponent<Transform>().position.x < BorderRight)
                        this.Velocity.x += Friction;

                }
            }
            else if (this.Velocity.x < -.01)
            {
                // With no key held, velocity decays by Friction towards a dead band of ±0.01, e.g.
                // 0.05 becomes 0.03, then 0.01, and stops there; a value like 0.015 overshoots to
                // -0.005.
                this.Velocity.x += Friction;
            }
            else if (this.Velocity.x > .01)
            {
                this.Velocity.x -= Friction;
            }

            //Check the boosting
            if (Input.GetKey(KeyCode.LeftShift))
            {
                // Fuel above zero enables the boost, but Fuel can go slightly negative within the
                // same step before this check turns it off.
                if (Fuel > 0)
                {
                    Boosting = true;
                }
                else
                {
                    Boosting = false;
                    // The FuelEmpty trigger fires once per Shift press, because the flag is reset
                    // only when Shift is released.
                    if (!FuelWarningAnim)
                    {
                        anim.SetTrigger("FuelEmpty");
                        FuelWarningAnim = true;
                    }
                }


            }
            else
            {
                FuelWarningAnim = false;
                Boosting = false;
            }

            //Jump
            if (Input.GetKeyDown(KeyCode.Space) && !hasJumped && !HasCrashed)
            {
                // hasJumped blocks repeat jumps until Jumping clears it 1.5 s later; a crash also
                // blocks jumping.
                hasJumped = true;
                carAnim.SetTrigger("Jump");
                Invoke("Jumping" , 1.5f);
                SpringAudio.Play();
            }
        }
    }

        void CheckBorders()
        {
            if(!HasCrashed)
            {
                Vector3 pos = gameObject.GetComponent<Transform>().position;
                // The car is not pushed back inside; only its outward lateral motion is zeroed, so
                // steering back towards the road still works.
                if (pos.x < BorderLeft && Velocity.x < 0)
                {
                    CarGrind = Grind.Left;
                    Velocity.x = 0;
                }
                if (gameObject.GetComponent<Transform>().position.x > BorderRight && Velocity.x > 0)
                {
                    CarGrind = Grind.Right;
                    Velocity.x = 0;
                }
            }

        }

        void Move()
        {
            if (!StopMoving)
            {
                gameObject.GetComponent<Transform>().Translate(Velocity);
            }

            Vector3 pos = gameObject.GetComponent<Transform>().position;
            if (pos.x > BorderLeft)
            {
                if (gameObject.GetComponent<Transform>().position.x < BorderRight)
                {
                    CarGrind = Grind.None;
                }
            }

            Quaternion Rotation = Car.GetComponent<Transform>().rotation;
            // Writes lateral velocity straight into the y component of the model's rotation
            // quaternion, so the body turns in step with steering.
            Rotation.y = Velocity.x*.9f;
            Car.GetComponent<Transform>().rotation = Rotation;

        }

        void CrashPhysics()
        {
            if (HasCrashed)
            {
                CarGrind = Grind.None;
            }
            // HasCrashed makes this block run only once, however long StopMoving stays true.
            if (StopMoving && !HasCrashed)
            {
                Debug.Log("Crash!");
                HasCrashed = true;
                Boosting = false;
                CarGrind = Grind.None;
                gameObject.GetComponent<Rigidbody>().isKinematic = false;
                gameObject.GetComponent<Rigidbody>().useGravity = true;
                // The force is in world space and scales with steering at impact, e.g. Velocity.x
                // 0.1 gives a force of (200, 0, 500).
                gameObject.GetComponent<Rigidbody>().AddForce(new Vector3(Velocity.x * 2000, 0, 500));
                Invoke("Knockout", 2f);
                Invoke("NextScene", 3f);
                //Stop Audio Sound Effects from running as usual
                gameObject.GetComponent<AudioSource>().Stop();

                if(MusicManager != null)
                {
                    MusicManager.isCrashing = true;
                    MusicManager.StartRinging();
                }
            }
        }

        void UpdateScore()
        {
            if (!StopMoving)
            {
                // Score rises by 0.1 per physics step, which at a 0.02 s fixed step is 5 points a
                // second.
                Score += .1f ;
                ScoreText.text = "Score: " + Mathf.RoundToInt(Score);

                // Fuel pickups add 100 without a limit, so the 100 cap is applied here, but only
                // while the car is still moving.
                if (Fuel > 100)
                {
                    Fuel = 100;
                }

                // Difficulty keeps rising until it reaches at least 10 and can pass 10 by up to
                // one increment.
                if (Difficulty < 10)
                {
                    Difficulty += DifficultyIncreaseSpeed;
                }
            }
        }

        void Grinding()
        {
            if (CarGrind == Grind.Left)
            {
                // Both sides share one audio flag, so moving straight from one wall to the other
                // does not start the second side's audio until a step passes with no grind.
                if (!GrindAudioPlaying)
                {
                    LeftParticleAudio.Play();
                    GrindAudioPlaying = true;
                }
                LeftParticles.Play();
               
            }
            else if (CarGrind == Grind.Right)
            {
                if (!GrindAudioPlaying)
                {
                    RightParticleAudio.Play();
                    GrindAudioPlaying = true;
                }
                RightParticles.Play();
            }
            else
            {
                GrindAudioPlaying = false;
                LeftParticles.Stop();
                RightParticles.Stop();
                LeftParticleAudio.Stop();
                RightParticleAudio.Stop();
            }
        }

        void Nitro()
        {
            if (Boosting)
            {
                Fuel -= DrainSpeed;
                Burner.Play();
                //this will smooth out the nitro usage
                if (this.Velocity.z < NitroSpeed)
                {
                    // Forward speed ramps up by 0.02 per step, e.g. from Speed 1 to NitroSpeed 1.5
                    // in 25 steps, and can pass the limit by less than 0.02.
                    this.Velocity.z += .02f;
                }


                // While boosting, the wind particles speed up by 4 and gain 0.01 alpha per step
                // until their start speed reaches 100, which takes 10 steps from 60.
                if (Wind.startSpeed < 100)
                {
                    Color col = Wind.startColor;
                    col.a += .01f;
                    Wind.startColor = col;
                    Wind.startSpeed += 4;
                }


                if (!BurnerAudioPlaying)
                {
                    BurnerAudioPlaying = true;
                    BurnerAudio.Play();
                }
            }
            else
            {
                Burner.Stop();
                BurnerAudio.Stop();
                BurnerAudioPlaying = false;
                //this will smooth out the nitro usage
                if (Velocity.z > Speed)
                {
                    // Forward speed ramps down by the same 0.02 per step and can end up to 0.02
                    // below Speed.
                    this.Velocity.z -= .02f;
                }

                // The wind returns to a start speed of 60 at the same rate, losing alpha as it
                // slows.
                if (Wind.startSpeed > 60)
                {
                    Color col = Wind.startColor;
                    col.a -= .01f;
                    Wind.startColor = col;
                    Wind.startSpeed -= 4;
                }

            }
        }

        void Knockout()
        {
        anim.SetTrigger("Knockout");
        }
    void NextScene()
    {
        // Loads the scene that follows the current one in the build order.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }
    void Jumping()
    {
        hasJumped = false;
    }
    void Tutorial()
    {
        anim.SetTrigger("StartTutorial");
    }
    }
