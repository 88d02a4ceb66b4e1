/*
 * Turns the main camera from mouse input each frame. Pitch is clamped to ±xAxisClamp and yaw to
 * ±yAxisClamp. The cursor lock is set from cursorLockState at startup.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float xAxisClamp = 45f;
    public float yAxisClamp = 180f;

    float xRotation;
    float yRotation;
    float mouseX;
    float mouseY;

    public bool cursorLockState;

    private void Awake()
    {
        CursorLock(cursorLockState);

        Time.timeScale = 1;
    }

    void Update()
    {
        MouseInput();
    }

    void MouseInput()
    {
        // Sensitivity comes from the "Mouse" PlayerPrefs key that Settings.SetMouseSens writes,
        // defaulting to 25, and is multiplied by deltaTime.
        mouseX = Input.GetAxis("Mouse X") * PlayerPrefs.GetFloat("Mouse", 25)* Time.deltaTime;
        mouseY = Input.GetAxis("Mouse Y") * PlayerPrefs.GetFloat("Mouse", 25) * Time.deltaTime;

        // Subtracting mouseY makes moving the mouse up tilt the view up.
        xRotation -= mouseY;
        xRotation = Mathf.Clamp(xRotation, -xAxisClamp, xAxisClamp);

        yRotation += mouseX;
        yRotation = Mathf.Clamp(yRotation, -yAxisClamp, yAxisClamp);

        Camera.main.transform.localRotation = Quaternion.Euler(xRotation, yRotation, 0);
    }

    public void CursorLock(bool isLocked)
    {
        if (isLocked)
        {
            Cursor.lockState = CursorLockMode.Locked;
        }
        else
        {
            Cursor.lockState = CursorLockMode.None;
        }
    }
}
