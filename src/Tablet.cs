/*
 * Steers the tablet with the CnControls axes by setting its Rigidbody2D velocity every physics
 * step. Touching a PipeCollider, through a collision or a trigger, tints the sprite red until
 * contact ends. Once the tablet rises above y 26.5, it stops reading input and calls
 * MiniGame2Manager.Complete exactly once.
 */
using UnityEngine;

public class Tablet : MonoBehaviour
{

    public Rigidbody2D _rigidbody2D;
    public float Speed;
    private float movex, movey;
    private SpriteRenderer srOfTablet;
    private MiniGame2Manager _miniGame2Manager;
    private bool cleardLevel;
    // Use this for initialization
    void Start()
    {
        _rigidbody2D = GetComponent<Rigidbody2D>();
        srOfTablet = GetComponent<SpriteRenderer>();
        _miniGame2Manager = FindObjectOfType<MiniGame2Manager>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    void FixedUpdate()
    {
        if (!cleardLevel)
        {
            movex = CnControls.CnInputManager.GetAxis("Horizontal");
            movey = CnControls.CnInputManager.GetAxis("Vertical");
            // Velocity is replaced, not added to, so with both axes at 0 the tablet stops at once;
            // for example, an axis of 0.5 with Speed 4 gives 2 units per second.
            GetComponent<Rigidbody2D>().velocity = new Vector2(movex * Speed, movey * Speed);
        }

        // cleardLevel makes this fire only once and also keeps the input block above from running
        // again.
        if (transform.position.y > 26.5 && !cleardLevel)
        {
            cleardLevel = true;
            _miniGame2Manager.Complete();
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "PipeCollider")
        {
            srOfTablet.color = new Color(1, 0, 0);
        }
    }

    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "PipeCollider")
        {
            srOfTablet.color = new Color(1, 1, 1);
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "PipeCollider")
        {
            Debug.Log("Collided with Pipe");
            srOfTablet.color = new Color(1, 0, 0);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "PipeCollider")
        {
            Debug.Log("exit");
            srOfTablet.color = new Color(1, 1, 1);
        }
    }
}
