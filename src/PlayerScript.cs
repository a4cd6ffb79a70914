/*
 * Drives the player ball. It reads tilt or joystick input by the saved Control mode and checks
 * ground contact. It jumps, moves and wraps across side edges, reacts to ice, diamonds and
 * hazards, and tears itself down on death. Speed stays 0 until StartMove runs, which blocks
 * jumping and ground movement until then.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerScript : MonoBehaviour
{
    public bool _isGrounded;
    public float _groundRadius = 6.0f;

    public LayerMask WhatIsGround;
    public Transform GroundCheckC;
    public Transform GroundCheckL;
    public Transform GroundCheckR;

    public Sprite[] Skins;
    public float RotationSpeed;

    public GameObject Ball;
    public GameObject Ram;
    public GameObject Trail;
    public GameObject Explosion;

    private float _move;
    private float _speed;
    private GameObject _mainCamera;
    private Rigidbody2D _rigidbody;
    private GameObject _explosion;
    private bool isTeleporting;

    void Start()
    {
        isTeleporting = false;
        _speed = 0;
        _rigidbody = GetComponent<Rigidbody2D>();
        // Skin and movement start are delayed; a player spawned below y = -9 starts moving after 2
        // s, others after 3 s.
        Invoke("SetSkin", 0.5f);

        if (transform.position.y < -9)
        {
            Invoke("StartMove", 2f);
        }
        else
        {
            Invoke("StartMove", 3f);
        }
        _mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
    }

    void Update()
    {
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            _move = Input.acceleration.x;
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            _move = CrossPlatformInputManager.GetAxis("Horizontal");
        }

        // The player is grounded if any of the centre, left or right check circles overlaps the
        // ground layer.
        _isGrounded = Physics2D.OverlapCircle(GroundCheckC.position, _groundRadius, WhatIsGround) ||
        Physics2D.OverlapCircle(GroundCheckR.position, _groundRadius, WhatIsGround) ||
        Physics2D.OverlapCircle(GroundCheckL.position, _groundRadius, WhatIsGround);
        // Tilt mode jumps on a tap and joystick mode on the Jump button. Both need ground contact
        // and non-zero speed. The impulse is 1300 up plus 10 times the input sideways.
        if (Input.GetMouseButtonDown(0) && _isGrounded == true && _speed != 0 && PlayerPrefs.GetInt("Control") == 0)
        {
            _rigidbody.AddForce(new Vector2(10f * _move, 1300f), ForceMode2D.Impulse);
        }
        else
        {
            if (CrossPlatformInputManager.GetButtonDown("Jump") && _isGrounded == true && _speed != 0 && PlayerPrefs.GetInt("Control") == 1)
            {
                _rigidbody.AddForce(new Vector2(10f * _move, 1300f), ForceMode2D.Impulse);
            }
        }

        if (_isGrounded)
        {
            // Clearing Hit on the ground lets the ram break at most one block per airborne
            // stretch. The ram is gone once the player is destroyed.
            if (Ram)
            {
                Ram.GetComponent<RamScript>().Hit = false;
            }
            // On the ground, horizontal velocity is set outright, e.g. tilt 0.5 at speed 20 gives
            // 10.
            _rigidbody.velocity = new Vector2(_move * _speed, _rigidbody.velocity.y);
            Ball.transform.Rotate(0, 0, -_rigidbody.velocity.x * RotationSpeed * Time.deltaTime);
        }
        else
        {
            // Adds 0.3 times the input to the air speed each frame.
            _rigidbody.velocity = new Vector2(_rigidbody.velocity.x + _move * 0.3f, _rigidbody.velocity.y);
            Ball.transform.Rotate(0, 0, -_rigidbody.velocity.x * (RotationSpeed / 3) * Time.deltaTime);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Standing on the Start trigger removes it and starts the camera moving.
        if (other.tag == "Start" && _isGrounded==true)
        {
            Destroy(other.gameObject);
            _mainCamera.GetComponent<CameraScript>().StartMove(1.5f);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "Diamond")
        {
            coll.gameObject.GetComponent<DiamondScript>().DiamondDestroyer();
        }

        if (coll.tag == "UpEdge")
        {
            DestroyPlayer();
            _mainCamera.GetComponent<GameControllerScript>().GameOver();
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        // Touching a side edge moves the ball to x = 20.15 on the opposite side, e.g. from -20 to
        // 20.15. isTeleporting blocks a repeat until the edge contact ends.
        if (coll.gameObject.tag == "Edge" && isTeleporting == false)
        {
            isTeleporting = true;
            transform.position = new Vector2(20.15f * (transform.position.x < 0 ? 1f : -1f), transform.position.y);
        }

        if (coll.gameObject.tag == "MainCamera" || coll.gameObject.tag == "Enemy" || coll.gameObject.tag=="UpEdge")
        {
            DestroyPlayer();
            _mainCamera.GetComponent<GameControllerScript>().GameOver();
        }
    }

    void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Edge")
        {
            isTeleporting = false;
        }
    }

    void OnCollisionStay2D(Collision2D other)
    {
        // Ice blocks push the ball sideways for as long as the contact lasts.
        if (other.gameObject.tag == "IceBlockL")
        {
            _rigidbody.AddForce(new Vector2(-6000f, 0), ForceMode2D.Force);
        }

        if (other.gameObject.tag == "IceBlockR")
        {
            _rigidbody.AddForce(new Vector2(6000f, 0), ForceMode2D.Force);
        }
    }

    public void DestroyPlayer()
    {
        // Removes the ball's renderer and collider, the ram and the trail; two seconds later the
        // explosion and the player object go too.
        _explosion = (GameObject)Instantiate(Explosion, transform.position, Quaternion.identity);
        Destroy(Ball.GetComponent<SpriteRenderer>());
        Destroy(Ball.GetComponent<CircleCollider2D>());
        Destroy(Ram);
        Destroy(Trail);
        Invoke("DestroyExplosion", 2f);
    }

    public void DestroyExplosion()
    {
        Destroy(_explosion);
        Destroy(gameObject);
    }

    void SetSkin()
    {
        Ball.GetComponent<SpriteRenderer>().sprite = Skins[PlayerPrefs.GetInt("SelectedSkin")];
    }

    void StartMove()
    {
        // Tilt moves at speed 20 and joystick at 16; any other Control value leaves speed at 0.
        if (PlayerPrefs.GetInt("Control") == 0)
        {
            _speed = 20;
        }
        else if (PlayerPrefs.GetInt("Control") == 1)
        {
            _speed = 16;
        }
    }
}
