/*
 * Drives a ragdoll-style runner. Parts with rigidbodies are held as kinematic triggers while the
 * body walks forward with swinging limbs. When a car enters its trigger, those parts become
 * physics bodies, the car and both torsos are flung, and a loss is reported to GameScript. Running
 * starts only when setRunning is sent, and reaching z 16.2 reports a win instead. Whenever it is
 * not running and alive, a timer gives each pair of limb joints a single random chance to become
 * breakable.
 */
using UnityEngine;

public class CharScript : MonoBehaviour
{
    public float moveSpeed = 5.0f;
    public float turnSpeed = 5.0f;

    /// <summary>
    /// Distance moved per second while running. With the default only z changes, at 1.75 units per
    /// second, so from z 0 the goal at 16.2 takes about 9.3 seconds.
    /// </summary>
    public Vector3 speed = new Vector3(0.0f, 0.0f, 1.75f);

    /// <summary>
    /// Rigidbody parts found in Start, filled from index 0; slots past the last part found stay
    /// null.
    /// </summary>
    Transform[] children;

    /// <summary>
    /// Set once by enablePhysics; after that OnTriggerEnter ignores every further contact.
    /// </summary>
    protected bool isPhysicsEnabled = false;

    private bool isAlive = true;
    /// <summary>
    /// Scales the car's speed vector into impulse strength; see OnTriggerEnter for the numbers.
    /// </summary>
    public float carHitSpeedFactor = 100;

    public GameObject lowerTorso;
    public GameObject upperTorso;
    public GameObject leftArm;
    public GameObject rightArm;
    public GameObject leftLeg;
    public GameObject rightLeg;


    public ParticleSystem hitParticles;
    public ParticleSystem BlastParticles;

    private bool isRunning = false;
    private bool isLimbsSeparated = false;
    /// <summary>
    /// Seconds counted in Update's non-running branch until the one-time joint roll at 0.5.
    /// </summary>
    private float limbTimer = 0;

    public HingeJoint handLeftJoint;
    public HingeJoint handRightJoint;
    public HingeJoint LegRightJoint;
    public HingeJoint LegLeftJoint;

    /// <summary>
    /// Phase in radians for the limb swing, advanced by 20 per second, so one full swing takes
    /// about 0.31 seconds.
    /// </summary>
    float angle = 0;

    public GameScript mainGameScript;

