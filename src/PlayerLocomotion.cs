/*
 * Moves and turns a first-person CharacterController. Each frame it reads the Horizontal and
 * Vertical axes and sprint, applies mouse look and gravity, then moves the controller. Sprinting
 * draws on Stamina, and otherwise stamina regenerates. Footstep clips play on a cooldown chosen by
 * movement speed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerLocomotion : MonoBehaviour
{

    CharacterController controller;
    Vector3 velocity;

    Camera cam;
    Stamina stamina;
    AudioSource source;

    [Header("Movement Settings")]
    public float moveHorizontal, moveVertical;
    float currentSpeed;

    public float speed = 12f;
    public float gravity = -9.81f; 

    [Header("Footstep Settings")]
    public AudioClip[] clip;
    public float walkTime = 1.5f;
    public float runTime = 0.4f;
    bool canWalk;

    [Header("Mouse Settings")]
    [SerializeField] private float xAxisClamp = 45f;
    float xRotation;
    float mouseX, mouseY;


    private void Awake()
    {
        controller = GetComponent<CharacterController>();
        cam = Camera.main;
        stamina = GetComponent<Stamina>();
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        // These use the previous frame's axis values, because MoveInput runs after them.
        Vector3 move = transform.right * moveHorizontal * Time.deltaTime;
        Vector3 moveForwards = transform.forward * moveVertical * Time.deltaTime;

        MoveInput();
        MouseInput();
        Gravity(); 

        // Forward motion uses currentSpeed (walk or sprint), while sideways motion always uses
        // speed.
        controller.Move(moveForwards * currentSpeed + move * speed);
    }

    void MoveInput()
    {
        // At stamina 1 or below, all movement stops and stamina only regenerates.
        if (stamina.currentStamina > 1)
        {
            moveHorizontal = Input.GetAxis("Horizontal");
            moveVertical = Input.GetAxis("Vertical");

            if (Input.GetKey(KeyCode.LeftShift))
            {
                // Sprint doubles speed only above 10 stamina. Between 1 and 10 with Shift held,
                // currentSpeed keeps its last value, and drain continues while it is above 0.
                if(stamina.currentStamina > 10)
                {
                    currentSpeed = Mathf.Abs(moveVertical * (speed * 2));
                }
                
                if(currentSpeed > 0)
                {
                    stamina.StaminaDrain();
                }   
                
            }
            else
            {
                currentSpeed = Mathf.Abs(moveVertical * speed);
                stamina.StaminaRegen();
            }



            // With speed 12, full forward input gives currentSpeed 12 and takes the runTime
            // cadence. Full strafing input takes walkTime.
            if (currentSpeed == 5 || Mathf.Abs(moveHorizontal) >= 1)
            {
                Moving(walkTime);
            }
            else if (currentSpeed > 6)
            {
                Moving(runTime);
            }
            
        }
        else
        {
            currentSpeed = 0;
            moveHorizontal = 0;
            stamina.StaminaRegen();
        }
    }

    private void MouseInput()
    {
        mouseX = Input.GetAxis("Mouse X") * PlayerPrefs.GetFloat("Mouse", 25) * Time.deltaTime;
        mouseY = Input.GetAxis("Mouse Y") * PlayerPrefs.GetFloat("Mouse", 25) * Time.deltaTime;

        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -xAxisClamp, xAxisClamp);

        // Pitch goes on the camera and yaw turns the whole body, so movement follows the view
        // direction.
        cam.transform.localRotation = Quaternion.Euler(xRotation, 0, 0);

        transform.Rotate(Vector3.up * mouseX);
    }

    void Gravity()
    {
        velocity.y += gravity * Time.deltaTime;

        controller.Move(velocity * Time.deltaTime);

        if (controller.isGrounded)
        {
            // Resetting while grounded stops downward velocity from building up while standing.
            velocity.y = 0;
        }
    }

    void Moving(float time)
    {
        // canWalk blocks new steps until StepSound's wait ends, spacing clips time seconds apart.
        if(!canWalk)
        {
            StartCoroutine(StepSound(time));
            canWalk = true;
        }
    }

    IEnumerator StepSound(float time)
    {
        float randVol = Random.Range(0.2f, 0.35f);
        int randNum = Random.Range(0, clip.Length);

        source.volume = randVol;
        source.PlayOneShot(clip[randNum]);

        yield return new WaitForSeconds(time);
        canWalk = false;
    }
}