    // Use this for initialization
    protected void Start()
    {
        // Walks the direct children and, for any child without a rigidbody, that child's own
        // children; deeper parts are not collected. Each rigidbody part is made gravity-free,
        // kinematic and a trigger, so transforms animate it and cars fire OnTriggerEnter instead
        // of colliding. A Collider on the same object is expected.
        children = new Transform[25];
        int count = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).GetComponent<Rigidbody>() != null)
            {
                transform.GetChild(i).GetComponent<Rigidbody>().useGravity = false;
                transform.GetChild(i).GetComponent<Rigidbody>().isKinematic = true;
                transform.GetChild(i).GetComponent<Collider>().isTrigger = true;
                children[count++] = transform.GetChild(i);
            }
            else
            {
                for (int j = 0; j < transform.GetChild(i).transform.childCount; j++)
                {
                    if (transform.GetChild(i).transform.GetChild(j).GetComponent<Rigidbody>() != null)
                    {
                        children[count++] = transform.GetChild(i).transform.GetChild(j);
                        transform.GetChild(i).transform.GetChild(j).GetComponent<Rigidbody>().useGravity = false;
                        transform.GetChild(i).transform.GetChild(j).GetComponent<Rigidbody>().isKinematic = true;
                        transform.GetChild(i).transform.GetChild(j).GetComponent<Collider>().isTrigger = true;
                    }
                }
            }
        }
    }


    public void enablePhysics()
    {
        isPhysicsEnabled = true;

        // Only slots 0 through 20 are visited, and null slots are skipped. Each part becomes a
        // gravity-affected, non-kinematic solid collider, so the body falls apart under physics.
        int maxcount = children.Length - 4;
        for (int i = 0; i < maxcount; i++)
        {
            if (children[i] != null)
            {
                children[i].GetComponent<Rigidbody>().useGravity = true;
                children[i].GetComponent<Rigidbody>().isKinematic = false;
                children[i].GetComponent<Collider>().isTrigger = false;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Once dead or already ragdolled, further triggers are ignored, so the loss is reported
        // only once.
        if ((!isAlive) || (isPhysicsEnabled))
        {
            return;
        }

        CarScript ts = other.gameObject.GetComponent<CarScript>();

        if (ts != null)
        {
            if (isAlive)
            {
                other.gameObject.GetComponent<Rigidbody>().isKinematic = false;
                other.gameObject.GetComponent<Rigidbody>().useGravity = true;
                // The car gets a push and spin of ts.speed times a quarter of carHitSpeedFactor
                // times a random 1 to 2; with the default 100, that is 25 to 50 times its speed
                // vector. Its box collider stops being a trigger so it strikes the ragdoll.
                other.gameObject.GetComponent<Rigidbody>().AddForce((ts.speed * carHitSpeedFactor * 0.25f) * (Random.value + 1));
                other.gameObject.GetComponent<Rigidbody>().AddTorque((ts.speed * carHitSpeedFactor * 0.25f) * (Random.value + 1));
                other.gameObject.GetComponent<BoxCollider>().isTrigger = false;
            }

            Camera.main.gameObject.GetComponent<CameraScript>().ShakeCam(0.25f);

            // Reports the loss; GameScript then stops its timer and counts a death.
            mainGameScript.HandleGameOver(false);

            hitParticles.Play();
            BlastParticles.Play();
            isAlive = false;
            // Limbs get physics only if this object has its own rigidbody.
            Rigidbody mainRigidbody = GetComponent<Rigidbody>();
            if (mainRigidbody != null)
            {
                mainRigidbody.isKinematic = false;
                enablePhysics();

                // Sound plays when the SFX preference is 1 or missing.
                if (PlayerPrefs.GetInt (GameScript.SOUND, 1) == 1) {
                    AudioSource sound = GetComponent<AudioSource> ();
                    sound.Play ();
                }

                // Torsos get the full factor, 100 to 200 times the car speed with the default,
                // four times the car's push.
                lowerTorso.GetComponent<Rigidbody>().AddForce(ts.speed * carHitSpeedFactor * (Random.value + 1));
                upperTorso.GetComponent<Rigidbody>().AddForce(ts.speed * carHitSpeedFactor * (Random.value + 1));
            }
        }
    }

    // Update is called once per frame
    protected void Update()
    {
        if ((isRunning) && (isAlive))
        {
            // While walking, the limbs are set to absolute world rotations with yaw 180.
            transform.position += Time.deltaTime * speed;
            angle += 20 * Time.deltaTime;
            // Right leg and left arm pitch between -45 and 15 degrees. The other pair uses 15
            // minus the same sine, giving -15 to 45, so the two pairs swing in opposite phase.
            Quaternion rotTarget = Quaternion.Euler(-15 + (Mathf.Sin(angle) * 30), 180, 0);
            rightLeg.transform.rotation = rotTarget;
            leftArm.transform.rotation = rotTarget;

            rotTarget = Quaternion.Euler(15 - (Mathf.Sin(angle) * 30), 180, 0);

            leftLeg.transform.rotation = rotTarget;
            rightArm.transform.rotation = rotTarget;

            // The win is reported once, because isRunning turns false and this branch is no longer
            // entered.
            if (this.transform.position.z>=16.2f)
            {
                mainGameScript.HandleGameOver(true);
                isRunning = false;
                // Fireworks is looked up by object name and played only if both the object and its
                // particle system exist.
                GameObject x = GameObject.Find ("Fireworks");
                if (x != null)
                {
                    if (x.GetComponent<ParticleSystem> () != null)
                    {
                        x.GetComponent<ParticleSystem> ().Play ();
                    }
                }

            }
        }
        else
        {
            // This branch runs whenever the robot is not both running and alive, including before
            // the run starts. The roll happens once, 0.5 seconds into that time.
            if (!isLimbsSeparated)
            {
                limbTimer += Time.deltaTime;

                if (limbTimer > 0.5f)
                {
                    isLimbsSeparated = true;

                    // Integer Random.Range excludes 20, so a roll lands on 16 to 19 in 4 of 20
                    // cases. The left leg becomes breakable 20% of the time, and the right leg
                    // only when the left was not chosen, 16%. Arms follow the same rule, so at
                    // most one leg and one arm are affected.
                    if (Random.Range (0, 20) > 15)
                    {
                        LegLeftJoint.breakForce = 5;
                    } else if (Random.Range (0, 20) > 15)
                    {
                        LegRightJoint.breakForce = 5;
                    }

                    if (Random.Range (0, 20) > 15)
                    {
                        handLeftJoint.breakForce = 5;
                    } else if (Random.Range (0, 20) > 15)
                    {
                        handRightJoint.breakForce = 5;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reached by name through SendMessage from GameScript, so its name must stay as it is.
    /// </summary>
    void setRunning()
    {
        isRunning = true;
    }

    public bool IsAlive
    {
        get { return isAlive; }
    }

    public bool IsRunning
    {
        get { return isRunning; }
    }
}
